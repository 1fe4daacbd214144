// Stand-in for the Unity engine: game time, advanced by the frame loop in fixed steps so runs repeat exactly.
namespace UnityEngine
{
	public sealed class Time
	{
		internal static double now, fixedNow, levelStart, real;
		internal static float delta;

		public static float time { get { return (float)(PlayerLoop.inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return PlayerLoop.inFixed ? fixedDeltaTime : delta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static int frameCount { get; internal set; }
	}
}
