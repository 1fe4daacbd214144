using System;

// The game server's clock: the Initialization room sends its UTC time, and from then on
// UtcNow runs at the same offset from this machine's clock.
public static class SyncTime
{
	static TimeSpan offset = TimeSpan.Zero;

	public static bool IsSynced { get; private set; }

	public static DateTime UtcNow
	{
		get { return DateTime.UtcNow + offset; }
		set
		{
			offset = value - DateTime.UtcNow;
			IsSynced = true;
		}
	}
}
