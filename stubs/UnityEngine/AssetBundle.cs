// Stand-in for the Unity engine: asset bundles downloaded with WWW.LoadFromCacheOrDownload. A bundle's bytes are a
// JSON array of assets in the Resources data-file form (each may name itself with "$name"); the first is the main asset.
// Downloads are cached for the run by address and version.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Object[] assets;

		internal AssetBundle(byte[] data)
		{
			assets = JArray.Parse(Encoding.UTF8.GetString(data)).Select(a => Resources.Read((JObject)a, (string)a["$name"], typeof(Object))).ToArray();
		}

		public Object mainAsset { get { return assets.FirstOrDefault(); } }
		public Object[] LoadAll() { return assets.ToArray(); }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in assets) DestroyImmediate(o);
			DestroyImmediate(this);
		}
	}

	public sealed class Caching
	{
		internal static readonly Dictionary<string, byte[]> cached = new Dictionary<string, byte[]>();
		public static bool IsVersionCached(string url, int version) { lock (cached) return cached.ContainsKey(url + "#" + version); }
	}
}
