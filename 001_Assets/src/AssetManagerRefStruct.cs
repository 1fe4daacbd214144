/*
 * Class that wraps an asset name for lookup. Get forwards the name to AssetManager.GetAsset with
 * isRequired left true, so misses are logged.
 */
using System;
using UnityEngine;

public class AssetManagerRefStruct
{
    public string name = string.Empty;

    public AssetManagerRefStruct(string name)
    {
        this.name = name;
    }

    public T Get<T>() where T : UnityEngine.Object
    {
        return AssetManager.GetAsset<T>(this);
    }

    public static implicit operator string(AssetManagerRefStruct amrs)
    {
        return amrs.name;
    }

    public static implicit operator AssetManagerRefStruct(string s)
    {
        return new AssetManagerRefStruct(s);
    }

    public static implicit operator AssetManagerRefStruct(AssetManagerRef mer)
    {
        // Goes through the string conversion, so only the name of the AssetManagerRef is carried
        // over.
        return new AssetManagerRefStruct((string)mer);
    }

}
