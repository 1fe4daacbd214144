// Stand-in for the Unity engine: quality and render settings keep the values they are given.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}
