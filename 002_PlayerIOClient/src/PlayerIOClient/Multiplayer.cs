using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>The address of a room server.</summary>
	public class ServerEndpoint
	{
		public string Address { get; private set; }
		public int Port { get; private set; }

		public ServerEndpoint(string address, int port)
		{
			Address = address;
			Port = port;
		}
	}

	/// <summary>Creates and joins multiplayer rooms.</summary>
	public class Multiplayer
	{
		readonly PlayerIOChannel channel;

		/// <summary>When set, rooms are development rooms and are joined on this server instead of the one the web API names.</summary>
		public ServerEndpoint DevelopmentServer { get; set; }

		internal Multiplayer(PlayerIOChannel channel)
		{
			this.channel = channel;
		}

		public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.CreateJoinRoom(roomId, roomType, visible, roomData, joinData, DevelopmentServer != null, output =>
			{
				ServerEndpoint endpoint = DevelopmentServer ?? new ServerEndpoint(output.Endpoints[0].Address, output.Endpoints[0].Port);
				new Connection(endpoint.Address, endpoint.Port, output.JoinKey, successCallback, errorCallback);
			}, errorCallback);
		}
	}
}
