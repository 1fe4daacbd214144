// The scenes that the game loads by name, built in code as the player's scene files would hold them: the preloader
// with the self-contained singletons, the main scene with the game, and each level with the race manager on one plain
// ground. Components are the game's own classes, found by name in its assembly; one not yet in the build is left out
// with a note, so the start runs with whatever the build holds.
using System;
using System.Linq;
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
			terrain.terrainData.size = new Vector3(1000f, 600f, 2000f);	// 1 km of run below the start
			PaintGround(terrain.terrainData);
			ground.AddComponent<TerrainCollider>();
			ground.transform.rotation = Quaternion.Euler(12f, 0f, 0f);	// the run falls away ahead (+z)
			ground.transform.position = -(ground.transform.rotation * new Vector3(terrain.terrainData.size.x / 2f, 0f, terrain.terrainData.size.z / 2f));
			GameObject spawns = new GameObject("Spawn Points");
			GameObject spawn = new GameObject("Spawn Point");
			spawn.transform.parent = spawns.transform;
			spawn.transform.position = new Vector3(0f, 1f, 0f);
			// the finish: a trigger box across the slope down the run
			GameObject end = Add("EndOfRun", "EndOfRun");
			BoxCollider box = end.AddComponent<BoxCollider>();
			box.size = new Vector3(terrain.terrainData.size.x, 20f, 4f);
			end.transform.rotation = ground.transform.rotation;
			end.transform.position = ground.transform.rotation * new Vector3(0f, 0f, RunLength(name));
			GameObject[] parts = { ground, spawns, new GameObject("_OOBSplines"), new GameObject("_DownHillSplines"), new GameObject("_Respawns"), Add("RaceManager", "RaceManager"), Add("CharacterManager", "CharacterManager"), Add("CollectibleManager", "CollectibleManager"), end };
			Entry(parts[5], "RaceManager", "ambientTrackRef", 303);
			foreach (string sound in new[] { "pauseSoundRef", "unpauseSoundRef", "startRaceSoundRef", "endRaceSoundRef", "silverRaceSoundRef", "goldRaceSoundRef" })
				Entry(parts[5], "RaceManager", sound, 304);
			foreach (GameObject part in parts) part.transform.parent = root.transform;
			BuildCourse(root.transform, ground.transform.rotation, RunLength(name), name != Levels[0]);	// the tutorial's lessons bring their own ramps
			AddMonitors(root);
		}

		// How far down the slope the finish is: far enough for a run that the race manager submits (30 s at least) on
		// the levels that the mountains ride; a little way on the first run's tutorial level, whose runs are not submitted.
		public static float RunLength(string level)
		{
			return level == Levels[0] ? 150f : 850f;
		}

		// What the rider's code looks up on the run, as blank placeholder ground: a ramp and a rail with its spline (both
		// flush with the snow on the middle line), down-hill and out-of-bounds splines (the middle line and the edges of
		// the ground in bounds), and respawn points (triggers that the rider passes, each with the place it is put back at).
		static void BuildCourse(Transform root, Quaternion slope, float length, bool rampAndRail)
		{
			if (rampAndRail)
			{
				GameObject ramp = Piece(root, "Ramp", slope, 0f, 100f, new Vector3(8f, 0.1f, 6f), "isRamp");
				ramp.transform.rotation = slope * Quaternion.Euler(0f, 90f, 0f);	// its right points back up the run, as the board reads it
				GameObject rail = Piece(root, "Rail", slope, 0f, 180f, new Vector3(0.2f, 0.1f, 20f), "isRail");
				Spline line = rail.AddComponent<Spline>();
				line.InterpolatedPoints = new[] { new Vector3(0f, 0.05f, -10f), new Vector3(0f, 0.05f, 0f), new Vector3(0f, 0.05f, 10f) };
				rail.AddComponent<SplineRail>().top = true;
			}
			foreach (float x in new[] { 0f, -OutOfBounds, OutOfBounds })
			{
				GameObject path = new GameObject(x == 0f ? "DownHill" : "OutOfBounds");
				path.AddComponent<SnowSpline>().Nodes = new[] { 0f, length / 2f, length + 20f }.Select(d => slope * new Vector3(x, 0f, d)).ToArray();
				path.transform.parent = root.Find(x == 0f ? "_DownHillSplines" : "_OOBSplines");
			}
			for (float d = 150f; d < length; d += 150f)
			{
				GameObject box = new GameObject("Respawn " + d) { layer = 2 };	// a trigger that rays pass through
				BoxCollider trigger = box.AddComponent<BoxCollider>();
				trigger.isTrigger = true;
				trigger.size = new Vector3(100f, 20f, 4f);
				box.transform.rotation = slope;
				box.transform.position = slope * new Vector3(0f, 0f, d);
				GameObject at = new GameObject("Respawn Point");
				at.transform.parent = box.transform;
				at.transform.localPosition = new Vector3(0f, 1f, 0f);
				at.transform.rotation = slope;
				box.AddComponent<SpawnPoint>();
				box.transform.parent = root.Find("_Respawns");
			}
		}

		// The ground is out of bounds (the third ground type) more than this far to either side of the middle line.
		const float OutOfBounds = 50f;

		// The ground's make: 50 m wide strips across the 1 km wide run, in bounds (the first ground type) at the middle.
		static void PaintGround(TerrainData data)
		{
			int cells = (int)(data.size.x / OutOfBounds);
			float[,,] map = new float[cells, cells, 3];
			for (int j = 0; j < cells; j++)
				for (int i = 0; i < cells; i++)
					map[j, i, Mathf.Abs((i + 0.5f) * OutOfBounds - data.size.x / 2f) < OutOfBounds ? 0 : 2] = 1f;
			data.SetAlphamaps(0, 0, map);
		}

		// A box of the given size at (x, distance down the run) with its top at the snow, marked for the board.
		static GameObject Piece(Transform root, string name, Quaternion slope, float x, float d, Vector3 size, string mark)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<BoxCollider>().size = size;
			go.transform.rotation = slope;
			go.transform.position = slope * new Vector3(x, 0.01f - size.y / 2f, d);
			typeof(TagComponent).GetField(mark).SetValue(go.AddComponent<TagComponent>(), true);
			go.transform.parent = root;
			return go;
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
