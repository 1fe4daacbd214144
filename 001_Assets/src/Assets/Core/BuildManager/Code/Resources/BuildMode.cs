// The kind of build (GeneratedBuildData.type): release builds hide the debug menu and use the live servers.
public enum BuildMode
{
	release,
	debug,
	PILLOW,
	GAME_CENTER
}

public enum BuildPlatform
{
	iPhone,
	Android,
	StandaloneOSXIntel,
	StandaloneWindows
}
