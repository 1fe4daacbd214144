/*
 * Holds remote sync state in static fields and applies a downloaded asset bundle to JsonManager.
 * Sync sets fakeReady and raises SyncReady at once. Download fetches a bundle through the WWW
 * cache into bundleToLoad and raises SyncReady or SyncFailed. ApplyChanges must follow a ready
 * signal: it clears a fake ready flag without loading anything, or loads the pending bundle's
 * assets into JsonManager and swaps it in as the loaded bundle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class RemoteSyncManager : MonoBehaviour {
	public static event Action SyncReady;
	public static event Action<string> SyncFailed;

	static WWW downloader = null;
	public static bool IsActive {
		get {  return downloader != null; }
	}

	public static bool IsReadyToApply {
		get { return fakeReady || bundleToLoad != null; }
	}
	
	public static DateTime LastSyncTime { get; private set; }

	public static RemoteSyncManager instance {
		get {
			return SelfInstantiatingSingleton<RemoteSyncManager>.instance;
		}
	}

	public static string GetRemoteSyncBundleName(int version, string unityVersion) {
		string buildTarget = "Android";
		// Example: version 7 and unityVersion "u1" give "remotesync_u1_Android007.assetbundle";
		// the build target is fixed and the version is zero-padded to three digits.
		string bundleName = "remotesync_" + unityVersion + "_" + buildTarget + version.ToString("000") + ".assetbundle";
		return bundleName;
	}

	static AssetBundle bundleToLoad;
	static AssetBundle loadedBundle;

	public static void Sync() {
		fakeReady = true;
		if (SyncReady != null) SyncReady();
	}

	static bool fakeReady = false;

	public static void CancelSync() {
		// Stops every coroutine on the instance and clears downloader, so IsActive turns false.
		instance.StopAllCoroutines();
		downloader = null;
	}

	public static void ApplyChanges() {
		if (IsReadyToApply == false) {
			GeneratedPlugin.DebugLogError("Attempt to apply remote sync changes when not ready.");
			return;
		}

		// Stamped in UTC, also when the ready state was only the fake flag.
		LastSyncTime = DateTime.UtcNow;

		// The fake flag takes precedence, so a bundle waiting in bundleToLoad stays there until a
		// later call.
		if (fakeReady == true) {
			fakeReady = false;
			return;
		}

		if (bundleToLoad != null) {
			if (LoadSyncedAssetsFromBundle(bundleToLoad)) {
				// The old bundle is unloaded only after the new one loads successfully;
				// Unload(true) also destroys objects loaded from it. If loading fails, the old
				// bundle stays and the new one is dropped from bundleToLoad.
				if (loadedBundle != null) loadedBundle.Unload(true);
				loadedBundle = bundleToLoad;
			}
			bundleToLoad = null;
		}
	}

	IEnumerator Download(string url) {
		if (downloader != null) {
			CancelSync();
			if (SyncFailed != null) SyncFailed("Cancelling previous remote sync to start fresh.");
		}

		// The cache version is always 0.
		downloader = WWW.LoadFromCacheOrDownload(url, 0);

		yield return downloader;

		if (downloader.error != null) {
			string error = downloader.error;
			downloader = null;
			if (SyncFailed != null) SyncFailed("WWW load from cache or download error: " + error);
			yield break;
		}

		bundleToLoad = downloader.assetBundle;
		// Cleared before the null check, so IsActive is false after either outcome.
		downloader = null;

		if (bundleToLoad == null) {
			if (SyncFailed != null) SyncFailed("No asset bundle could be loaded from download.");
			yield break;
		}

		if (SyncReady != null) SyncReady();
	}

	static bool LoadSyncedAssetsFromBundle(AssetBundle bundle) {
		GeneratedPlugin.DebugLog("Load Remote Sync Bundle");
		if(bundle == null){
			GeneratedPlugin.DebugLogWarning("WARNING :: Remote Sync Bundle is NULL");
			return false;
		}

		Object[] loadedObjects = bundle.LoadAll();
		if(loadedObjects == null){
			GeneratedPlugin.DebugLogWarning("WARNING :: Remote Sync Bundle Assets are NULL");
			return false;
		}

		List<Object> RemoteSyncData = new List<Object>(loadedObjects);

		Object mainAsset = bundle.mainAsset;
		// A missing or wrongly typed main asset is only logged; loading goes on and
		// RemoteSyncVersion.instance keeps any earlier value.
		if(mainAsset == null) {
			GeneratedPlugin.DebugLogError("bundle.mainAsset is null");
		}
		else if(!(mainAsset is RemoteSyncVersion)) {
			GeneratedPlugin.DebugLogError("bundle.mainAsset is not RemoteSyncVersion");
		}
		else {
			RemoteSyncVersion.instance = (RemoteSyncVersion)mainAsset;
		}


		if(RemoteSyncVersion.instance == null) {
			GeneratedPlugin.DebugLogError("Expection RemoteSyncVersion.instance to be set");
		}
		else {
			// oaDate is an OLE Automation date, converted here for the log line.
			GeneratedPlugin.DebugLog("RemoteSyncVersion cl " + DateTime.FromOADate(RemoteSyncVersion.instance.oaDate).ToLongDateString());
		}

		// JsonManager is cleared, handed every object from the bundle and reloaded; the method
		// returns true whatever the main asset check found.
		JsonManager.Clear();
		JsonManager.RemoteSyncData = RemoteSyncData;			
		JsonManager.Load();

		return true;
	}


}
