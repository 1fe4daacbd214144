/*
 * Serializable array of linked storage entries, marked for JSON data wrapping.
 */
using System;


[Serializable]
[JsonDataWrapper]
public class AssetStorageData
{
    public AssetStorageEntry[] entries;
}
