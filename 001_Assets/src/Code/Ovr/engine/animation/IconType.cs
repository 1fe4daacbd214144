/// <summary>
/// Identifies platform icon sizes; Count equals fourteen, the number of sizes before it.
/// </summary>
public enum IconType
{
	Standalone1024 = 0,
	Standalone512,
	Standalone256,
	Standalone128,
	Standalone48,
	Standalone32,
	Standalone16,
	iOS114,
	iOS57,
	Android96,
	Android48,
	Android36,
	Android_iOS_144,
	Android_iOS_72,
	Count
}
