using System;
using UnityEngine;

[Serializable]
public class BuildSetting : ManagedEntry
{
    public BuildPlatform platform;
    public string buildName;
    public string bundleVersion = "1.0.0";
    public int AndroidBundleVersionCode = 1;
    public string bundleIdentifier;
    public string storePrefix;//what do you show for store stuff?  for example in kongregate theirs would be "yourGame." vs bundleIdentifier which is "com.kongregate.games.yourGame."
    public string AndroidPublicKey;
    public bool CreateAndroidEclipseProject;
    public bool SplitObbOnFinalBuilds;

    public string remoteSyncURL;//sync versions (players, etc)
    public string remoteBundleURL;//download bundles, such as images

    public string DisplayAppName;

    [RequireType(typeof(Texture2D))]
    public AssetStorageEntryUnlinked SplashScreen;
    public bool splashScreenPreferPortrait;
    [RequireType(typeof(Texture2D))]
    public AssetStorageEntryUnlinked Icon;
    public string WebPlayerTemplateName;
    //iOS in game purchase receipt verification
    public string AppleItunesId;
	//iOS remote PushSenderId (Google's SenderID)
    public string GooglePushSenderId;

    internal string GetStorePrefix()
    {
        if (!string.IsNullOrEmpty(storePrefix))
        {
            return storePrefix;
        }
        return bundleIdentifier;
    }
}
