using System.Collections.Generic;

namespace PlayerIOClient
{
	/// <summary>A multiplayer room as a room listing describes it.</summary>
	public class RoomInfo
	{
		public string Id { get; private set; }
		public string RoomType { get; private set; }
		public int OnlineUsers { get; private set; }
		public Dictionary<string, string> RoomData { get; private set; }

		public RoomInfo(string id, string roomType, int onlineUsers, Dictionary<string, string> roomData)
		{
			Id = id;
			RoomType = roomType;
			OnlineUsers = onlineUsers;
			RoomData = roomData;
		}
	}
}
