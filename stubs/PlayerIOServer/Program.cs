// Stand-in for the Player.IO backend: starts the web API and the room server on 127.0.0.1 (with the PayVault item
// data filled from the game's item data) and waits.
// Usage: PlayerIOServer [web API port, default 8183] [room server port, default 8184] [user name] [password]
// (an account made at the start, as the operator made the game's shared anonymous account of GlobalOptions)
using System;
using System.Threading;
using PlayerIOServer.Rooms;
using PlayerIOServer.WebApi;

namespace PlayerIOServer
{
	/// <summary>The web API and the room server, sharing one store; the web API hands out the room server's endpoint.</summary>
	public class Server
	{
		public readonly Store Store = new Store();
		public readonly RoomServer Rooms = new RoomServer();
		public readonly WebApiServer WebApi;

		public Server()
		{
			WebApi = new WebApiServer(Store);
			Rooms.Store = new RoomStore(Store);
			ItemData.Seed(Rooms.Store);
			Methods.Register(WebApi, Store, Rooms);
		}

		/// <summary>Starts both (a port of 0 takes a free one); the web API answers at ApiUrl</summary>
		public void Start(int webApiPort, int roomPort)
		{
			Rooms.Start(roomPort);
			WebApi.Start(webApiPort);
		}

		public string ApiUrl { get { return "http://127.0.0.1:" + WebApi.Port + "/api"; } }

		public void Stop()
		{
			WebApi.Stop();
			Rooms.Stop();
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			Server server = new Server();
			server.Start(args.Length > 0 ? int.Parse(args[0]) : 8183, args.Length > 1 ? int.Parse(args[1]) : 8184);
			if (args.Length > 3) server.Store.AddAccount(args[2], args[3], null);
			Console.WriteLine("Player.IO stand-in: web API at " + server.ApiUrl + ", rooms on 127.0.0.1:" + server.Rooms.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
