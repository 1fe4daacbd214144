// The scenes that the game loads by name, built in code as the player's scene files would hold them: the preloader
// with the self-contained singletons, the main scene with the game, and each level with the race manager on one plain
// ground. Components are the game's own classes, found by name in its assembly; one not yet in the build is left out
// with a note, so the start runs with whatever the build holds.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		// The levels that the mountains (rawLevelName) and the debug menu load.
		public static readonly string[] Levels = { "New_Level01", "New_Level02", "New_Level03", "New_Level04", "New_Level05" };

		public static void Register()
		{
			PlayerLoop.RegisterScene("Preloader", BuildPreloader);
			PlayerLoop.RegisterScene("Main", BuildMain);
			foreach (string level in Levels)
			{
				string name = level;
				PlayerLoop.RegisterScene(name, () => BuildLevel(name));
			}
		}

		// A class of the game, by name; null while it is not in the build.
		public static Type GameType(string name)
		{
			return Type.GetType(name + ", Assembly-CSharp");
		}

		static void BuildPreloader()
		{
			GameObject preloader = Add("Preloader", "GooglePlayObbPreloader");
			Link(preloader, "GooglePlayObbPreloader", "hardLinkToAvoidCrash", "QUALARASystemOptions",
				"localizedStringAssetFile", "NonSync/LocalizedStrings", "globalLocalizedStringAssetFile", "NonSync/GlobalLocalizedStringData");
			Add("FocusHandler", "FocusHandler");
			Add("AnalyticsManager", "AnalyticsManager");
			Add("DebugMenuSpawner", "DebugMenuSpawner");
		}

		static void BuildMain()
		{
			Add("Game", "Game", "PreseedManager", "PracticeManager");
			Add("LevelManager", "LevelManager");
			Add("MusicManager", "MusicManager", "MainMenuMusicManager");
		}

		// The race manager and the objects it looks up by name, under one root named after the level (which the level
		// manager unloads as a whole); the art is one plain sloped ground centred on the start.
		static void BuildLevel(string name)
		{
			GameObject root = new GameObject(name);
			GameObject ground = new GameObject("Terrain");
			Terrain terrain = ground.AddComponent<Terrain>();
			ground.AddComponent<TerrainCollider>();
			ground.transform.rotation = Quaternion.Euler(12f, 0f, 0f);	// the run falls away ahead (+z)
			ground.transform.position = -(ground.transform.rotation * new Vector3(terrain.terrainData.size.x / 2f, 0f, terrain.terrainData.size.z / 2f));
			GameObject spawns = new GameObject("Spawn Points");
			GameObject spawn = new GameObject("Spawn Point");
			spawn.transform.parent = spawns.transform;
			spawn.transform.position = new Vector3(0f, 1f, 0f);
			// the finish: a trigger box across the slope a little way down the run
			GameObject end = Add("EndOfRun", "EndOfRun");
			BoxCollider box = end.AddComponent<BoxCollider>();
			box.size = new Vector3(terrain.terrainData.size.x, 20f, 4f);
			end.transform.rotation = ground.transform.rotation;
			end.transform.position = ground.transform.rotation * new Vector3(0f, 0f, 150f);	// 150 m down the slope
			GameObject[] parts = { ground, spawns, new GameObject("_OOBSplines"), new GameObject("_DownHillSplines"), new GameObject("_Respawns"), Add("RaceManager", "RaceManager"), Add("CharacterManager", "CharacterManager"), Add("CollectibleManager", "CollectibleManager"), end };
			Entry(parts[5], "RaceManager", "ambientTrackRef", 303);
			foreach (string sound in new[] { "pauseSoundRef", "unpauseSoundRef", "startRaceSoundRef", "endRaceSoundRef", "silverRaceSoundRef", "goldRaceSoundRef" })
				Entry(parts[5], "RaceManager", sound, 304);
			foreach (GameObject part in parts) part.transform.parent = root.transform;
			AddMonitors(root);
		}

		// The frame-rate monitors of a ride: the FPS counter (a quality monitor that shows the rate on its text) and the
		// game's own quality monitor; the first one is the monitor that the others defer to (QualityMonitor.instance).
		static void AddMonitors(GameObject root)
		{
			Add("FPSCounter", "QUALARAText", "SimpleFPSCounter").transform.parent = root.transform;
			Add("QualityMonitor", "QualityMonitorSkate").transform.parent = root.transform;
		}

		// A root object carrying the named components of the game.
		static GameObject Add(string name, params string[] components)
		{
			GameObject go = new GameObject(name);
			foreach (string c in components)
			{
				Type type = GameType(c);
				if (type == null) Console.WriteLine("host: " + c + " is not in the build yet; scene object " + name + " goes without it");
				else if (go.GetComponent(type) == null) go.AddComponent(type);
			}
			return go;
		}

		// The scene's link from a component's field to a game data entry (ManagedEntryRef) by id.
		static void Entry(GameObject go, string component, string field, int id)
		{
			Type type = GameType(component);
			Component c = type == null ? null : go.GetComponent(type);
			if (c == null) return;
			FieldInfo f = type.GetField(field);
			f.SetValue(c, f.FieldType.GetMethod("op_Implicit", new[] { typeof(int) }).Invoke(null, new object[] { id }));
		}

		// The scene's links from a component's fields to data assets in Resources.
		static void Link(GameObject go, string component, params string[] fieldsAndPaths)
		{
			Type type = GameType(component);
			Component c = type == null ? null : go.GetComponent(type);
			if (c == null) return;
			for (int i = 0; i < fieldsAndPaths.Length; i += 2)
			{
				FieldInfo f = type.GetField(fieldsAndPaths[i]);
				f.SetValue(c, Resources.Load(fieldsAndPaths[i + 1], f.FieldType));
			}
		}
	}
}
