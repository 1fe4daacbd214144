/*
 * Holds build metadata in a ScriptableObject asset that is loaded from Resources by name. It also
 * offers a static lookup of the current BuildSetting. The instance getter creates an empty
 * in-memory copy and logs an error when the asset is missing. The build getter resolves buildRef
 * once and caches the result in the static _build. If the reference is zero or resolves to null,
 * it substitutes a temporary BuildSetting named "Unknown".
 */
using UnityEngine;

[System.Serializable]
public class GeneratedBuildData : ScriptableObject
{
    const string assetName = "GeneratedBuildData";
    const string path = "Assets/Core/BuildManager/Resources/GeneratedBuildData.asset";

    private static GeneratedBuildData _instance = null;

    public static GeneratedBuildData instance
    {
        get
        {
            // Reloaded on every access, so _instance does not act as a cache here.
            _instance = Util.ResourcesLoad(assetName, typeof(GeneratedBuildData)) as GeneratedBuildData;

            if (_instance == null)
            {
                _instance = ScriptableObject.CreateInstance(typeof(GeneratedBuildData)) as GeneratedBuildData;
                GeneratedPlugin.DebugLogError("No GeneratedBuildData!, are you using the build manager to make builds");
            }

            return _instance;
        }
    }

    public ManagedEntryRef buildRef = 0;
    public BuildMode type = BuildMode.release;

    public PlayerIOBuildMode playerIOType;

    public string sourceVersion = string.Empty;

    public double oaDate;

    public static BuildSetting _build;
    public static BuildSetting build
    {
        get
        {
            if (_build == null)
            {
                if (instance.buildRef != 0)
                {
                    _build = instance.buildRef.Get<BuildSetting>();
                }

                // This is reached both when buildRef is zero and when the lookup returns null.
                if (_build == null)
                {
                    _build = new BuildSetting();
                    _build.displayName = "Unknown";
                    GeneratedPlugin.DebugLogWarning("no build set - creating a temp build\n");

                }
            }

            return _build;
        }
    }

}
