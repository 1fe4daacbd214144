/*
 * Keeps a list of remote asset bundles built from BundleList and the build's remoteBundleURL, and
 * offers coroutines to prefetch them into Unity's cache and to load one by name. Prefetching
 * downloads each uncached bundle in turn, unloads it at once, frees memory, and retries failures
 * until three have occurred in total. Loading registers a bundle's main asset with AssetManager.
 * The list is filled once, when the instance property first creates the singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class BundleManager : MonoBehaviour
{
    private static BundleManager _instance;
    private List<BundleData> bundles = new List<BundleData>();

    /// <summary>
    /// Created lazily on first access: a new GameObject kept across scene loads carries the
    /// component, and Init fills the bundle list only then.
    /// </summary>
    public static BundleManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("BundleManager");
                GameObject.DontDestroyOnLoad(go);
                _instance = go.AddComponent<BundleManager>();
                _instance.Init();
            }
            return _instance;
        }
    }


    /// <summary>
    /// Loose and folder bundles get the same URL form: remoteBundleURL plus "/" plus name plus
    /// ".unity3d", so a bundle named "ui" resolves to remoteBundleURL + "/ui.unity3d"; the version
    /// passed to the cache comes from BundleItem.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < BundleList.instance.looseBundles.Length; i++)
        {
            BundleItem item = BundleList.instance.looseBundles[i];
            BundleData data = new BundleData();
            data.name = item.name;
            data.url = GeneratedBuildData.build.remoteBundleURL + "/" + item.name + ".unity3d";
            data.version = item.version;
            bundles.Add(data);
        }
        for (int i = 0; i < BundleList.instance.folderBundles.Length; i++)
        {
            BundleItem item = BundleList.instance.folderBundles[i];
            BundleData data = new BundleData();
            data.name = item.name;
            data.url = GeneratedBuildData.build.remoteBundleURL + "/" + item.name + ".unity3d";
            data.version = item.version;

            bundles.Add(data);
        }
    }

    public void DownloadBundles()
    {
        // Starts the prefetch with no error callback, so three failures end it silently apart from
        // log output.
        StartCoroutine(DownloadBundles_Coroutine(null));
    }

    public IEnumerator DownloadBundles_Coroutine(Action errorCallback)
    {
        // Waits one frame before any work.
        yield return 0;

        int failedCount = 0;

        // When every bundle's version is already cached, all entries are marked complete without
        // touching the network.
        if (HasDownloadedBundles())
        {
            for (int i = 0; i < bundles.Count; i++)
            {
                bundles[i].isDownloaded = true;
                bundles[i].downloadProgress = 1;
            }
        }
        else
        {
            for (int i = 0; i < bundles.Count; i++)
            {
                if (bundles[i].isDownloaded)
                    continue;
                if (Caching.IsVersionCached(bundles[i].url, bundles[i].version))
                {
                    bundles[i].isDownloaded = true;
                }
                else
                {
                    GeneratedPlugin.DebugLog("downloading: " + bundles[i].url);
                    WWW downloader = WWW.LoadFromCacheOrDownload(bundles[i].url, bundles[i].version);
                    bool failed = false;
                    // Polls each frame until the request finishes or reports an error, copying its
                    // progress into the entry for UI use.
                    while (!downloader.isDone && string.IsNullOrEmpty(downloader.error))
                    {
                        yield return 0;
                        bundles[i].downloadProgress = downloader.progress;
                    }
                    GeneratedPlugin.DebugLog("done trying to download file: " + bundles[i].url);
                    if (!string.IsNullOrEmpty(downloader.error))
                    {
                        GeneratedPlugin.DebugLogError("error downloading bundle \"" + bundles[i].url + "\". Error: " + downloader.error);
                        failed = true;
                    }
                    else
                    {
                        GeneratedPlugin.DebugLog("did not error!");
                        AssetBundle loader = downloader.assetBundle;
                        if (loader != null)
                        {
                            // Unload(true) drops the bundle and its loaded objects at once, since
                            // this pass only needs the file in the cache.
                            loader.Unload(true);
                            Destroy(loader);
                            bundles[i].isDownloaded = true;
                            GeneratedPlugin.DebugLog("downloaded the bundle! yay");
                        }
                        else
                        {
                            GeneratedPlugin.DebugLogError("error failed to get bundle from download? Attempted to download from url: " + bundles[i].url);
                            failed = true;
                        }
                        loader = null;
                    }
                    downloader.Dispose();
                    downloader = null;

                    GeneratedPlugin.DebugLog("unloading unused assets...");
                    // Waits for unused assets to be released and then forces a collection before
                    // moving on to the next bundle.
                    AsyncOperation asyncUnload = Resources.UnloadUnusedAssets();
                    while (!asyncUnload.isDone)
                    {
                        yield return 0;
                    }
                    GC.Collect();//GCCollect clears up a series of cascading references
                    //at this point we don't have any bundle references
                    GeneratedPlugin.DebugLog("done unloading unused assets...");
                    if (failed)
                    {
                        failedCount++;
                        GeneratedPlugin.DebugLog("failed download, failCount: " + failedCount);
                        // Decrementing i makes the loop retry the same bundle; failedCount is
                        // never reset, so three failures across all bundles end the coroutine, and
                        // bundles not yet reached stay unmarked.
                        i--;//since it failed we want to try again, so decrement i
                        if (failedCount == 3)
                        {
                            GeneratedPlugin.DebugLogWarning("Failed to download 3 times, attempting to call error callback!");
                            if (errorCallback != null)
                            {
                                GeneratedPlugin.DebugLog("Calling errorCallback() now");
                                errorCallback();
                            }
                            yield break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks up the first entry with a matching name, fetches it from the cache or the network, and
    /// hands its mainAsset to AssetManager under that name; a missing name, a request error or a
    /// null bundle each invoke errorCallback when given.
    /// </summary>
    public IEnumerator LoadAssetBundle(string name, Action errorCallback)
    {
        BundleData data = null;
        for (int i = 0; i < bundles.Count; i++)
        {
            if (bundles[i].name == name)
            {
                data = bundles[i];
                break;
            }
        }
        if (data != null)
        {
            GeneratedPlugin.DebugLog("downloading: " + data.url);
            WWW downloader = WWW.LoadFromCacheOrDownload(data.url, data.version);

            while (!downloader.isDone && string.IsNullOrEmpty(downloader.error))
            {
                yield return 0;
                data.downloadProgress = downloader.progress;
            }
            GeneratedPlugin.DebugLog("done trying to download file: " + data.url);
            if (!string.IsNullOrEmpty(downloader.error))
            {
                GeneratedPlugin.DebugLogError("error downloading bundle \"" + data.url + "\". Error: " + downloader.error);
                if (errorCallback != null)
                    errorCallback();
            }
            else
            {
                GeneratedPlugin.DebugLog("did not error!");
                AssetBundle loader = downloader.assetBundle;
                if (loader != null)
                {
                    AssetManager.AddAsset(name, loader.mainAsset);
                    // Unload(false) frees the bundle data but keeps the main asset just registered
                    // usable.
                    loader.Unload(false);
                    Destroy(loader);
                    GeneratedPlugin.DebugLog("downloaded the bundle! yay");
                }
                else
                {
                    GeneratedPlugin.DebugLogError("error failed to get bundle from download? Attempted to download from url: " + data.url);
                    if (errorCallback != null)
                        errorCallback();
                }
                loader = null;
            }
        }
        else
        {
            GeneratedPlugin.DebugLogError("asset bundle " + name + " doesn't exist");
            if (errorCallback != null)
                errorCallback();
        }
    }

    /// <summary>
    /// Returns true only if every entry's URL and version are cached; an empty list returns true.
    /// </summary>
    public bool HasDownloadedBundles()
    {
        for (int i = 0; i < bundles.Count; i++)
        {
            if (!Caching.IsVersionCached(bundles[i].url, bundles[i].version))
            {
                return false;
            }
        }
        return true;
    }

    public class BundleData
    {
        public int version;
        public bool isDownloaded;
        public string name = string.Empty;
        public string url = string.Empty;
        public float downloadProgress = 0;
    }
}
