/*
 * Serializable asset reference identified by name, with guid and type stored beside it. Equality
 * and hashing use the name alone, and it converts to and from string. Get hands the name to
 * AssetManagerRefStruct, so lookups go through AssetManager.
 */
using UnityEngine;
using System;


[Serializable]
[UseDALVEROPropertyDrawer("AssetManagerRefDrawer")]
public class AssetManagerRef
{
    [NonSerialized]
    [HideInInspector]
    public UnityEngine.Object _object;

    public string name = string.Empty;

    public string guid = string.Empty;

    public string type = string.Empty;

    public AssetManagerRef()
    {

    }

    public AssetManagerRef(string nameIn)
    {
        name = nameIn;
    }

    public AssetManagerRef(string nameIn, string guidIn, string typeIn)
    {
        name = nameIn;
        guid = guidIn;
        type = typeIn;
    }

    public T Get<T>() where T : UnityEngine.Object
    {
        return new AssetManagerRefStruct(this).Get<T>();
    }

    /// <summary>
    /// A string is compared by wrapping it in a reference, so a reference named "Rock" equals
    /// "Rock".
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is AssetManagerRef)
        {
            return this == (AssetManagerRef)obj;
        }
        if (obj is string)
        {
            return this == new AssetManagerRef((string)obj);
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Hashes the name only, which keeps it consistent with == ignoring guid and type.
        return name.GetHashCode();
    }

    public static bool operator ==(AssetManagerRef a, AssetManagerRef b)
    {
        //uginity operator == to consider nulls equal
        if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null))
        {
            return true;
        }

        if (object.ReferenceEquals(a, null))
        {
            return false;
        }

        if (object.ReferenceEquals(b, null))
        {
            return false;
        }


        // guid and type are ignored, so two references with the same name but different guids
        // compare equal.
        return a.name == b.name;
    }

    public static bool operator !=(AssetManagerRef a, AssetManagerRef b)
    {
        return !(a == b);
    }

    public override string ToString()
    {
        return name;
    }


    public static implicit operator string(AssetManagerRef amr)
    {
        // Converting a null reference throws NullReferenceException, because the name is read
        // directly.
        return amr.name;
    }

    public static implicit operator AssetManagerRef(string name)
    {
        return new AssetManagerRef(name);
    }
}
