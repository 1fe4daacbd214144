using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PlayerIOServer;
using SharedGameData;
using Xunit;

namespace HostTests
{
	// The store and the inventory's equipment as a registered player plays them through the host, against a stand-in server
	// whose PayVault item data comes from the game's item data.
	public class StoreTests
	{
		// One start of the host as its own process against the server, with the player's PlayerPrefs; the log it prints.
		static string Start(Server server, string prefs, string commands)
		{
			return HostStartTests.Start(commands, null, server, prefs);
		}

		// A registered player (the account made on the server, the first start signs in and makes the profile) with
		// the given cash; then each command list is one more start of the same player, its log checked in turn.
		static void Play(string user, int cash, Action<Server, string, string> setUp, params (string commands, Action<Server, string, string> check)[] starts)
		{
			Server server = new Server();
			string prefs = Path.Combine(Path.GetTempPath(), "store-test-" + Guid.NewGuid().ToString("N"));
			server.Start(0, 0);
			try
			{
				server.Store.AddAccount(user, "pw", null);
				Directory.CreateDirectory(prefs);
				File.WriteAllText(Path.Combine(prefs, "playerprefs.json"), "{\"last-account-type\": 1, \"simple-account-name\": \"" + user + "\", \"simple-account-password\": \"pw\"}");
				Assert.Contains("Login Success!", Start(server, prefs, "wait 600\n"));
				string userId = server.Store.FindAccount(user).UserId;
				SecureProfileData profile = server.Rooms.Store.LoadProfile(userId);
				profile.cash = cash;
				server.Rooms.Store.SaveProfile(userId, profile);
				setUp?.Invoke(server, userId, prefs);
				foreach ((string commands, Action<Server, string, string> check) in starts)
				{
					string log = Start(server, prefs, "wait 600\n" + commands);
					Assert.DoesNotContain("Exception", log);
					check(server, userId, log);
				}
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}

		// Buying the clothes store's first unlocked item (the Red Jacket, 500 cash) with cash puts it in the PayVault
		// and takes its price from the cash shown; the gear store's Helmet costs more cash and more ice than the player
		// has, which opens the no-cash screen.
		[Fact]
		public void PurchaseWithCashThenTooLittleCashOpensTheNoCashScreen()
		{
			Play("buyer", 600, null, ("tap button_store\nwait 60\ntap clothes\nwait 60\nprint\ntap button_store\nwait 30\ntap cash\nwait 120\nprint\n" +
				"tap button_back\nwait 60\ntap gear\nwait 60\ntap button_store\nwait 60\nprint\n", (server, userId, log) =>
			{
				Assert.Contains(server.Rooms.Store.Items(userId), item => item.ItemKey == "704");
				Assert.Equal(100, server.Rooms.Store.LoadProfile(userId).cash);
				Assert.Matches(@"text   panelUnlockedNotBought: \r?\ntext   text_itemID: Red Jacket\r?\ntext   text_price: 15\r?\ntext   text_price_cash: 500", log);
				Assert.Matches(@"> tap cash\r?\n(.*\r?\n)*text   text_coins: 100\r?\n", log);
				Assert.Matches(@"> tap gear\r?\n(.*\r?\n)*-- screen(.*\r?\n)*button goToStore\r?\n", log);
			}));
		}

		// A buff bought with cash in the buff store (the Speed Buff, 200 cash) goes through the lobby's buff purchase
		// into the profile's buff slots, which the store lists it as equipped by, and not into its equipment.
		[Fact]
		public void BoughtBuffLandsInABuffSlot()
		{
			Play("buffer", 300, null, ("tap button_store\nwait 60\ntap buffs\nwait 60\ntap button_store\nwait 30\ntap cash\nwait 120\nprint\n", (server, userId, log) =>
			{
				SecureProfileData profile = server.Rooms.Store.LoadProfile(userId);
				Assert.Equal(new[] { 706 }, profile.buffSlot);
				Assert.Equal(0, profile.GetEquipment(SkinSlot.Buff));
				Assert.Equal(100, profile.cash);
				Assert.Matches(@"> tap cash\r?\n(.*\r?\n)*text   panelEquipped: \r?\ntext   text_itemID: Speed Buff\r?\n", log);
			}));
		}

		// An owned item equipped in the clothes store (the Wool Hat) sets its slot on the server, and the next start
		// lists it as equipped, with its experience boost counted in the store's boosts.
		[Fact]
		public void EquippedItemStaysEquippedAfterARestart()
		{
			Play("wearer", 0, (server, userId, prefs) => server.Rooms.Store.GiveItem(userId, "711"),
				("tap button_store\nwait 60\ntap clothes\nwait 60\ntap button_equip\nwait 120\n", (server, userId, log) =>
					Assert.Equal(711, server.Rooms.Store.LoadProfile(userId).GetEquipment(SkinSlot.Hat))),
				("tap button_store\nwait 60\ntap clothes\nwait 60\nprint\n", (server, userId, log) =>
				{
					Assert.Matches(@"text   panelEquipped: \r?\ntext   text_itemID: Wool Hat\r?\n", log);
					Assert.Contains("text   expBoostText: +10%", log);
				}));
		}

		// The store's one buy popup runs only the handlers of the item it shows: after the Red Jacket's popup, one tap
		// on the Wool Hat's ice button buys one hat for one ice price.
		[Fact]
		public void APopupsSecondItemIsBoughtOnce()
		{
			Play("chooser", 600, null, ("tap button_store\nwait 60\ntap clothes\nwait 60\ntap button_store\nwait 30\ntap cash\nwait 120\n" +
				"tap button_store\nwait 30\ntap ice\nwait 120\n", (server, userId, log) =>
			{
				Assert.Single(server.Rooms.Store.Items(userId), item => item.ItemKey == "711");
				Assert.Equal(1995, server.Store.VaultOf(userId).Coins);
				Assert.Equal(100, server.Rooms.Store.LoadProfile(userId).cash);
			}));
		}

		// After a new level the store's categories count, each in its own store's red dot, the items that unlock at the
		// player's level (the default, level 1): the Speed Buff; the ticket and both ice packs; the Starter and Red
		// Jackets and the Wool Hat; the Starter Board and the Helmet; Backflip, Spin and Method.
		[Fact]
		public void ANewLevelLightsEachStoresRedDotWithItsOwnItems()
		{
			Play("newlevel", 0, (server, userId, prefs) =>
			{
				string file = Path.Combine(prefs, "playerprefs.json");
				File.WriteAllText(file, new Regex("\\{").Replace(File.ReadAllText(file), "{\"newLevelAchieved\": 1,", 1));
			}, ("tap button_store\nwait 60\nprint\n", (server, userId, log) => Assert.Matches(@"text   redDotTextBuff: 1\r?\ntext   redDotTextCurrency: 3\r?\n" +
				@"text   redDotTextClothes: 3\r?\ntext   redDotTextGear: 2\r?\ntext   redDotTextTricks: 3\r?\n", log)));
		}

		// Leaving the tricks store and coming back spawns its pooled elements again; a trick bought with ice then is
		// asked for and paid once.
		[Fact]
		public void ATrickBoughtInTheReopenedTricksStoreIsPaidOnce()
		{
			Play("trickster", 0, null, ("tap button_store\nwait 60\ntap tricks\nwait 60\ntap button_back\nwait 60\ntap tricks\nwait 60\n" +
				"tap button_store\nwait 30\ntap ice\nwait 120\n", (server, userId, log) =>
			{
				Assert.Single(Regex.Matches(log, "Sent message AttemptIcePurchase"));
				Assert.Equal(1985, server.Store.VaultOf(userId).Coins);
			}));
		}
	}
}
