using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace HostTests
{
	public class HostStartTests
	{
		// The start as a player runs it, as its own process (the game keeps state in statics): the stand-in server on
		// free ports, or the given one; a command file piped in; the log it prints.
		internal static string Start(string commands, string prefsJson = null, PlayerIOServer.Server server = null, string prefs = null)
		{
			bool ownPrefs = prefs == null;
			prefs = prefs ?? Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			string[] options = server == null ? new[] { "--ports", "0", "0" } : new[] { "--server", server.ApiUrl, "--ports", "0", server.Rooms.Port.ToString() };
			try
			{
				if (prefsJson != null)
				{
					Directory.CreateDirectory(prefs);
					File.WriteAllText(Path.Combine(prefs, "playerprefs.json"), prefsJson);
				}
				ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
				foreach (string a in new[] { typeof(Host.Program).Assembly.Location }.Concat(options).Concat(new[] { "--prefs", prefs }))
					start.ArgumentList.Add(a);
				Process process = Process.Start(start);
				process.StandardInput.Write(commands);
				process.StandardInput.Close();
				string log = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
				return log;
			}
			finally
			{
				if (ownPrefs && Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}

		// First run: the shared anonymous account signs in, tuning data and remote sync arrive, the game logs in and
		// starts the tutorial ride.
		[Fact]
		public void FirstRunLogsInAnonymously()
		{
			string log = Start("wait 600\nprint\n");
			Assert.Contains("got TuningData", log);
			Assert.Contains("got RemoteSync", log);
			Assert.Contains("Login Success!", log);
			Assert.DoesNotContain("Failed to login", log);
			Assert.Contains("racemanager - startgame", log);	// the tutorial ride
			Assert.Matches(@"text   firstName: Sage\r?\ntext   lastName: Kotsenburg", log);	// its welcome screen
		}

		// Saved credentials that the server does not know: the game's bad-credentials dialog, whose button leads to
		// the log-in screen.
		[Fact]
		public void FailedLoginShowsTheDialogThenTheLoginScreen()
		{
			string log = Start("wait 400\nprint\ntap Button1\nwait 60\nprint\n",
				"{\"last-account-type\": 1, \"simple-account-name\": \"ghost\", \"simple-account-password\": \"pw\"}");
			Assert.Contains("loginType=Simple newRegistration=False errorCode=BadCredentials", log);
			Assert.Matches(@"text   Title: Login Failed\r?\ntext   Message: Wrong user name or password\.", log);
			Assert.Matches(@"text   firstName: Sage\r?\ntext   lastName: Kotsenburg\r?\n(.*\r?\n)*button button_doLogin", log);
		}

		// Registering a simple account on the log-in screen logs in to the main menu; the next start logs in again
		// with the credentials it saved, and the main menu leads on.
		[Fact]
		public void SimpleRegistrationThenTheNextStartLogsInWithTheSavedCredentials()
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			string prefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			server.Start(0, 0);
			try
			{
				string first = Start("wait 400\ntap Button1\nwait 60\ntap input_username\nwait 5\ntype rider1\\n\nwait 5\ntap button_doLogin\nwait 600\nprint\n",
					"{\"last-account-type\": 1, \"simple-account-name\": \"ghost\", \"simple-account-password\": \"pw\"}", server, prefs);
				Assert.Contains("Login Success!", first);
				Assert.Contains("text   text_username: rider1", first);
				Assert.DoesNotContain("ghost", File.ReadAllText(Path.Combine(prefs, "playerprefs.json")));

				string second = Start("wait 600\nprint\ntap button_help\nwait 60\nprint\ntap button_back\nwait 60\nprint\n", null, server, prefs);
				Assert.DoesNotContain("Failed to login", second);
				Assert.Contains("Login Success!", second);
				Assert.Contains("text   text_username: rider1", second);
				// the main menu: its help button leads to the help screen, the top bar's back button back
				Assert.Matches(@"> tap button_help\r?\n(.*\r?\n)*button buttonControls\r?\n(.*\r?\n)*> tap button_back\r?\n(.*\r?\n)*button button_compete", second);
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}

		// The tutorial ride of the first run: its button closes the welcome screen, a tap starts the ride, the carving lesson
		// pauses it until closed; with no turning the lesson fails ("Try Again", gone at the end of its animation) and
		// the rider is put back at the start to wait for a tap.
		[Fact]
		public void FirstRunCarvingLessonFailsWithoutTurning()
		{
			string log = Start("wait 600\ntap backButton\nwait 30\ntap TapToStart\nwait 400\nprint\ntap backButton\nwait 165\nprint\nwait 200\nprint\n");
			Assert.DoesNotContain("Exception", log);
			Assert.Matches(@"text   speed: [1-9]\d* MPH(.*\r?\n)*text   firstName: Sage(.*\r?\n)*button backButton", log);	// riding, then the lesson
			Assert.Contains("text   message: Try Again", log);
			string last = log.Substring(log.LastIndexOf("-- screen"));
			Assert.DoesNotContain("Try Again", last);
			Assert.Contains("text   speed: 0 MPH", last);
		}

		// A registered player's second start, given the stat points that the server keeps, runs the commands from the
		// main menu.
		internal static string StartRegistered(string user, int statPoints, string commands, Action<PlayerIOServer.Server, string> check = null)
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			string prefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			server.Start(0, 0);
			try
			{
				string first = Start("wait 400\ntap Button1\nwait 60\ntap input_username\nwait 5\ntype " + user + "\\n\nwait 5\ntap button_doLogin\nwait 600\n",
					"{\"last-account-type\": 1, \"simple-account-name\": \"ghost\", \"simple-account-password\": \"pw\"}", server, prefs);
				string userId = System.Text.RegularExpressions.Regex.Match(first, @"Registering push notifications for (\S+)").Groups[1].Value;
				SharedGameData.SecureProfileData profile = server.Rooms.Store.LoadProfile(userId);
				profile.statPoints = statPoints;
				server.Rooms.Store.SaveProfile(userId, profile);
				string log = Start("wait 600\n" + commands, null, server, prefs);
				check?.Invoke(server, userId);
				return log;
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}

		// The profile: it shows the stats; a stat button spends a point through the lobby's "IncrementStat".
		[Fact]
		public void ProfileStatButtonSpendsAPointOnTheServer()
		{
			string log = StartRegistered("rider2", 2, "tap button_profile\nwait 60\ntap BTN_Speed\nwait 120\nprint\n", (server, userId) =>
			{
				SharedGameData.SecureProfileData profile = server.Rooms.Store.LoadProfile(userId);
				Assert.Equal(1, profile.statPoints);
				Assert.Equal(2, (int)profile.stats.GetNative(SharedGameData.Stat.Speed));
			});
			Assert.DoesNotContain("Exception", log);
			Assert.Matches(@"text   statSpeed: 2\r?\n(.*\r?\n)*text   statPoints: 1", log);
		}

		// Practice against the pros: the screen shows the player's best time and the pro to beat; its button starts the ride.
		[Fact]
		public void PracticeShowsTheProAndStartsTheRide()
		{
			string log = StartRegistered("rider3", 0, "tap button_practice\nwait 60\nprint\ntap button_practice\nwait 300\nprint\n");
			Assert.DoesNotContain("Exception", log);
			Assert.Matches(@"text   bestTime: ---\r?\n(.*\r?\n)*text   playerName3: Sage Kotsenburg", log);
			Assert.Matches(@"> tap button_practice\r?\n(.*\r?\n)*> tap button_practice\r?\n(.*\r?\n)*text   raceTime: (.*\r?\n)*button pauseButton", log);
		}
	}
}
