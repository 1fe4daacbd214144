/*
 * Scriptable object that holds the Android build version number.
 */
using UnityEngine;
using System;

[Serializable]
public class BuildVersionAndroid : ScriptableObject
{
    private const string path = "Assets/Core/BuildManager/Resources/BuildVersionAndroid.asset";
    public int version;
    #region Singleton

    private static BuildVersionAndroid _instance;

    public static BuildVersionAndroid instance
    {
        get
        {
            System.Type t = typeof(BuildVersionAndroid);
            // Reloads by type name on every access, without checking the cached field first. If
            // nothing is found, it creates a fresh instance whose version is 0 and logs an error,
            // so callers never get null.
            _instance = Util.ResourcesLoad(t.ToString(), t) as BuildVersionAndroid;
            if (_instance == null)
            {
                _instance = ScriptableObject.CreateInstance(t) as BuildVersionAndroid;
                GeneratedPlugin.DebugLogError("No BuildVersionAndroid!, Build Manager should be used to create builds");
            }
            return _instance;
        }
    }

    #endregion
}
