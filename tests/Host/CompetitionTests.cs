using System;
using System.IO;
using System.Text.RegularExpressions;
using SharedGameData;
using Xunit;

namespace HostTests
{
	public class CompetitionTests
	{
		const string Ghost = "{\"last-account-type\": 1, \"simple-account-name\": \"ghost\", \"simple-account-password\": \"pw\"}";

		// A new player registers on the log-in screen, then spends a ticket on the compete screen and rides the
		// competition run to the finish.
		static string RegisterAndCompete(string user, PlayerIOServer.Server server, string prefs)
		{
			return HostStartTests.Start("wait 400\ntap Button1\nwait 60\ntap input_username\nwait 5\ntype " + user + "\\n\nwait 5\ntap button_doLogin\nwait 600\n" +
				"tap button_compete\nwait 60\ntap ScreenCompete/button_compete\nwait 120\ntap TapToStart\nwait 1500\n", Ghost, server, prefs);
		}

		// The daily competition: two players each spend a ticket on a run that is submitted and stored; after a
		// restart the compete screen knows the day's run and its tabs list the stored times (friends: the player alone, as
		// no Facebook friend can be had); with no ticket left, compete leads to the tickets help.
		[Fact]
		public void ACompetitionRunOnATicketIsSubmittedAndTheLeaderboardsListBothPlayers()
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			string bobPrefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			string alicePrefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			server.Start(0, 0);
			try
			{
				string bob = RegisterAndCompete("bob", server, bobPrefs);
				Assert.Contains("Received UpdatedBestTime", bob);
				string alice = RegisterAndCompete("alice", server, alicePrefs);
				Assert.Matches(@"Sent message AttemptToSpendTicket(.*\r?\n)*Sent message SubmitCompetitionRun(.*\r?\n)*Received UpdatedBestTime", alice);
				string aliceId = Regex.Match(alice, @"Registering push notifications for (\S+)").Groups[1].Value;
				SecureProfileData profile = server.Rooms.Store.LoadProfile(aliceId);
				Assert.Equal(1, profile.GetTickets(2));
				profile.dailyTickets = 0;
				server.Rooms.Store.SaveProfile(aliceId, profile);

				string again = HostStartTests.Start("wait 600\ntap button_compete\nwait 120\nprint\ntap leaderboardGlobal\nwait 60\nprint\n" +
					"tap leaderboardFriends\nwait 60\nprint\ntap ScreenCompete/button_compete\nwait 60\nprint\n", null, server, alicePrefs);
				string[] tabs = Regex.Split(again, "-- screen");
				Assert.Contains("leaderboardTitle: YOUR BRACKET", tabs[1]);
				Assert.Contains("leaderboardTitle: GLOBAL", tabs[2]);
				foreach (string tab in new[] { tabs[1], tabs[2] })
					Assert.Matches(@"playerName: bob\r?\n(.*\r?\n)*text   playerName: alice|playerName: alice\r?\n(.*\r?\n)*text   playerName: bob", tab);
				Assert.Matches(@"leaderboardTitle: YOUR FRIENDS(.*\r?\n)*text   playerName: alice", tabs[3]);
				Assert.DoesNotContain("playerName: bob", tabs[3]);
				Assert.DoesNotContain("AttemptToSpendTicket", again);
				Assert.Contains("button backButton", tabs[4]);	// the tickets help
			}
			finally
			{
				server.Stop();
				foreach (string prefs in new[] { bobPrefs, alicePrefs })
					if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}
	}
}
