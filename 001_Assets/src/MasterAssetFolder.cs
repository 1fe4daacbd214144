/*
 * Top-level folder referencer that admits only AssetFolder objects. It also keeps an editor-side
 * list of loose assets. GetRemapName finds an object by name inside the folders and returns its
 * matching string key, or an empty string. EditorGetBundleObject looks in the loose list first,
 * then matches folder names, then objects inside the folders, and returns null when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MasterAssetFolder : FolderReferencer
{
    //for editor only!!! causes references
    public List<UnityEngine.Object> LooseAssetList = new List<UnityEngine.Object>();//loose assets as they're called

    public override bool ObjectShouldBeAdded(UnityEngine.Object o)
    {
        if (o != null && o.GetType() == typeof(AssetFolder))
        {
            return true;
        }
        return false;
    }

    public string GetRemapName(string nameIn)
    {

        for (int i = 0; i < dataList.Count; i++)
        {
            // The cast assumes every entry is an AssetFolder, as ObjectShouldBeAdded requires.
            AssetFolder af = (AssetFolder)(dataList[i]);
            for (int t = 0; t < af.dataList.Count; t++)
            {
                if (af.dataList[t].name == nameIn)
                {
                    // The first match in folder order wins when several folders contain an object
                    // with the same name.
                    return af.stringKeys[t];
                }
            }
        }

        return string.Empty;
    }

    public static string getAssetFolderName(AssetFolder af)
    {
        // Drops the first character and the ".AssetFolder" text, so "_Props.AssetFolder" becomes
        // "Props". An empty name throws ArgumentOutOfRangeException.
        string result = af.name.Substring(1, af.name.Length - 1);
        result = result.Replace(".AssetFolder", string.Empty);
        return result;
    }

    public UnityEngine.Object EditorGetBundleObject(string nameIn)
    {
        //a loose bundle
        for (int i = 0; i < LooseAssetList.Count; i++)
        {
            // Loose assets are checked before any folder, so a loose asset shadows a folder entry
            // with the same name.
            if (LooseAssetList[i].name == nameIn)
            {
                return LooseAssetList[i];
            }
        }

        //a bundle within a bundle
        for (int i = 0; i < dataList.Count; i++)
        {
            AssetFolder af = (AssetFolder)(dataList[i]);
            // A folder whose derived name matches is returned before its contents are searched.
            if (getAssetFolderName(af) == nameIn)
            {
                return af;
            }
            for (int t = 0; t < af.dataList.Count; t++)
            {
                if (af.dataList[t].name == nameIn)
                {
                    return af.dataList[t];
                }
            }
        }
        return null;
    }
}
