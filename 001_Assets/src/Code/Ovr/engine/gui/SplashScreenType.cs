/// <summary>
/// Lists splash screen targets by device; Count equals six, the number of targets.
/// </summary>
public enum SplashScreenType
{
	iPhone,
	iPhoneRetina,
	iPhone5Retina,
	iPad,
	iPadRetina,
	Android,
	Count
}
