// Stand-in for the Player.IO room server: accepts the client's room connections over TCP on 127.0.0.1, joins each
// to the room that its join key names (creating the room with the handler registered for its room type) and hands
// the room its players' messages.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PlayerIOClient;
using PlayerIOClient.Internal;
using SharedGameData;

namespace PlayerIOServer.Rooms
{
	public class RoomServer
	{
		private class JoinRequest
		{
			public string RoomId, RoomType, ConnectUserId;
			public Dictionary<string, string> RoomData, JoinData;
		}

		/// <summary>The room handler of each room type, by the room type name that the client joins</summary>
		public readonly Dictionary<string, Func<Room>> RoomTypes = new Dictionary<string, Func<Room>>
		{
			{ "Initialization14", () => new InitializationRoom() },
			{ "Registration14", () => new RegistrationRoom() },
			{ "Lobby14", () => new LobbyRoom() },
			{ "Admin14", () => new AdminRoom() },
			{ "SingleEliminationOnly14", () => new TournamentRoom(RoomType.SingleEliminationOnly) },
			{ "MergingBrackets14", () => new TournamentRoom(RoomType.MergingBrackets) },
			{ "PrivateChat14", () => new PrivateChatRoom() },
		};

		/// <summary>The stored data that the rooms read and change (the web API's, when the two run together)</summary>
		public RoomStore Store = new RoomStore(new WebApi.Store());

		public int Port { get; private set; }

		private readonly object sync = new object();
		// its own lock: the web API issues keys while it holds the Store's lock, which room handlers take inside sync
		private readonly ConcurrentDictionary<string, JoinRequest> joinKeys = new ConcurrentDictionary<string, JoinRequest>();
		private readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
		private readonly List<TcpClient> sockets = new List<TcpClient>();
		private TcpListener listener;

		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true }.Start();
			return Port;
		}

		public void Stop()
		{
			listener.Stop();
			lock (sync)
			{
				sockets.ForEach(s => s.Close());
			}
		}

		/// <summary>
		/// Issues a one-time key that joins its holder to the room roomId (a new room when null) of roomType, or
		/// returns null when no handler serves roomType
		/// </summary>
		public string CreateJoinKey(string roomId, string roomType, Dictionary<string, string> roomData, Dictionary<string, string> joinData, string connectUserId)
		{
			if (!RoomTypes.ContainsKey(roomType))
			{
				return null;
			}
			string key = Guid.NewGuid().ToString("N");
			joinKeys[key] = new JoinRequest
			{
				RoomId = roomId ?? Guid.NewGuid().ToString("N"), RoomType = roomType, ConnectUserId = connectUserId,
				RoomData = roomData ?? new Dictionary<string, string>(), JoinData = joinData ?? new Dictionary<string, string>(),
			};
			return key;
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient socket = listener.AcceptTcpClient();
					lock (sync)
					{
						sockets.Add(socket);
					}
					new Thread(() => Serve(socket)) { IsBackground = true }.Start();
				}
			}
			catch (Exception)
			{
				// stopped
			}
		}

		private void Serve(TcpClient socket)
		{
			Room room = null;
			RoomPlayer player = null;
			try
			{
				NetworkStream stream = socket.GetStream();
				BinaryReader reader = new BinaryReader(stream);
				if (reader.ReadByte() != (byte)BinaryProtocol.Binary)
				{
					return;
				}
				Message join = BinarySerializer.Read(reader, Message.Create);
				player = new RoomPlayer(socket, new BinaryWriter(stream));
				lock (sync)
				{
					JoinRequest request;
					if (join.Type != "Join" || !joinKeys.TryRemove(join.GetString(0), out request))
					{
						player.Send("JoinFailed", "Unknown join key");
						return;
					}
					if (!rooms.TryGetValue(request.RoomId, out room))
					{
						room = RoomTypes[request.RoomType]();
						room.RoomId = request.RoomId;
						room.RoomType = request.RoomType;
						room.RoomData = request.RoomData;
						room.Store = Store;
						rooms[room.RoomId] = room;
					}
					player.ConnectUserId = request.ConnectUserId;
					player.JoinData = request.JoinData;
					player.Send("Joined");
					room.Players.Add(player);
					room.UserJoined(player);
				}
				while (true)
				{
					Message message = BinarySerializer.Read(reader, Message.Create);
					lock (sync)
					{
						room.GotMessage(player, message);
					}
				}
			}
			catch (IOException)
			{
				// the client went away
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Room server: connection closed after an error: " + e);
			}
			finally
			{
				socket.Close();
				lock (sync)
				{
					sockets.Remove(socket);
					if (room != null && room.Players.Remove(player))
					{
						room.UserLeft(player);
						if (room.Players.Count == 0)
						{
							rooms.Remove(room.RoomId);
						}
					}
				}
			}
		}
	}
}
