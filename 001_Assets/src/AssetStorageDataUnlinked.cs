using System;

//used when the build asset isn't "linked" to assets that will be bundled
[Serializable]
[JsonDataWrapper]
public class AssetStorageDataUnlinked
{
    public AssetStorageEntryUnlinked[] entries;
}
