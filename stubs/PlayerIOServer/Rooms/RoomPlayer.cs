// Stand-in for the Player.IO room server: one connection joined to a room, with the state that came with its join key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using PlayerIOClient;
using PlayerIOClient.Internal;

namespace PlayerIOServer.Rooms
{
	public class RoomPlayer
	{
		public string ConnectUserId { get; internal set; }
		public Dictionary<string, string> JoinData { get; internal set; }

		private readonly TcpClient socket;
		private readonly BinaryWriter writer;

		internal RoomPlayer(TcpClient socket, BinaryWriter writer)
		{
			this.socket = socket;
			this.writer = writer;
		}

		public void Send(string type, params object[] values)
		{
			Send(Message.Create(type, values));
		}

		public void Send(Message message)
		{
			lock (writer)
			{
				try
				{
					BinarySerializer.Write(writer, message);
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException)
				{
					// the player's reader sees the lost connection and leaves the room
				}
			}
		}

		public void Disconnect()
		{
			socket.Close();
		}
	}
}
