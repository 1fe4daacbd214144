using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// Drives the engine stand-in's frame loop for the tests.
public static class Loop
{
	// Runs n frames.
	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			PlayerLoop.RunFrame();
	}

	// Runs frames, a little apart so network replies arrive, until done (5 s at most).
	public static void Pump(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.ElapsedMilliseconds < 5000)
		{
			PlayerLoop.RunFrame();
			Thread.Sleep(2);
		}
		Assert.True(done());
	}
}
