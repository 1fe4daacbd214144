using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace HostTests
{
	public class HostStartTests
	{
		// The start as a player runs it: the stand-in server on free ports, a command file piped in; the log it prints.
		static string Start(string commands, string prefsJson = null, PlayerIOServer.Server server = null, string prefs = null)
		{
			bool ownPrefs = prefs == null;
			prefs = prefs ?? Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			string[] options = server == null ? new[] { "--ports", "0", "0" } : new[] { "--server", server.ApiUrl, "--ports", "0", server.Rooms.Port.ToString() };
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
				Assert.Equal(0, Host.Program.Run(options.Concat(new[] { "--prefs", prefs }).ToArray(), new StringReader(commands), false));
			}
			finally
			{
				Console.SetOut(console);
				PlayerIOClient.PlayerIO.ApiUrl = apiUrl;
				PlayerLoop.quitRequested = false;
				if (ownPrefs && Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
			return output.ToString();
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
		// with the credentials it saved.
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

				// A second start is a new process (the game keeps state in statics).
				ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
				foreach (string a in new[] { typeof(Host.Program).Assembly.Location, "--server", server.ApiUrl, "--ports", "0", server.Rooms.Port.ToString(), "--prefs", prefs })
					start.ArgumentList.Add(a);
				Process process = Process.Start(start);
				process.StandardInput.Write("wait 600\nprint\n");
				process.StandardInput.Close();
				string second = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.DoesNotContain("Failed to login", second);
				Assert.Contains("Login Success!", second);
				Assert.Contains("text   text_username: rider1", second);
				Assert.Contains("button button_compete", second);
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}
	}
}
