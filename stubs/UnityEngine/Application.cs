// Stand-in for the Unity engine: the running player. Levels are built by the scene builders that the host registers
// with PlayerLoop.RegisterScene; a level load (not additive) first destroys every object not kept with DontDestroyOnLoad.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback logCallback;

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; private set; } = "";
		public static string dataPath { get { return Path.GetDirectoryName(Resources.folder); } }

		public static RuntimePlatform platform
		{
			get
			{
				return RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer :
					RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.Parent.Equals(CultureInfo.InvariantCulture) && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
				if (c.Name == "zh") return SystemLanguage.Chinese;
				return Enum.TryParse(c.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void RegisterLogCallback(LogCallback handler)
		{
			if (logCallback != null) Debug.logged -= Forward;
			logCallback = handler;
			if (handler != null) Debug.logged += Forward;
		}

		static void Forward(string condition, string stackTrace, LogType type) { logCallback?.Invoke(condition, stackTrace, type); }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit()
		{
			PlayerLoop.Broadcast("OnApplicationQuit");
			PlayerLoop.quitRequested = true;
		}

		public static void LoadLevel(string name) { PlayerLoop.Defer(() => Load(name, false)); }
		public static void LoadLevelAdditive(string name) { PlayerLoop.Defer(() => Load(name, true)); }
		public static AsyncOperation LoadLevelAsync(string name) { return PlayerLoop.Defer(() => Load(name, false)); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return PlayerLoop.Defer(() => Load(name, true)); }

		static void Load(string name, bool additive)
		{
			if (!PlayerLoop.scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in GameObject.Scene())
					if (go.transform.parent == null && !go.keepOnLoad) go.DestroyNow();
				loadedLevelName = name;
				Time.levelStart = Time.now;
			}
			PlayerLoop.Build(build);
		}
	}
}
