// Stand-in for the Unity engine: a web request, handed on to .NET's HttpClient; a coroutine can yield it until it is done.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		byte[] data;
		string failure, key;
		AssetBundle bundle;

		public WWW(string url) : this(url, null, null) { }

		WWW(string url, int version)
		{
			this.url = url;
			key = url + "#" + version;
			lock (Caching.cached) done = Caching.cached.TryGetValue(key, out data);
			if (!done) _ = Send(new HttpRequestMessage(HttpMethod.Get, url));
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, version); }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (DictionaryEntry h in headers)
				{
					string key = h.Key.ToString(), value = h.Value?.ToString();
					if (request.Content != null && key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.Remove(key);
						request.Content.Headers.TryAddWithoutValidation(key, value);
					}
					else request.Headers.TryAddWithoutValidation(key, value);
				}
			_ = Send(request);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					else if (key != null) lock (Caching.cached) Caching.cached[key] = data;
				}
			}
			catch (Exception e) { failure = e.GetBaseException().Message; }
			done = true;
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }

		// The downloaded image as a texture of its size (a PNG's from its header); anything else gives the engine's 8x8
		// stand-in picture.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				return png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23], TextureFormat.ARGB32, false)
					: new Texture2D(8, 8, TextureFormat.ARGB32, false);
			}
		}

		// The downloaded bytes read as an asset bundle; null (with an error logged) if they are not one.
		public AssetBundle assetBundle
		{
			get
			{
				try { return bundle ?? (bundle = done && failure == null ? new AssetBundle(bytes) : null); }
				catch (Exception e)
				{
					Debug.LogError("The asset bundle '" + url + "' can't be loaded: " + e.Message);
					return null;
				}
			}
		}
	}
}
