/*
 * Static name-to-object lookup for assets. GetAsset first checks the in-memory dictionary. If the
 * name is absent or holds an object of another type, it loads an AssetManagerResource of that name
 * through Util.ResourcesLoad and unwraps its obj. Objects found through that fallback are returned
 * but not cached. LoadAssetFolder and AddAsset fill the dictionary, and a later entry under the
 * same key replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class AssetManager
{
    private static Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();


    public static void LoadAssetFolder(AssetManagerRefStruct name)
    {
        // The folder itself is fetched through GetAsset, so it can come from the cache or from a
        // resource of that name, and a missing folder is logged.
        AssetFolder folder = GetAsset<AssetFolder>(name, true);
        if (folder != null)
        {
            // stringKeys is indexed in step with dataList, so it must be at least as long, or
            // indexing throws ArgumentOutOfRangeException.
            for (int i = 0; i < folder.dataList.Count; i++)
            {
                UnityEngine.Object o = folder.dataList[i];
                assets[folder.stringKeys[i]] = o;
            }
        }
    }

    public const string resourceDir = "Assets/Core/AssetManager/Resources/";
    public const string looseBundleDir = "Assets/Core/AssetManager/AssetFolders/LooseBundleAssets/";
    public const string assetFoldersDir = "Assets/Core/AssetManager/AssetFolders/";
    public const string assetFoldersResourceDir = "Assets/Core/AssetManager/AssetFolders/Resources/";
    public const string masterAssetFolderPath = assetFoldersDir + "_AssetFolders.MasterAssetFolder.asset";


    public static void AddAsset(string name, UnityEngine.Object o)
    {
        assets[name] = o;
    }

    static T GetAMR<T>(string name, System.Type type) where T : UnityEngine.Object
    {

        T result = default(T);
        AssetManagerResource amr = (AssetManagerResource)Util.ResourcesLoad(name, typeof(AssetManagerResource));
        if (amr != null)
        {
            if (amr.obj == null)
            {
                GeneratedPlugin.DebugLogError("amr.obj == null");
            }
            else
            {

                // A payload of the wrong type gives null here and is logged below, so the caller
                // sees null rather than an exception.
                result = amr.obj as T;



                if (result == null)
                {
                    GeneratedPlugin.DebugLogError("Asset manager type mismatch " + name + " have " + amr.obj.GetType() + " want " + type.ToString());
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Loads only when nothing usable came from the cache, so a cached object of the right type
    /// always wins over the resource.
    /// </summary>
    protected static System.Object GetAsset<T>(T obj, AssetManagerRefStruct name, System.Type type) where T : UnityEngine.Object
    {
        if (obj == null)
        {
            obj = GetAMR<T>(name, type);
        }
        return obj;
    }




    public static T GetAsset<T>(AssetManagerRefStruct name, bool isRequired = true) where T : UnityEngine.Object
    {
        // A null or empty name returns null without logging, even when isRequired is true.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        T result = default(T);

        UnityEngine.Object o = null;

        if (assets.TryGetValue(name, out o))
        {
            // A cached object of another type becomes null here, which sends the lookup on to the
            // resource fallback.
            result = o as T;
        }

        result = GetAsset<T>(result, name, typeof(T)) as T;

        // isRequired only controls whether a miss is logged; null is returned either way.
        if (result == null && isRequired)
        {
            GeneratedPlugin.DebugLogError("couldn't find asset " + name);
        }

        return result;
    }
}
