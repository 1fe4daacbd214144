// Stand-in for the Unity engine: the immediate-mode debug GUI and gizmos (drawn by the engine only while rendering
// OnGUI/OnDrawGizmos, which this player never does), the clipboard, quality levels, memory figures and the bridge to
// Android's Java classes.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool Button(Rect position, string text) { return false; }	// nothing drawn, nothing clicked
		public static void Label(Rect position, string text) { }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	// Copies its content to the clipboard of this process.
	public class TextEditor
	{
		internal static string clipboard = "";
		public GUIContent content = new GUIContent("");
		bool selected;
		public void SelectAll() { selected = true; }
		public void Copy() { if (selected) clipboard = content.text; }
	}

	public sealed class QualitySettings
	{
		static int level;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	// The managed heap's figures; engine-side sizes are not measured (0, as in a player without the profiler).
	public sealed class Profiler
	{
		public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
		public static uint GetMonoUsedSize() { return (uint)GC.GetTotalMemory(false); }
		public static uint GetMonoHeapSize() { return (uint)GC.GetGCMemoryInfo().HeapSizeBytes; }
		public static int GetRuntimeMemorySize(Object o) { return 0; }
	}

	// Android's Java classes as far as the game reaches them: java.util.Locale, whose default is this machine's culture.
	public class AndroidJavaObject
	{
		readonly CultureInfo locale;
		internal AndroidJavaObject(CultureInfo locale) { this.locale = locale; }

		public T Call<T>(string methodName, params object[] args)
		{
			string region = locale.Name.Contains("-") ? locale.Name.Substring(locale.Name.LastIndexOf('-') + 1) : "";
			switch (methodName)
			{
				case "getLanguage": return (T)(object)(locale.Equals(CultureInfo.InvariantCulture) ? "" : locale.TwoLetterISOLanguageName);
				case "getCountry": return (T)(object)region;
				default: throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass(string className) : base(CultureInfo.InvariantCulture) { this.className = className; }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale" && methodName == "getDefault") return (T)(object)new AndroidJavaObject(CultureInfo.CurrentCulture);
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}
	}
}
