// Stand-in for the Unity engine: the display. Its size is what the host sets with SetResolution (1024x768 at first).
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static float dpi { get { return 0f; } }	// unknown, as on desktops
		public static bool fullScreen { get; set; }
		public static bool lockCursor { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public sealed class SystemInfo
	{
		public static string deviceModel { get { return System.Environment.MachineName; } }
		public static string graphicsDeviceVersion { get { return "None"; } }
		// The same for every run on this machine.
		public static string deviceUniqueIdentifier { get { return new System.Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(System.Environment.MachineName))).ToString("N"); } }
	}
}
