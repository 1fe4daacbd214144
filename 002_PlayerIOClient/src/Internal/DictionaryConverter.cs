using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Turns a string dictionary (room data, join data, client info, purchase arguments) into the key-value messages that carry it, and back.
	/// </summary>
	public static class DictionaryConverter
	{
		public static List<PlayerIOChannel.KeyValuePair> Convert(Dictionary<string, string> dictionary)
		{
			List<PlayerIOChannel.KeyValuePair> list = new List<PlayerIOChannel.KeyValuePair>();
			if (dictionary != null)
				foreach (KeyValuePair<string, string> pair in dictionary)
					list.Add(new PlayerIOChannel.KeyValuePair { Key = pair.Key, Value = pair.Value });
			return list;
		}
		public static Dictionary<string, string> Convert(List<PlayerIOChannel.KeyValuePair> pairs)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (pairs != null)
				foreach (PlayerIOChannel.KeyValuePair pair in pairs)
					dictionary[pair.Key] = pair.Value;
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
