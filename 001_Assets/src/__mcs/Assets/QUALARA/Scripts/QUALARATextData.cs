using System.Collections.Generic;
using System.Text;
using UnityEngine;

/*
 * Shared text layout of the QUALARA texts: colour tags ("[#RRGGBB]") are taken out, the text is cut to the
 * buffer limits and broken into lines no wider than a maximum width.
 */
public static class QUALARATextData
{
	private static int maxChars = QUALARASystem.MAX_NUM_CHARS;
	private static int maxLines = QUALARASystem.MAX_NUM_LINES;
	private static StringBuilder buffer = new StringBuilder(maxChars);

	public static void InitBuffers(int numChars, int numLines)
	{
		maxChars = numChars;
		maxLines = numLines;
		buffer = new StringBuilder(numChars);
	}

	public static string HEXTagFromColor(Color color)
	{
		return string.Format("[#{0:X2}{1:X2}{2:X2}]", (int)(Mathf.Clamp01(color.r) * 255), (int)(Mathf.Clamp01(color.g) * 255), (int)(Mathf.Clamp01(color.b) * 255));
	}

	public static string StripTags(string s)
	{
		buffer.Length = 0;
		for (int i = 0; i < s.Length && buffer.Length < maxChars; i++)
		{
			if (s[i] == '[' && i + 8 < s.Length && s[i + 1] == '#' && s[i + 8] == ']')
				i += 8;
			else
				buffer.Append(s[i]);
		}
		return buffer.ToString();
	}

	// Lines of the text; with maxWidth > 0 words move to the next line when the line would grow wider.
	public static List<string> Layout(string s, float charWidth, float maxWidth)
	{
		List<string> lines = new List<string>();
		foreach (string paragraph in s.Split('\n'))
		{
			string line = string.Empty;
			foreach (string word in paragraph.Split(' '))
			{
				string next = line.Length == 0 ? word : line + " " + word;
				if (maxWidth > 0.0f && line.Length > 0 && next.Length * charWidth > maxWidth)
				{
					lines.Add(line);
					next = word;
				}
				line = next;
			}
			lines.Add(line);
		}
		if (lines.Count > maxLines)
			lines.RemoveRange(maxLines, lines.Count - maxLines);
		return lines;
	}
}
