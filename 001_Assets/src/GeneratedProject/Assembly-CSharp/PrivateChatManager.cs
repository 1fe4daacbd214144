using System.Collections.Generic;
using SharedGameData;
using UnityEngine;

// Opens a private chat room between the logged-in user and another user; the room's id is the two user ids in order.
public static class PrivateChatManager
{
	public static void Connect(string otherUserId)
	{
		List<string> userIds = new List<string>(new string[] { BaseGame.MyUserId, otherUserId });
		userIds.Sort(string.CompareOrdinal);
		string roomId = string.Join("|", userIds.ToArray());

		ConnectionManager connectionManager = new ConnectionManager();
		connectionManager.ConnectSuccess += delegate {
			GameObject chatObject = new GameObject("PrivateChat_" + roomId);
			chatObject.AddComponent<PrivateChatInstance>().Activate(connectionManager.connection);
		};
		connectionManager.ConnectFailed += delegate(string error) {
			GeneratedPlugin.DebugLogError("Failed to open private chat with " + otherUserId + ": " + error);
		};
		connectionManager.Connect(roomId, RoomType.PrivateChat, null, null);
	}
}
