// Stand-in for the Unity engine: the input device. A host presses keys, moves and presses the mouse, puts fingers on
// the touch screen, tilts the device and types text with the static Set.../Type calls between frames; each frame the
// loop works out what went down and up since the last one.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public sealed class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly SortedDictionary<int, Vector2> fingers = new SortedDictionary<int, Vector2>();
		static readonly List<Touch> touchList = new List<Touch>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mouse, lastMouse, mouseDelta;
		static string typed = "";

		public static Vector3 mousePosition { get { return mouse; } }
		public static Vector3 acceleration { get; private set; }
		public static bool multiTouchEnabled { get; set; }	// the host says whether the device is a touch screen
		public static string inputString { get; private set; } = "";
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Key(name)); }

		// The engine's key names: letters and digits as they are, arrows by direction.
		static KeyCode Key(string name)
		{
			switch (name)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				default: return (KeyCode)System.Enum.Parse(typeof(KeyCode), name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name, true);
			}
		}
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// The engine's default buttons.
		static KeyCode[] Button(string name)
		{
			switch (name)
			{
				case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
				case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
				case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2 };
				case "Jump": return new[] { KeyCode.Space };
				case "Submit": return new[] { KeyCode.Return };
				case "Cancel": return new[] { KeyCode.Escape };
				default: return new KeyCode[0];
			}
		}

		public static bool GetButton(string buttonName) { return Button(buttonName).Any(GetKey); }
		public static bool GetButtonDown(string buttonName) { return Button(buttonName).Any(GetKeyDown); }
		public static bool GetButtonUp(string buttonName) { return Button(buttonName).Any(GetKeyUp); }

		// The engine's default axes (keys for Horizontal/Vertical, mouse movement for Mouse X/Y) unless the host set one.
		public static float GetAxisRaw(string axisName)
		{
			if (axes.TryGetValue(axisName, out float value)) return value;
			switch (axisName)
			{
				case "Horizontal": return Keys(KeyCode.RightArrow, KeyCode.D) - Keys(KeyCode.LeftArrow, KeyCode.A);
				case "Vertical": return Keys(KeyCode.UpArrow, KeyCode.W) - Keys(KeyCode.DownArrow, KeyCode.S);
				case "Mouse X": return mouseDelta.x * 0.1f;
				case "Mouse Y": return mouseDelta.y * 0.1f;
				default: return 0f;
			}
		}

		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

		static float Keys(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

		// Host side.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed) held.Add(key);
			else held.Remove(key);
		}

		public static void SetMousePosition(Vector2 position) { mouse = new Vector3(position.x, position.y, 0f); }
		public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }
		public static void SetTouch(int fingerId, Vector2 position) { fingers[fingerId] = position; }
		public static void EndTouch(int fingerId) { fingers.Remove(fingerId); }
		public static void SetAcceleration(Vector3 value) { acceleration = value; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void ClearAxis(string axisName) { axes.Remove(axisName); }

		// Characters typed before the next frame ('\b' deletes, '\n' ends an on-screen keyboard's input).
		public static void Type(string text)
		{
			typed += text;
			TouchScreenKeyboard.Type(text);
		}

		// Called by the frame loop at the start of each frame.
		internal static void NextFrame()
		{
			if (multiTouchEnabled)	// a touch screen: the first finger also acts as the mouse, as in the engine
			{
				if (fingers.Count > 0)
				{
					Vector2 first = fingers.Values.First();
					mouse = new Vector3(first.x, first.y, 0f);
					held.Add(KeyCode.Mouse0);
				}
				else held.Remove(KeyCode.Mouse0);
			}
			down.Clear();
			up.Clear();
			down.UnionWith(held.Except(last));
			up.UnionWith(last.Except(held));
			last.Clear();
			last.UnionWith(held);
			mouseDelta = mouse - lastMouse;
			lastMouse = mouse;
			inputString = typed;
			typed = "";
			Dictionary<int, Touch> before = touchList.Where(t => t.phase != TouchPhase.Ended).ToDictionary(t => t.fingerId);
			touchList.Clear();
			foreach (KeyValuePair<int, Vector2> f in fingers)
			{
				bool known = before.TryGetValue(f.Key, out Touch was);
				Vector2 delta = known ? f.Value - was.position : Vector2.zero;
				TouchPhase phase = !known ? TouchPhase.Began : delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
				touchList.Add(new Touch { fingerId = f.Key, position = f.Value, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase });
			}
			foreach (Touch t in before.Values)
				if (!fingers.ContainsKey(t.fingerId)) touchList.Add(new Touch { fingerId = t.fingerId, position = t.position, deltaTime = Time.deltaTime, tapCount = 1, phase = TouchPhase.Ended });
		}
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	// The on-screen keyboard: the text typed through Input.Type goes to the one open.
	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			if (open != null) open.active = false;
			return open = new TouchScreenKeyboard { text = text ?? "", active = true };
		}

		internal static void Type(string chars)
		{
			if (open == null || !open.active) return;
			foreach (char c in chars)
			{
				if (c == '\b') open.text = open.text.Length > 0 ? open.text.Substring(0, open.text.Length - 1) : "";
				else if (c == '\n' || c == '\r')
				{
					open.done = true;
					open.active = false;
					open = null;
					return;
				}
				else open.text += c;
			}
		}
	}
}
