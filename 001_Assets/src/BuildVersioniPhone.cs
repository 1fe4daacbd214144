/*
 * Scriptable object that holds the iPhone build version number.
 */
using UnityEngine;
using System;

[Serializable]
public class BuildVersioniPhone : ScriptableObject {
    private const string path = "Assets/Core/BuildManager/Resources/BuildVersioniPhone.asset";
    public int version;
    #region Singleton

    private static BuildVersioniPhone _instance;

    public static BuildVersioniPhone instance {
        get {
            System.Type t = typeof( BuildVersioniPhone );
            // Reloads by type name on every access. If nothing is found, it creates a new instance
            // with version 0 and logs, so the getter never returns null.
            _instance = Util.ResourcesLoad( t.ToString(), t ) as BuildVersioniPhone;
            if( _instance == null ) {
                _instance = ScriptableObject.CreateInstance( t ) as BuildVersioniPhone;
				GeneratedPlugin.DebugLogError("No BuildVersioniPhone!, Build Manager should be used to create builds");
            }
            return _instance;
        }
    }

    #endregion
}
