using System.Diagnostics;
using System.Threading;
using PlayerIOClient;
using UnityEngine;
using Xunit;
using static Loop;

namespace Tests.Assets
{
	// Push notifications: the logged-in player's device is registered as an endpoint on the backend.
	[Collection("Unity engine")]
	public class PushTests
	{
		[Fact]
		public void TheDeviceIsRegisteredUnderTheLoggedInPlayer()
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			server.Start(0, 0);
			GameObject main = new GameObject("Main");
			try
			{
				PlayerIO.ApiUrl = server.ApiUrl;
				main.AddComponent<Game>().enabled = false;
				PlayerIO.Connect("game", "public", "device1", null, null, c => BaseGame.MyClient = c, e => { });
				Pump(() => BaseGame.MyClient != null);

				PushManager.RegisterForPushNotifications("device1");
				Pump(() => server.Store.PushEndpoints.ContainsKey("device1"));
				var endpoint = Assert.Single(server.Store.PushEndpoints["device1"]);
				Assert.Equal("android", endpoint.Type);
				Assert.Equal(SystemInfo.deviceUniqueIdentifier, endpoint.Identifier);
			}
			finally
			{
				Object.DestroyImmediate(main);
				server.Stop();
			}
		}

	}
}
