// Stand-in for the Unity engine: the shared random number source (UnityEngine.Random).
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random source = new System.Random(0);

		// A number in [0, 1].
		public static float value { get { return (float)source.NextDouble(); } }

		// A float in [min, max].
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// An int in [min, max), or min when the range is empty.
		public static int Range(int min, int max) { return max > min ? source.Next(min, max) : min; }
	}
}
