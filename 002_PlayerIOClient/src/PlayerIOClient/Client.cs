using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>A signed-in player's way to the services: BigDB, PayVault and multiplayer rooms.</summary>
	public class Client
	{
		public string ConnectUserId { get; private set; }
		public BigDB BigDB { get; private set; }
		public PayVault PayVault { get; private set; }
		public Multiplayer Multiplayer { get; private set; }
		public Notifications Notifications { get; private set; }

		internal Client(PlayerIOChannel channel, string connectUserId)
		{
			ConnectUserId = connectUserId;
			BigDB = new BigDB(channel);
			PayVault = new PayVault(channel);
			Multiplayer = new Multiplayer(channel);
			Notifications = new Notifications(channel);
		}
	}
}
