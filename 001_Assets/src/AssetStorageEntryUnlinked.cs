/*
 * Serializable entry that stores a guid and type string. Its object reference is internal and not
 * marked for serialization. Converting it back to a UnityEngine.Object logs an error every time
 * but still returns the stored object. GetObject returns the same object without logging. Building
 * an entry from an object stores only the reference and leaves guid and type unset.
 */
using System;
using UnityEngine;

//used when the build asset isn't "linked" to assets that will be bundled
[Serializable]
[UseDALVEROPropertyDrawer("AssetStorageEntryUnlinkedDrawer")]
public class AssetStorageEntryUnlinked
{
    public string guid;

    public string type;

    internal UnityEngine.Object o;

    public UnityEngine.Object GetObject()
    {
        return o;
    }

    public static implicit operator UnityEngine.Object(AssetStorageEntryUnlinked amse)
    {
        GeneratedPlugin.DebugLogError("AssetStorageEntryUnlinked should only be used in editor");
        return amse.o;
    }

    public static implicit operator AssetStorageEntryUnlinked(UnityEngine.Object o)
    {
        return new AssetStorageEntryUnlinked(o);
    }

    public AssetStorageEntryUnlinked()
    {
    }

    public AssetStorageEntryUnlinked(UnityEngine.Object oIn)
    {
        o = oIn;
    }
}
