using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace HostTests
{
	public class HostStartTests
	{
		// The start as a player runs it: the stand-in server on free ports, a command file piped in; the log it prints.
		static string Start(string commands, string prefsJson = null)
		{
			string prefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			string apiUrl = PlayerIOClient.PlayerIO.ApiUrl;
			Console.SetOut(output);
			try
			{
				if (prefsJson != null)
				{
					Directory.CreateDirectory(prefs);
					File.WriteAllText(Path.Combine(prefs, "playerprefs.json"), prefsJson);
				}
				PlayerPrefs.folder = prefs;
				Assert.Equal(0, Host.Program.Run(new[] { "--ports", "0", "0", "--prefs", prefs }, new StringReader(commands), false));
			}
			finally
			{
				Console.SetOut(console);
				PlayerIOClient.PlayerIO.ApiUrl = apiUrl;
				PlayerLoop.quitRequested = false;
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
			return output.ToString();
		}

		// First run: the shared anonymous account signs in, tuning data and remote sync arrive, the game logs in.
		[Fact]
		public void FirstRunLogsInAnonymously()
		{
			string log = Start("wait 600\nprint\n");
			Assert.Contains("got TuningData", log);
			Assert.Contains("got RemoteSync", log);
			Assert.Contains("Login Success!", log);
			Assert.DoesNotContain("Failed to login", log);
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
	}
}
