// The start: does the Unity player's part for the game. It starts the stand-in Player.IO server on 127.0.0.1 (unless
// told to use one already running) and points the client at it, registers the scenes, loads "Preloader" and runs the
// frame loop until told to quit. Typed commands on standard input, one a line, are the touch screen, keyboard and
// display:
//   tap <name>               tap the active object of that name (a path with '/' also works) where it shows: its
//                            collider's centre (else its position) through the UI camera; the mouse goes down and up there over a few
//                            frames, and the UI's own hit test decides what was hit. With no object of that name, the
//                            button that shows that label (for buttons that share one name, e.g. the debug menu's)
//   tilt <x> <y> <z>         tilt the device: its acceleration in g (x < 0 leans left), kept until the next tilt
//   key <KeyCode> down|up    hold or release a key (e.g. key Escape down)
//   type <text>              type on the on-screen keyboard (\n ends the input, \b deletes a character)
//   wait <N>                 run N frames
//   print                    what the screen shows: its active texts and buttons
//   quit                     quit (so does the end of the input, and the game's own Application.Quit)
// Blank lines and lines starting with '#' are skipped.
// Options:
//   --server [URL]           use a server already running, its web API at URL (else PLAYERIO_API_URL, else the
//                            client's default, 127.0.0.1:8183)
//   --ports <api> <rooms>    the started server's ports (default 8183 8184; 0 takes a free one); with --server, the
//                            rooms port of that server
//   --prefs <dir>            the PlayerPrefs folder (else UNITY_PLAYERPREFS_DIR)
//   --resources <dir>        the game's Resources folder (else UNITY_RESOURCES_DIR, else the first
//                            001_Assets/Resources above the program or the current folder)
//   --frame-time <seconds>   game seconds per frame (default: the game's target frame rate)
//   --touch                  the device is a touch screen (taps are touches; else a mouse)
//   --pace <ms>              real milliseconds slept after each frame, so that replies from the network arrive
//                            within the game's timeouts (default 2). With a terminal at the input, frames run in real
//                            time and go on between commands.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using PlayerIOServer;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Program
	{
		// The port at which the game looks for its development server (LoginManager, RegistrationManager).
		const int DevelopmentServerPort = 8184;

		static bool realTime;
		static int pace = 2;

		public static int Main(string[] args)
		{
			return Run(args, Console.In, !Console.IsInputRedirected);
		}

		// Runs the game with the given options, reading commands from the input; in real time, frames also run between
		// commands at the game's frame rate.
		public static int Run(string[] args, TextReader input, bool inRealTime)
		{
			realTime = inRealTime;
			bool external = false;
			string url = null;
			int apiPort = 8183, roomPort = DevelopmentServerPort;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--server":
						external = true;
						if (i + 1 < args.Length && !args[i + 1].StartsWith("--")) url = args[++i];
						break;
					case "--ports":
						apiPort = int.Parse(args[++i]);
						roomPort = int.Parse(args[++i]);
						break;
					case "--prefs": PlayerPrefs.folder = args[++i]; break;
					case "--resources": Resources.folder = args[++i]; break;
					case "--frame-time": PlayerLoop.frameTime = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
					case "--pace": pace = int.Parse(args[++i]); break;
					case "--touch": Input.multiTouchEnabled = true; break;
					default:
						Console.Error.WriteLine("host: unknown option " + args[i]);
						return 2;
				}
			}

			Server server = null;
			if (external)
			{
				if (url != null) PlayerIOClient.PlayerIO.ApiUrl = url;
			}
			else
			{
				server = new Server();
				server.Start(apiPort, roomPort);
				PlayerIOClient.PlayerIO.ApiUrl = server.ApiUrl;
				// The shared account of anonymous players (GlobalOptions), which the backend's operator sets up.
				server.Store.AddAccount(GlobalOptions.instance.anonymousAccountName, GlobalOptions.instance.anonymousAccountPassword, null);
				roomPort = server.Rooms.Port;
			}
			if (roomPort != DevelopmentServerPort) NoDevelopmentServer();
			Console.WriteLine("host: Player.IO web API at " + PlayerIOClient.PlayerIO.ApiUrl + (server != null ? ", rooms on 127.0.0.1:" + server.Rooms.Port : "") +
				"; Resources " + (Resources.folder ?? "(none)") + "; PlayerPrefs " + PlayerPrefs.folder);

			try
			{
				Scenes.Register();
				Application.LoadLevel("Preloader");
				Commands(input);
			}
			finally
			{
				server?.Stop();
			}
			return 0;
		}

		// The game joins rooms at its development server (GlobalDebugOptions, fixed port) in builds other than
		// Release; with the rooms on another port it uses the endpoint that the web API hands out instead.
		static void NoDevelopmentServer()
		{
			Type type = Scenes.GameType("GlobalDebugOptions");
			Object options = type == null ? null : Resources.Load("GlobalDebugOptions", type);
			if (options != null) type.GetField("DEBUG_USE_DEVELOPMENT_SERVER_ON_BUILDS").SetValue(options, false);
		}

		static void Commands(TextReader input)
		{
			BlockingCollection<string> lines = new BlockingCollection<string>();
			new Thread(() =>
			{
				string read;
				while ((read = input.ReadLine()) != null) lines.Add(read);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();

			while (!PlayerLoop.quitRequested)
			{
				string line;
				if (realTime)
				{
					while (!lines.TryTake(out line) && !lines.IsCompleted && !PlayerLoop.quitRequested) Frame();
					if (line == null) break;
				}
				else if (!lines.TryTake(out line, Timeout.Infinite)) break;
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				string[] words = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
				string rest = words.Length > 1 ? words[1].Trim() : "";
				switch (words[0])
				{
					case "tap": Tap(rest); break;
					case "key": Key(rest); break;
					case "tilt": Tilt(rest); break;
					case "type": Input.Type(rest.Replace("\\n", "\n").Replace("\\b", "\b")); break;
					case "wait": Frames(int.TryParse(rest, out int n) ? n : 1); break;
					case "print": Print(); break;
					case "quit": Application.Quit(); break;
					default: Console.WriteLine("host: unknown command " + words[0] + " (tap, key, tilt, type, wait, print, quit)"); break;
				}
			}
			if (!PlayerLoop.quitRequested) Application.Quit();
			foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))	// the player unloads the scene
				if (go.transform.parent == null) Object.DestroyImmediate(go);
		}

		static void Frames(int count)
		{
			for (int i = 0; i < count && !PlayerLoop.quitRequested; i++) Frame();
		}

		static void Frame()
		{
			long start = Stopwatch.GetTimestamp();
			try { PlayerLoop.RunFrame(); }
			catch (Exception e) { Debug.LogException(e); }
			if (realTime)
			{
				float frame = PlayerLoop.frameTime > 0f ? PlayerLoop.frameTime : 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
				TimeSpan left = TimeSpan.FromSeconds(frame) - Stopwatch.GetElapsedTime(start);
				if (left > TimeSpan.Zero) Thread.Sleep(left);
			}
			else if (pace > 0) Thread.Sleep(pace);
		}

		static void Key(string rest)
		{
			string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length != 2 || !Enum.TryParse(words[0], true, out KeyCode key) || words[1] != "down" && words[1] != "up")
				Console.WriteLine("host: key <KeyCode> down|up");
			else Input.SetKey(key, words[1] == "down");
		}

		static void Tilt(string rest)
		{
			float[] g = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
			if (g.Length != 3 || g.Any(float.IsNaN)) Console.WriteLine("host: tilt <x> <y> <z>");
			else Input.SetAcceleration(new Vector3(g[0], g[1], g[2]));
		}

		static void Tap(string name)
		{
			GameObject found = name.Contains('/') ? GameObject.Find(name) : null;
			Collider target = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
				.FirstOrDefault(c => c.enabled && (found != null ? c.gameObject == found : c.gameObject.name == name));
			GameObject plain = target != null ? null : found ?? GameObject.Find(name);
			if (target == null && plain == null) target = Labelled(name);
			Camera camera = UiCamera();
			if (target == null && plain == null || camera == null)
			{
				Console.WriteLine(camera != null ? "host: no active object " + name + " on the screen" : "host: no UI camera");
				return;
			}
			Vector3 p = camera.WorldToScreenPoint(target != null ? target.bounds.center : plain.transform.position);
			Console.WriteLine("host: tap " + name + " at (" + p.x.ToString("0", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0", CultureInfo.InvariantCulture) + ")");
			Vector2 at = new Vector2(p.x, p.y);
			Input.SetMousePosition(at);
			Frame();
			if (Input.multiTouchEnabled) Input.SetTouch(0, at);
			else Input.SetMouseButton(0, true);
			Frames(2);
			if (Input.multiTouchEnabled) Input.EndTouch(0);
			else Input.SetMouseButton(0, false);
			Frames(2);
		}

		// The enabled collider of the button that shows this label: an active text of the game's with that text, on the
		// button or under it.
		static Collider Labelled(string label)
		{
			Type text = Scenes.GameType("QUALARAText"), button = Scenes.GameType("QUALARAButtonBase");
			if (text == null || button == null) return null;
			PropertyInfo value = Member(text, "text");
			foreach (Behaviour t in Object.FindObjectsOfType(text).Cast<Behaviour>().Where(b => b.enabled))
				if (string.Equals(((string)value.GetValue(t))?.Trim(), label, StringComparison.OrdinalIgnoreCase))
					for (Transform at = t.transform; at != null; at = at.parent)
						if (at.GetComponent(button) != null && at.GetComponent<Collider>() is Collider c && c.enabled) return c;
			return null;
		}

		// The camera that the UI is seen through (QUALARASystem's), else the main camera.
		static Camera UiCamera()
		{
			Type type = Scenes.GameType("QUALARASystem");
			Component system = type == null ? null : (Component)Object.FindObjectOfType(type);
			if (system == null) return Camera.main;
			return Member(type, "camera")?.GetValue(system) as Camera ?? system.GetComponent<Camera>();
		}

		// The most derived public instance property of that name.
		static PropertyInfo Member(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (p != null) return p;
			}
			return null;
		}

		// The active texts and buttons on the screen, in the order they were made.
		static void Print()
		{
			Console.WriteLine("-- screen at frame " + Time.frameCount + ", level " + Application.loadedLevelName);
			Type text = Scenes.GameType("QUALARAText"), button = Scenes.GameType("QUALARAButtonBase");
			if (text == null || button == null)
			{
				Console.WriteLine("host: QUALARAText and QUALARAButtonBase are not in the build yet; nothing can show");
				return;
			}
			PropertyInfo value = Member(text, "text");
			foreach (Behaviour t in Object.FindObjectsOfType(text).Cast<Behaviour>().Where(b => b.enabled))
				Console.WriteLine("text   " + t.name + ": " + value.GetValue(t));
			foreach (Behaviour b in Object.FindObjectsOfType(button).Cast<Behaviour>().Where(b => b.enabled))
				Console.WriteLine("button " + b.name);
			Console.WriteLine("--");
		}
	}
}
