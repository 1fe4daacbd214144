// Stand-in for the Player.IO room server: the base of a room type's handler; one instance serves one room.
using System.Collections.Generic;
using PlayerIOClient;

namespace PlayerIOServer.Rooms
{
	public abstract class Room
	{
		public string RoomId { get; internal set; }
		public string RoomType { get; internal set; }
		public Dictionary<string, string> RoomData { get; internal set; }
		public RoomStore Store { get; internal set; }
		public readonly List<RoomPlayer> Players = new List<RoomPlayer>();

		/// <summary>Called when a player has joined (it is already in Players)</summary>
		public virtual void UserJoined(RoomPlayer player)
		{
		}

		/// <summary>Called when a player's connection has ended (it is no longer in Players)</summary>
		public virtual void UserLeft(RoomPlayer player)
		{
		}

		public virtual void GotMessage(RoomPlayer player, Message message)
		{
		}

		public void Broadcast(string type, params object[] values)
		{
			Message message = Message.Create(type, values);
			foreach (RoomPlayer player in Players)
			{
				player.Send(message);
			}
		}
	}
}
