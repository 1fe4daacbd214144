// Stand-in for the Player.IO room server: the "PrivateChat14" room of two users (its id names both), which passes
// each "Chat" on to everyone in the room as sender, sender id, message and time, and gives a joining user the chat so
// far. A muted user's messages are not passed on.
using System;
using PlayerIOClient;
using SharedGameData;

namespace PlayerIOServer.Rooms
{
	public class PrivateChatRoom : Room
	{
		private readonly ChatData chatData = new ChatData();

		public override void UserJoined(RoomPlayer player)
		{
			foreach (ChatMessage chat in chatData.messages)
			{
				player.Send("Chat", chat.sender, chat.senderId, chat.message, chat.time.ToBinary());
			}
		}

		public override void GotMessage(RoomPlayer player, Message message)
		{
			DatabaseObject playerObject = Store.Load("PlayerObjects", player.ConnectUserId);
			if (message.Type != "Chat" || (playerObject != null && playerObject.GetBool("muted", false)))
			{
				return;
			}
			ChatMessage chat = chatData.AddMessage(Store.LoadProfile(player.ConnectUserId).displayName, player.ConnectUserId, message.GetString(0), DateTime.UtcNow);
			Broadcast("Chat", chat.sender, chat.senderId, chat.message, chat.time.ToBinary());
		}
	}
}
