// Stand-in for the Unity engine: player preferences, kept in the file playerprefs.json in a folder named by
// PlayerPrefs.folder, else the environment variable UNITY_PLAYERPREFS_DIR, else <local application data>/unity-playerprefs.
// Every change is written at once, so a second start remembers the first.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static string dir;
		static Dictionary<string, object> prefs;

		public static string folder
		{
			get
			{
				return dir ?? Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_DIR") ??
					Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-playerprefs");
			}
			set { dir = value; prefs = null; }
		}

		static string FilePath { get { return Path.Combine(folder, "playerprefs.json"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
				return prefs;
			}
		}

		static void Set(string key, object value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(folder);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
		}

		public static void SetInt(string key, int value) { Set(key, (long)value); }
		public static void SetFloat(string key, float value) { Set(key, (double)value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Prefs.TryGetValue(key, out object v) && v is long l ? (int)l : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Prefs.TryGetValue(key, out object v) && v is double d ? (float)d : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}
	}
}
