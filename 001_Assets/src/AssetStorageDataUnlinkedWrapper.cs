/*
 * JsonWrapper subclass holding one unlinked asset storage data block.
 */
using System;

[Serializable]
public class AssetStorageDataUnlinkedWrapper : JsonWrapper
{
    public AssetStorageDataUnlinked data;
}
