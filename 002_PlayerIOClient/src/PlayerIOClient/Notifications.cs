using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>The devices (endpoints) where a player's push notifications go.</summary>
	public class Notifications
	{
		readonly identifier136 channel;
		string version;

		internal Notifications(identifier136 channel)
		{
			this.channel = channel;
		}

		/// <summary>Adds or updates one endpoint of the player (e.g. "android" and the device's id); enabled unless told otherwise.</summary>
		public void RegisterEndpoint(string endpointType, string identifier, Dictionary<string, string> configuration, bool? enabled, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			identifier136.TransactionEndpoint endpoint = new identifier136.TransactionEndpoint { Type = endpointType, Identifier = identifier, Enabled = enabled ?? true,
				Configuration = new List<identifier136.identifier152>() };
			foreach (KeyValuePair<string, string> pair in configuration)
			{
				endpoint.Configuration.Add(new identifier136.identifier152 { identifier153 = pair.Key, identifier154 = pair.Value });
			}
			channel.Call<identifier136.CommerceRefreshTransactionInput, identifier136.CommerceRefreshTransactionOutput, PlayerIOError>(216,
				new identifier136.CommerceRefreshTransactionInput { LastVersion = version, Endpoints = new List<identifier136.TransactionEndpoint> { endpoint } },
				output =>
				{
					version = output.Version;
					if (successCallback != null) successCallback();
				}, errorCallback);
		}
	}
}
