// Stand-in for the Google Play OBB downloader plugin (Android expansion files). Off Android there is no
// expansion storage and nothing to fetch; on Android it finds a main expansion file already on the device.
using System;
using System.IO;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return OperatingSystem.IsAndroid();
	}

	// The device's expansion-file folder, or null without external storage.
	public static string GetExpansionFilePath()
	{
		if (!RunningOnAndroid())
			return null;
		string storage = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
		if (string.IsNullOrEmpty(storage) || !Directory.Exists(storage))
			return null;
		return Path.Combine(storage, "Android", "obb");
	}

	// The main expansion file in that folder, or null when it is not there yet.
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null || !Directory.Exists(expansionFilePath))
			return null;
		string[] found = Directory.GetFiles(expansionFilePath, "main.*.obb", SearchOption.AllDirectories);
		return found.Length > 0 ? found[0] : null;
	}

	public static void FetchOBB()
	{
		Console.WriteLine("GooglePlayDownloader: the Google Play download service is not available here; no expansion file fetched.");
	}
}
