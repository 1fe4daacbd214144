using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>
	/// Connects to the Player.IO web API and signs the player in; each way of signing in gives a <see cref="Client"/>.
	/// </summary>
	public static class PlayerIO
	{
		/// <summary>The web API's address: the setting PLAYERIO_API_URL, else the stand-in server on this machine.</summary>
		public static string ApiUrl = Environment.GetEnvironmentVariable("PLAYERIO_API_URL") ?? "http://127.0.0.1:8183/api";

		public static readonly QuickConnect QuickConnect = new QuickConnect();

		/// <summary>Signs in as the given user id (a device or anonymous user when the connection allows it).</summary>
		public static void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOChannel channel = new PlayerIOChannel.HttpChannel(ApiUrl);
			channel.Connect(gameId, connectionId, userId, auth, partnerId, null, "csharp", null,
				output => successCallback(new Client(channel, output.UserId)), errorCallback);
		}

		/// <summary>Signs in through the connection's authentication with the given arguments.</summary>
		public static void Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOChannel channel = new PlayerIOChannel.HttpChannel(ApiUrl);
			channel.Authenticate(gameId, connectionId, authenticationArguments, null, "csharp", null,
				output => successCallback(new Client(channel, output.UserId)), errorCallback);
		}
	}

	/// <summary>Sign-in with a username and password, or through Facebook.</summary>
	public class QuickConnect
	{
		internal QuickConnect() { }

		class SimpleConnectCall : PlayerIOChannel.PlayerLoginCaller<Client>
		{
			public override Client Convert(PlayerIOChannel.PlayerLoginOutput output) { return new Client(Channel, output.UserId); }
		}

		class SimpleRegisterCall : PlayerIOChannel.RegisterCall<Client>
		{
			public override Client Convert(PlayerIOChannel.RegisterOutput output) { return new Client(Channel, output.UserId); }
		}

		class FacebookConnectCall : PlayerIOChannel.FacebookOAuthConnectRequestCaller<Client>
		{
			public override Client Convert(PlayerIOChannel.FacebookOAuthConnectResponse output) { return new Client(Channel, output.UserId); }
		}

		public void SimpleConnect(string gameId, string usernameOrEmail, string password, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			new SimpleConnectCall { Channel = new PlayerIOChannel.HttpChannel(PlayerIO.ApiUrl), GameId = gameId, UsernameOrEmail = usernameOrEmail, Password = password, ClientAPI = "csharp" }
				.CallAsync(successCallback, errorCallback);
		}

		public void SimpleRegister(string gameId, string username, string password, string email, Callback<Client> successCallback, Callback<PlayerIORegistrationError> errorCallback)
		{
			new SimpleRegisterCall { Channel = new PlayerIOChannel.HttpChannel(PlayerIO.ApiUrl), GameId = gameId, Username = username, Password = password, Email = email, ClientAPI = "csharp" }
				.CallAsync(successCallback, errorCallback);
		}

		public void FacebookOAuthConnect(string gameId, string accessToken, string partnerId, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			new FacebookConnectCall { Channel = new PlayerIOChannel.HttpChannel(PlayerIO.ApiUrl), GameId = gameId, AccessToken = accessToken, PartnerId = partnerId, ClientAPI = "csharp" }
				.CallAsync(successCallback, errorCallback);
		}
	}
}
