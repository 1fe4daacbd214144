// Stand-in for the Player.IO room server: the "Registration14" room, which tells whether a Facebook account has a
// profile here (LookupFacebook) and turns a lobby share code back into its simple account (RedeemShareCode).
// Facebook cannot be reached here, so an access token is read as the Facebook user id that it stands for.
using System.Collections.Generic;
using PlayerIOClient;

namespace PlayerIOServer.Rooms
{
	public class RegistrationRoom : Room
	{
		public override void GotMessage(RoomPlayer player, Message message)
		{
			switch (message.Type)
			{
				case "LookupFacebook":
					string facebookId = message.GetString(0);
					if (string.IsNullOrEmpty(facebookId))
					{
						player.Send("Error", "No Facebook access token");
						return;
					}
					foreach (KeyValuePair<string, DatabaseObject> stored in Store.All("SecureProfileData"))
					{
						if (stored.Value.GetString("facebookId", "") == facebookId)
						{
							player.Send("AccountAlreadyExists");
							return;
						}
					}
					player.Send("AccountDoesNotExist");
					break;
				case "RedeemShareCode":
					DatabaseObject shareCode = Store.Load("ShareCodes", message.GetString(0));
					WebApi.Store.Account account = shareCode == null ? null : Store.AccountOf(shareCode.GetString("userId"));
					if (account == null)
					{
						player.Send("ShareCodeNotFound");
						return;
					}
					player.Send("ShareCodeRedeemed", account.Username, account.Password);
					break;
				default:
					player.Send("Error", "Unknown request: " + message.Type);
					break;
			}
		}
	}
}
