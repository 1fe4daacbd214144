/*
 * Serializable entry holding a Unity object reference along with the object's runtime type name.
 * It converts implicitly to and from UnityEngine.Object. The guid property always reads as empty
 * and ignores values assigned to it.
 */
using System;
using UnityEngine;

[Serializable]
[UseDALVEROPropertyDrawer("AssetStorageEntryDrawer")]
public class AssetStorageEntry
{
    [UnityEngine.SerializeField]
    internal UnityEngine.Object o;

    public string type;

    public string guid
    {
        get
        {
            return string.Empty;
        }
        set
        {

        }
    }

    public static implicit operator UnityEngine.Object(AssetStorageEntry amse)
    {
        return amse.o;
    }

    public static implicit operator AssetStorageEntry(UnityEngine.Object o)
    {
        return new AssetStorageEntry(o);
    }

    public AssetStorageEntry()
    {
    }

    public AssetStorageEntry(UnityEngine.Object oIn)
    {
        o = oIn;
        // Records the full runtime type name of the object. A null reference throws
        // NullReferenceException here.
        type = oIn.GetType().ToString();
    }
}
