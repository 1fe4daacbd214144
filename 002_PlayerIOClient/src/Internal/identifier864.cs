using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Turns a string dictionary (room data, join data, client info, purchase arguments) into the key-value messages that carry it, and back.
	/// </summary>
	public static class identifier864
	{
		public static List<PlayerIOChannel.identifier152> Convert(Dictionary<string, string> dictionary)
		{
			List<PlayerIOChannel.identifier152> list = new List<PlayerIOChannel.identifier152>();
			if (dictionary != null)
				foreach (KeyValuePair<string, string> pair in dictionary)
					list.Add(new PlayerIOChannel.identifier152 { identifier153 = pair.Key, identifier154 = pair.Value });
			return list;
		}
		public static Dictionary<string, string> Convert(List<PlayerIOChannel.identifier152> pairs)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (pairs != null)
				foreach (PlayerIOChannel.identifier152 pair in pairs)
					dictionary[pair.identifier153] = pair.identifier154;
			return dictionary;
		}

		public static RoomInfo[] Convert(List<PlayerIOChannel.RoomInfo> rooms)
		{
			List<RoomInfo> list = new List<RoomInfo>();
			if (rooms != null)
				foreach (PlayerIOChannel.RoomInfo room in rooms)
					list.Add(new RoomInfo(room.Id, room.RoomType, room.OnlineUsers, Convert(room.RoomData)));
			return list.ToArray();
		}
	}
}
