using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PlayerIOClient;
using SharedGameData;
using Xunit;

namespace HostTests
{
	public class DialogLocaleAndInboxTests
	{
		// Starts of the host as its own process, one per command file, for a player whose saved credentials name the
		// given simple account, against a stand-in server made for the test (the account made on it when registered).
		// The machine's own culture names no country (C locale), so the profile's country picks the language.
		// 'beforeLast' changes the server's data before the last start. Returns the last start's log.
		static string Play(string user, bool registered, Action<PlayerIOServer.Server, string> beforeLast, params string[] starts)
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			string prefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			server.Start(0, 0);
			try
			{
				if (registered) server.Store.AddAccount(user, "secret", null);
				Directory.CreateDirectory(prefs);
				File.WriteAllText(Path.Combine(prefs, "playerprefs.json"), "{\"last-account-type\": 1, \"simple-account-name\": \"" + user + "\", \"simple-account-password\": \"secret\"}");
				string log = null;
				for (int i = 0; i < starts.Length; i++)
				{
					if (i == starts.Length - 1) beforeLast?.Invoke(server, "simple" + user);
					ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
					start.Environment["LC_ALL"] = "C.UTF-8";
					foreach (string a in new[] { typeof(Host.Program).Assembly.Location, "--server", server.ApiUrl, "--ports", "0", server.Rooms.Port.ToString(), "--prefs", prefs })
						start.ArgumentList.Add(a);
					Process process = Process.Start(start);
					process.StandardInput.Write(starts[i]);
					process.StandardInput.Close();
					log = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					Assert.Equal(0, process.ExitCode);
				}
				return log;
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}

		// Wrong saved credentials: the dialog's second button retries the log-in, which fails again the same way.
		[Fact]
		public void BadCredentialsDialogSecondButtonRetriesTheLogIn()
		{
			string log = Play("ghost", false, null, "wait 400\nprint\ntap Button2\nwait 200\n");
			Assert.Matches(@"text   Message: Wrong user name or password\.\r?\ntext   Text: OK\r?\ntext   Text: Retry", log);
			Assert.Equal(2, Regex.Matches(log, "errorCode=BadCredentials").Count);
		}

		// A profile of a Spanish-speaking country: after the log-in the main menu shows its texts in Spanish.
		[Fact]
		public void TheProfilesCountryPicksTheLanguageOfTheMainMenu()
		{
			string log = Play("rosa", true, (server, userId) =>
			{
				SecureProfileData profile = server.Rooms.Store.LoadProfile(userId);
				profile.countryId = Country.Spain;
				server.Rooms.Store.SaveProfile(userId, profile);
			}, "wait 600\n", "wait 600\nprint\n");
			Assert.Contains("Current locale: es-ES", log);
			Assert.Contains("text   text_ranklevel: Bronce", log);
		}

		// Yesterday's bracket (the server's day, which starts at 8am UTC), where the player came second: the first start
		// after the day closed shows "#2" in the inbox, with the second place's rewards.
		[Fact]
		public void TheInboxShowsASecondPlaceAsNumberTwo()
		{
			string log = Play("rosa", true, (server, userId) =>
			{
				foreach ((string player, int seconds) in new[] { ("simplefast", 60), (userId, 70) })
				{
					DatabaseObject best = new DatabaseObject();
					new CompetitorBestTime { playerId = player, date = DateTime.UtcNow.AddHours(-8).Date.AddDays(-1), raceTime = TimeSpan.FromSeconds(seconds) }.SaveToDatabaseObject(best);
					best.Set("bracketId", "b0");
					server.Rooms.Store.Save("CompetitorBestTimes", player + "_yesterday", best);
				}
			}, "wait 600\ntap button_inbox\nwait 100\nprint\n");
			Assert.Contains("text   Message: You were #2 in your bracket and #2 overall!", log);
			// the second place's rewards in the game settings, paid into the top bar's cash and ice
			Assert.Matches(@"text   CashEarned: 300\r?\ntext   DiamondsEarned: 5\r?\n", log);
			Assert.Contains("text   text_coins: 300\n", log.Replace("\r", ""));
			Assert.Contains("text   text_diamonds: 2005\n", log.Replace("\r", ""));
		}

		// The debug console lies in front of the main menu and the top bar: tapping a row, even one over the inbox
		// button, opens the debug dialog with its log line, and the dialog's OK closes it.
		[Fact]
		public void TappingAConsoleRowOpensTheDebugDialogWithItsLine()
		{
			string log = Play("rosa", true, null, "wait 600\ntap button\nwait 30\ntap Toggle Console\nwait 10\n" +
				"tap got RemoteSync\nwait 30\nprint\ntap OK\nwait 30\ntap InitializationManager got message: SyncTime\nwait 30\nprint\n");
			Assert.Single(Regex.Matches(log, "text   Title: got RemoteSync"));
			Assert.Contains("text   Title: InitializationManager got message: SyncTime", log);
			Assert.Contains("text   Text: Copy To Clipboard", log);
			Assert.DoesNotContain("Welcome to the Slopes!", log);
		}
	}
}
