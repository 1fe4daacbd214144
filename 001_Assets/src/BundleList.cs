/*
 * Lazily loaded list of loose and folder bundles read from JsonManager.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]
[JsonDataWrapper]
public class BundleList
{
    #region Singleton
    private static BundleList _instance = null;

    public static BundleList instance
    {
        get
        {
            // The result is cached after the first load. If JsonManager returns null, the load is
            // tried again on the next access.
            if (_instance == null)
            {
                _instance = (BundleList) JsonManager.GetJsonData(typeof(BundleList));
            }
            return _instance;
        }
    }
    #endregion

    public BundleItem[] looseBundles;
    public BundleItem[] folderBundles;
}
