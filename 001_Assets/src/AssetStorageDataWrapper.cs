/*
 * JsonWrapper subclass holding one linked asset storage data block.
 */
using System;

[Serializable]
public class AssetStorageDataWrapper : JsonWrapper
{
    public AssetStorageData data;
}
