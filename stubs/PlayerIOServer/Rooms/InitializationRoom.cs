// Stand-in for the Player.IO room server: the "Initialization14" room, which gives a joining client the server time
// (DateTime.ToBinary, as the client's InitializationManager reads it) and then tells it that it is initialized.
using System;

namespace PlayerIOServer.Rooms
{
	public class InitializationRoom : Room
	{
		public override void UserJoined(RoomPlayer player)
		{
			player.Send("SyncTime", DateTime.UtcNow.ToBinary());
			player.Send("Initialized");
		}
	}
}
