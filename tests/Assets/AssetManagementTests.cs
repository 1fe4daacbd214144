using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	[Collection("Unity engine")]
	public class AssetManagementTests
	{
		[Fact]
		public void PrefabsComeFromResourcesAndFolderBundlesFromTheBundleServer()
		{
			// a prefab asset named in the data, through its AssetManagerResource
			AssetManagerRef camera = "Main Camera";
			Assert.NotNull(camera.Get<GameObject>().GetComponent<Camera>());

			// a folder bundle on the build's bundle server: an asset folder whose entries become assets by key
			TcpListener port = new TcpListener(IPAddress.Loopback, 0);
			port.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
			port.Stop();
			HttpListener server = new HttpListener();
			server.Prefixes.Add(url);
			server.Start();
			byte[] bundle = Encoding.UTF8.GetBytes("[{\"$type\": \"AssetFolder\", \"stringKeys\": [\"BundledCamera\"], \"dataList\": [\"Prefabs/Main Camera\"]}]");
			Task serve = Task.Run(() =>
			{
				HttpListenerContext request = server.GetContext();
				Assert.Equal("/Hats.unity3d", request.Request.Url.AbsolutePath);
				request.Response.OutputStream.Write(bundle, 0, bundle.Length);
				request.Response.Close();
			});
			try
			{
				GeneratedBuildData.build.remoteBundleURL = url.TrimEnd('/');
				BundleList.instance.folderBundles = new[] { new BundleItem { name = "Hats", version = 3 } };
				BundleManager manager = BundleManager.instance;
				Assert.False(manager.HasDownloadedBundles());
				manager.DownloadBundles();
				for (int i = 0; i < 600 && !manager.HasDownloadedBundles(); i++)
				{
					PlayerLoop.RunFrame();
					Thread.Sleep(2);
				}
				Assert.True(manager.HasDownloadedBundles());

				manager.StartCoroutine(manager.LoadAssetBundle("Hats", null));
				for (int i = 0; i < 5; i++) PlayerLoop.RunFrame();
				AssetManager.LoadAssetFolder("Hats");
				Assert.NotNull(AssetManager.GetAsset<GameObject>("BundledCamera").GetComponent<Camera>());
				serve.Wait();
			}
			finally
			{
				server.Stop();
				BundleList.instance.folderBundles = new BundleItem[0];
				Object.DestroyImmediate(BundleManager.instance.gameObject);
			}
		}
	}
}
