// Stand-in for the Unity engine: the immediate-mode GUI draws nothing and receives no clicks.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void Label(Rect position, string text) { }

		// No pointer reaches this GUI, so a button is never clicked.
		public static bool Button(Rect position, string text) { return false; }

		// No pointer drags it, so the slider stays where it is (within its range).
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return Mathf.Clamp(value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
		}
	}

	public class TextEditor
	{
		static string systemCopyBuffer;
		public GUIContent content = new GUIContent("");
		string selection = "";

		public void SelectAll() { selection = content.text; }
		public void Copy() { systemCopyBuffer = selection; }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
