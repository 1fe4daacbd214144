using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace HostTests
{
	public class RideRunTests
	{
		// A registered player's practice run through the host: the practice screen's button starts the ride; a
		// swipe up (finger down, stick up) on the ramp jumps and the landing scores a trick; the rail is ground; the B key
		// bails and the rider is put back at the last respawn point; the gates' diamonds are collected; the run, longer
		// than the 30 s that the race manager submits, goes to the lobby (SubmitPracticeRun); the results show the cash
		// and experience that RaceCalculator computes, and the experience takes the player to level 2.
		[Fact]
		public void APracticeRunIsSubmittedAndItsExperienceLevelsThePlayerUp()
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			string prefs = Path.Combine(Path.GetTempPath(), "host-test-" + System.Guid.NewGuid().ToString("N"));
			server.Start(0, 0);
			try
			{
				string first = HostStartTests.Start("wait 400\ntap Button1\nwait 60\ntap input_username\nwait 5\ntype rider9\\n\nwait 5\ntap button_doLogin\nwait 600\n",
					"{\"last-account-type\": 1, \"simple-account-name\": \"ghost\", \"simple-account-password\": \"pw\"}", server, prefs);
				string userId = Regex.Match(first, @"Registering push notifications for (\S+)").Groups[1].Value;
				SharedGameData.SecureProfileData profile = server.Rooms.Store.LoadProfile(userId);
				profile.xp = 60;	// level 1, 40 short of level 2
				server.Rooms.Store.SaveProfile(userId, profile);

				string log = HostStartTests.Start("wait 600\ntap button_practice\nwait 60\ntap button_practice\nwait 300\ntap TapToStart\nwait 232\n" +
					"key Mouse0 down\nkey UpArrow down\nwait 20\nkey UpArrow up\nkey Mouse0 up\nwait 290\nkey B down\nwait 2\nkey B up\nwait 10\nprint\n" +
					"wait 1290\nprint\ntap nextScreen\nwait 100\nprint\ntap mainmenu\nwait 300\nprint\n", null, server, prefs);
				Assert.DoesNotContain("Exception", log);
				Assert.Contains("grind enter", log);
				Assert.Matches(@"text   speed: [1-9]\d* MPH", log);
				Assert.Matches(@"End of Race with time (3\d|4\d)\.\d+ tricks 1 ", log);	// the jump's trick
				Assert.Contains("Sent message SubmitPracticeRun", log);
				Assert.Contains("Received UpdatedProfile", log);
				// the results: the gates' diamonds pay; the experience of a level 1 player (GameSettings baseExperience)
				Assert.Matches(@"text   greenDiamondCountReward: [1-9]\d*\r?\n(.*\r?\n)*text   ExpEarned: [1-9]\d*\r?\n", log);
				Assert.Matches(@"text   baseExp: 50\r?\n(.*\r?\n)*text   totalExp: 50\r?\n(.*\r?\n)*button mainmenu", log);
				Assert.Matches(@"> tap mainmenu\r?\n(.*\r?\n)*text   text_level: 2\r?\n", log);
				profile = server.Rooms.Store.LoadProfile(userId);
				Assert.Equal(110, profile.xp);
				Assert.Equal(2, profile.level);
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}

		// Two practice rides in one start: the first paused on its ramp (the HUD despawned from its own update, which
		// goes on to show the ramp's arrow) and quit; the second reuses the rider from the pool, which waits for the
		// race's set-up before it rides; the Space key (pause) pressed in the main menu between them does nothing. No
		// exception, and the second ride moves.
		[Fact]
		public void ASecondRideInOneStartRides()
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			server.Start(0, 0);
			try
			{
				server.Store.AddAccount("twice", "pw", null);
				string ride = "tap button_practice\nwait 60\ntap button_practice\nwait 300\ntap TapToStart\nwait ";
				string log = HostStartTests.Start("wait 600\n" + ride + "232\ntap pauseButton\nwait 30\ntap quit\nwait 300\nkey Space down\nwait 2\nkey Space up\nwait 10\n" + ride + "100\nprint\n",
					"{\"last-account-type\": 1, \"simple-account-name\": \"twice\", \"simple-account-password\": \"pw\"}", server);
				Assert.DoesNotContain("Exception", log);
				Assert.Equal(2, Regex.Matches(log, "start race").Count);
				Assert.Matches(@"text   speed: [1-9]\d* MPH", log.Substring(log.LastIndexOf("> print")));
			}
			finally
			{
				server.Stop();
			}
		}

		// The R key on a run's results replays the run once, and then the results show again.
		[Fact]
		public void TheRKeyOnTheResultsReplaysTheRunOnce()
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			server.Start(0, 0);
			try
			{
				server.Store.AddAccount("again", "pw", null);
				string presses = string.Concat(System.Linq.Enumerable.Repeat("key R down\nwait 1\nkey R up\nwait 20\n", 60));	// over the results' 4 s
				string log = HostStartTests.Start("wait 600\ntap button_practice\nwait 60\ntap button_practice\nwait 300\ntap TapToStart\nwait 1000\n" +
					presses + "wait 2400\nprint\n", "{\"last-account-type\": 1, \"simple-account-name\": \"again\", \"simple-account-password\": \"pw\"}", server);
				Assert.DoesNotContain("Exception", log);
				Assert.Single(Regex.Matches(log, "exit complete, replaylastrun true"));
				Assert.Equal(2, Regex.Matches(log, "start race").Count);	// the run and its replay
				Assert.Contains("button nextScreen", log.Substring(log.LastIndexOf("> print")));
			}
			finally
			{
				server.Stop();
			}
		}
	}
}
