using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace HostTests
{
	public class ScreensTests
	{
		// Saved credentials that the server does not know: the failed log-in dialog leads to the log-in screen.
		const string Ghost = "{\"last-account-type\": 1, \"simple-account-name\": \"ghost\", \"simple-account-password\": \"pw\"}";

		// From the log-in screen, "link to existing" opens the sync screen, where the code is typed and redeemed.
		static string Redeem(string code, PlayerIOServer.Server server = null)
		{
			return HostStartTests.Start("wait 400\ntap Button1\nwait 60\ntap button_linkToExisting\nwait 60\ntap field_manual\nwait 5\ntype " + code +
				"\\n\nwait 5\ntap button_manual\nwait 400\nprint\n", Ghost, server);
		}

		// Sync from this device shows the code that the lobby made; a second install redeems it on ScreenSyncToThisDevice
		// and logs in to the same account.
		[Fact]
		public void TheShareCodeMovesTheAccountToASecondInstall()
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			string prefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			server.Start(0, 0);
			server.Store.AddAccount("anonymous", "anonymous", null);	// the game's shared anonymous account (GlobalOptions)
			try
			{
				HostStartTests.Start("wait 400\ntap Button1\nwait 60\ntap input_username\nwait 5\ntype rider5\\n\nwait 5\ntap button_doLogin\nwait 600\n", Ghost, server, prefs);
				string first = HostStartTests.Start("wait 600\ntap button_options\nwait 60\ntap button_sync\nwait 60\ntap button_syncFromThisDevice\nwait 200\nprint\n", null, server, prefs);
				Assert.Contains("Sent message CreateShareCode", first);
				string code = Regex.Match(first, @"text   text_code: (\S+)").Groups[1].Value;
				Assert.NotEmpty(code);

				string second = Redeem(code, server);
				Assert.Contains("Login Success!", second);
				Assert.Contains("text   text_username: rider5", second);
				Assert.Equal(Regex.Match(first, @"Registering push notifications for (\S+)").Groups[1].Value,
					Regex.Match(second, @"Registering push notifications for (\S+)").Groups[1].Value);
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}

		// A code that the server never made: the game's bad-code dialog, and no log-in.
		[Fact]
		public void AWrongShareCodeGetsTheBadCodeDialog()
		{
			string log = Redeem("12345");
			Assert.Contains("Share code not redeemed: ShareCodeNotFound", log);
			Assert.Contains("text   Message: That share code is not valid.", log);
			Assert.DoesNotContain("Login Success!", log);
		}

		// The options toggle sends AttemptToggleIsSkier and the profile reloads as a skier, so the boarder toggle
		// (which acts only for a skier) turns it back.
		[Fact]
		public void TheSkierToggleAndTheBoarderToggleTurnItBack()
		{
			string log = HostStartTests.StartRegistered("rider6", 0, "tap button_options\nwait 60\ntap skier\nwait 120\ntap boarder\nwait 120\n", (server, userId) =>
				Assert.False(server.Rooms.Store.LoadProfile(userId).isSkier));
			Assert.DoesNotContain("Exception", log);
			Assert.Matches(@"> tap skier\r?\n(.*\r?\n)*Sent message AttemptToggleIsSkier\r?\n(.*\r?\n)*Loaded secure profile data(.*\r?\n)*> tap boarder\r?\n(.*\r?\n)*Sent message AttemptToggleIsSkier\r?\n(.*\r?\n)*Loaded secure profile data", log);
		}

		// Escape on a screen opened from the main menu presses the top bar's back button: back to the main menu, no
		// "Exit Game" dialog.
		[Fact]
		public void EscapeGoesBackOneScreen()
		{
			string log = HostStartTests.StartRegistered("rider7", 0, "tap button_help\nwait 60\nprint\nkey Escape down\nwait 2\nkey Escape up\nwait 60\nprint\n");
			string back = log.Substring(log.IndexOf("> key Escape down"));
			Assert.Matches(@"> tap button_help\r?\n(.*\r?\n)*button buttonControls", log);
			Assert.Contains("button button_compete", back);
			Assert.DoesNotContain("buttonControls", back);
			Assert.DoesNotContain("Exit Game", back);
		}
	}
}
