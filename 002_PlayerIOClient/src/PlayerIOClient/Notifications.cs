using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>The devices (endpoints) where a player's push notifications go.</summary>
	public class Notifications
	{
		readonly PlayerIOChannel channel;
		string version;

		internal Notifications(PlayerIOChannel channel)
		{
			this.channel = channel;
		}

		/// <summary>Adds or updates one endpoint of the player (e.g. "android" and the device's id); enabled unless told otherwise.</summary>
		public void RegisterEndpoint(string endpointType, string identifier, Dictionary<string, string> configuration, bool? enabled, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOChannel.TransactionEndpoint endpoint = new PlayerIOChannel.TransactionEndpoint { Type = endpointType, Identifier = identifier, Enabled = enabled ?? true,
				Configuration = new List<PlayerIOChannel.KeyValuePair>() };
			foreach (KeyValuePair<string, string> pair in configuration)
			{
				endpoint.Configuration.Add(new PlayerIOChannel.KeyValuePair { Key = pair.Key, Value = pair.Value });
			}
			channel.Call<PlayerIOChannel.CommerceRefreshTransactionInput, PlayerIOChannel.CommerceRefreshTransactionOutput, PlayerIOError>(216,
				new PlayerIOChannel.CommerceRefreshTransactionInput { LastVersion = version, Endpoints = new List<PlayerIOChannel.TransactionEndpoint> { endpoint } },
				output =>
				{
					version = output.Version;
					if (successCallback != null) successCallback();
				}, errorCallback);
		}
	}
}
