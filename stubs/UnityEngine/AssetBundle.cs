// Stand-in for the Unity engine: an asset bundle holds the objects it was made with; the download cache is a set of url/version pairs.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		public Object mainAsset;
		internal List<Object> assets = new List<Object>();

		public Object[] LoadAll() { return assets.ToArray(); }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object o in assets) DestroyImmediate(o);
			assets.Clear();
			mainAsset = null;
		}
	}

	public static class Caching
	{
		internal static readonly HashSet<string> cached = new HashSet<string>();

		public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "#" + version); }
	}
}
