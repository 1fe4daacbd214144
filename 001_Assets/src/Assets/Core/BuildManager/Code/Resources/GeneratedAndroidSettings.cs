// Android packaging choices of the current build, read from its build setting.
public static class GeneratedAndroidSettings
{
	public static bool UseObbSplit
	{
		get { return GeneratedBuildData.build.platform == BuildPlatform.Android && GeneratedBuildData.build.SplitObbOnFinalBuilds; }
	}
}
