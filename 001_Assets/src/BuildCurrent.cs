/// <summary>
/// Holds the current build platform in one static field, set to Android.
/// </summary>
public class BuildCurrent
{
    public static BuildPlatform platform = BuildPlatform.Android;
}
