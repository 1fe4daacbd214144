/*
 * Asset folder that admits only AssetManagerResource objects carrying data. Its stringKeys list
 * runs parallel to dataList and gives the lookup name for each entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AssetFolder : FolderReferencer
{
    public bool bundled = false;
    public List<string> stringKeys = new List<string>();

    public override bool ObjectShouldBeAdded(UnityEngine.Object o)
    {
        // The exact type is compared, so subclasses of AssetManagerResource are rejected.
        if (o != null && o.GetType() == typeof(AssetManagerResource))
        {
            AssetManagerResource amr = (AssetManagerResource)o;
            // A resource with no payload is logged and left out rather than added.
            if (amr.obj == null)
            {
                GeneratedPlugin.DebugLogError("AssetManagerResource " + amr.name + " has no data");
                return false;
            }
            return true;
        }
        return false;
    }
}
