// Stand-in for the Player.IO room server: the "Initialization14" room, which gives a joining client the server time
// (DateTime.ToBinary, as the client's InitializationManager reads it) and then tells it that it is initialized. A
// signed-in player (join data "Username") without a profile first gets one, made from the join data that the game's
// LoginManager sends (DisplayName, BuildType, DefaultItemType, CountryId, IsSkier, FacebookAccessToken - read as the
// Facebook user id, Facebook cannot be reached here) and the game settings: starting stats, slots, elo and tickets,
// the starting coins and default items in the PayVault, and the default items that fit the rider equipped. The lobby
// closes the past days' competition brackets first.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

namespace PlayerIOServer.Rooms
{
	public class InitializationRoom : Room
	{
		public override void UserJoined(RoomPlayer player)
		{
			player.Send("SyncTime", DateTime.UtcNow.ToBinary());
			if (player.JoinData.ContainsKey("Username") && Store.Load("SecureProfileData", player.ConnectUserId) == null)
			{
				try
				{
					CreateProfile(player.ConnectUserId, player.JoinData);
				}
				catch (FormatException e)
				{
					player.Send("Error", "Bad initialization data: " + e.Message);
					return;
				}
			}
			new LobbyRoom { Store = Store }.ClosePastDays();	// before the log-in reads the player object with its results
			player.Send("Initialized");
		}

		private void CreateProfile(string userId, Dictionary<string, string> joinData)
		{
			GameSettingsServerData settings = Store.GameSettings();
			SecureProfileData profile = new SecureProfileData();
			string value;
			profile.displayName = joinData.TryGetValue("DisplayName", out value) ? value : "";
			profile.buildType = (BuildType)Number(joinData, "BuildType");
			profile.defaultItemType = (DefaultItemType)Number(joinData, "DefaultItemType");
			profile.countryId = joinData.ContainsKey("CountryId") ? (Country)Number(joinData, "CountryId") : profile.countryId;
			profile.isSkier = Number(joinData, "IsSkier") == 1;
			profile.facebookId = joinData.TryGetValue("FacebookAccessToken", out value) ? value : "";
			profile.elo = settings.startingElo;
			profile.numTrickSlots = settings.initialTrickSlotCount;
			profile.numBuffSlots = settings.initialBuffSlotCount;
			profile.ticketDate = DateTime.UtcNow.AddHours(-8).Date;
			profile.dailyTickets = settings.freeDailyTickets;
			foreach (Stat stat in profile.stats.nativeStats)
			{
				profile.stats.SetNative(stat, settings.initialNativeStatValue);
			}

			Store.SetCoins(userId, settings.startingCoins);
			foreach (int item in settings.defaultItems ?? new int[0])
			{
				Store.GiveItem(userId, item.ToString());
			}
			PayVault vault = new PayVault { Coins = settings.startingCoins };
			List<VaultItem> items = new List<VaultItem>();
			foreach (RoomStore.StoredItem stored in Store.Items(userId))
			{
				VaultItem item = new VaultItem(stored.ItemKey);
				foreach (KeyValuePair<string, object> property in stored.Properties.properties)
				{
					item.properties[property.Key] = property.Value;
				}
				items.Add(item);
			}
			vault.Items = items.ToArray();
			profile.LoadDefaultEquipment(settings, vault);
			Store.SaveProfile(userId, profile);
		}

		private static int Number(Dictionary<string, string> joinData, string key)
		{
			string value;
			return joinData.TryGetValue(key, out value) ? int.Parse(value) : 0;
		}
	}
}
