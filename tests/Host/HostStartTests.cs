using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace HostTests
{
	public class HostStartTests
	{
		// The start as a player runs it: the stand-in server on free ports, a command file piped in.
		[Fact]
		public void StartBootsThePreloaderAndShowsTheScreen()
		{
			string prefs = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			string apiUrl = PlayerIOClient.PlayerIO.ApiUrl;
			Console.SetOut(output);
			try
			{
				int code = Host.Program.Run(new[] { "--ports", "0", "0", "--prefs", prefs }, new StringReader("wait 300\nprint\n"), false);
				Assert.Equal(0, code);
			}
			finally
			{
				Console.SetOut(console);
				PlayerIOClient.PlayerIO.ApiUrl = apiUrl;
				PlayerLoop.quitRequested = false;
				if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
			}
			string log = output.ToString();
			Assert.Matches(@"> wait 300\r?\n(.*\r?\n)*> print\r?\n-- screen at frame \d+, level Preloader", log);
		}
	}
}
