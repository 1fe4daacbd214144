using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace HostTests
{
	public class FirstRunTests
	{
		// A fresh start played to its end: the tutorial ride (the carving lesson passed by tilting, the two trick
		// lessons passed by the rider's default tricks: a swipe up on the first ramp for the Backflip, a swipe right on
		// the second for the Spin, each with its tap in the air and a swipe down to land; the ollie lesson), the bear,
		// the first run's complete screen, skier, a character, a country row, registering a name; then the main menu
		// with no tutorial screen left over. A swipe is the mouse held (Mouse0) and moved by a tap elsewhere, with the
		// direction held on the arrow keys (the game's controller stick).
		const string Commands = @"wait 600
tap backButton
wait 30
tap TapToStart
wait 400
tap backButton
tilt -0.6 0 -0.8
wait 45
tilt 0.6 0 -0.8
wait 75
print
tilt -0.6 0 -0.8
wait 30
tilt 0 0 -1
wait 200
tap backButton
wait 30
tap backButton
wait 95
key UpArrow down
key Mouse0 down
wait 2
tap speed
key UpArrow up
tilt 0.3 0 -1
wait 1
tilt 0 0 -1
key DownArrow down
wait 10
key Mouse0 down
wait 1
key Mouse0 up
wait 49
key DownArrow up
print
tap backButton
wait 110
key RightArrow down
key Mouse0 down
wait 2
tap speed
key RightArrow up
tilt 0.3 0 -1
wait 1
tilt 0 0 -1
key DownArrow down
wait 7
key Mouse0 down
wait 1
key Mouse0 up
wait 52
key DownArrow up
wait 60
print
tap backButton
wait 900
print
tap backButton
wait 60
print
tap skierButton
wait 60
print
tap female
wait 120
print
tap United States
wait 60
tap input_username
wait 5
type firstrider\n
wait 5
tap button_doLogin
wait 600
print
";

		[Fact]
		public void FreshStartThroughTheTutorialAndOnboardingToTheMainMenuThenTheNextStartLogsIn()
		{
			PlayerIOServer.Server server = new PlayerIOServer.Server();
			string prefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			server.Start(0, 0);
			server.Store.AddAccount("anonymous", "anonymous", null);
			try
			{
				string first = HostStartTests.Start(Commands, null, server, prefs);
				string[] screens = first.Split("> print").Skip(1).Select(p => p.Substring(0, Regex.Match(p, @"\n--\r?\n").Index)).ToArray();
				Assert.Equal(8, screens.Length);
				Assert.Contains("text   message: Good Job!", screens[0]);	// the carving lesson passed
				Assert.Contains("button backButton", screens[1]);	// the second jump's lesson: the first jump landed
				Assert.Contains("button backButton", screens[2]);	// the ollie lesson: the second jump landed
				Assert.Single(Regex.Matches(screens[1], "text   text: Great Timing"));	// one trick input response, not one a frame
				Assert.DoesNotContain("Too Late", first);
				// both tricks scored, each with its tap in the air
				Assert.Matches(@"Trick Complete Backflip .* extra from inputs [1-9][\d.]* = [1-9]\d*\r?\n(.*\r?\n)*Trick Complete Spin .* extra from inputs [1-9]", first);
				Assert.Contains("text   firstName: Sage", screens[3]);	// the first run complete, after the bear
				Assert.Contains("button skierButton", screens[4]);
				Assert.Contains("button female", screens[5]);
				Assert.Contains("text   countryName: United States", screens[6]);
				Assert.Contains("text   text_username: firstrider", screens[7]);	// registered, at the main menu
				Assert.Contains("button button_compete", screens[7]);
				Assert.DoesNotContain("message:", screens[7]);	// no tutorial feedback left over
				Assert.DoesNotContain("text   text:", screens[7]);	// nor a trick input response
				string userId = Regex.Match(first, @"Registering push notifications for (\S+)").Groups[1].Value;
				SharedGameData.SecureProfileData profile = server.Rooms.Store.LoadProfile(userId);
				Assert.True(profile.isSkier);
				Assert.NotEmpty(profile.GetEquippedTricks());	// the skier's own default tricks
				Assert.Equal(SharedGameData.Country.UnitedStates, profile.countryId);

				string second = HostStartTests.Start("wait 600\nprint\n", null, server, prefs);
				Assert.DoesNotContain("Failed to login", second);
				Assert.DoesNotContain("racemanager - startgame", second);	// no tutorial ride
				Assert.Contains("text   text_username: firstrider", second);
			}
			finally
			{
				server.Stop();
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
		}
	}
}
