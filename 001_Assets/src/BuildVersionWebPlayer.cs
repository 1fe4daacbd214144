/*
 * Scriptable object that holds the web player build version number.
 */
using UnityEngine;
using System;

[Serializable]
public class BuildVersionWebPlayer : ScriptableObject {
    private const string path = "Assets/Core/BuildManager/Resources/BuildVersionWebPlayer.asset";
    public int version;
    #region Singleton
    private static BuildVersionWebPlayer _instance;

    public static BuildVersionWebPlayer instance {
        get {
            System.Type t = typeof( BuildVersionWebPlayer );
            // Reloads by type name on every access. If nothing is found, it creates a new instance
            // with version 0 and logs, so the getter never returns null.
            _instance = Util.ResourcesLoad( t.ToString(), t ) as BuildVersionWebPlayer;
            if( _instance == null ) {
                _instance = ScriptableObject.CreateInstance( t ) as BuildVersionWebPlayer;
				GeneratedPlugin.DebugLogError("No BuildVersionWebPlayer!, Build Manager should be used to create builds");
            }
            return _instance;
        }
    }
	#endregion
}
