using System.Collections.Generic;
using UnityEngine;

/*
 * A line or block of UI text. It keeps the string it was given (text) and lays it out with a fixed advance per
 * character (a fraction of the font height), so positions of characters and the text's bounds can be asked for.
 */
[ExecuteInEditMode]
[AddComponentMenu("")]
public class QUALARAText : QUALARABase
{
	[Multiline]
	public string textString = string.Empty;
	public int fontHeight = 24;				// pixels
	public float maxWidth;					// world units, 0 = no wrapping
	public Color color = Color.white;
	public bool cursorEnabled = true;

	internal bool initialized;

	private string displayed = string.Empty;
	private List<string> lines = new List<string>();
	private bool dirty = true;

	private const float CHAR_ADVANCE = 0.5f;	// of the font height

	public string text
	{
		get { return textString; }
		set { UpdateText(value); }
	}

	public static string GetLocalizedString(ManagedEntryRefStruct entry)
	{
		LocalizedStringEntry e = entry.Get<LocalizedStringEntry>();
		return e != null ? e.GetLocalizedString() : string.Empty;
	}

	public void SetText(ManagedEntryRefStruct entry, params object[] formatArgs)
	{
		string s = GetLocalizedString(entry);
		if (formatArgs != null && formatArgs.Length > 0)
			s = string.Format(s, formatArgs);
		SetUnlocalizedText(s);
	}

	public void SetUnlocalizedText(string s, bool forceRebuild = false)
	{
		if (s == null)
			s = string.Empty;
		if (s != textString || forceRebuild)
			UpdateText(s);
	}

	public void UpdateText(string s)
	{
		textString = s ?? string.Empty;
		dirty = true;
		Initialize();
	}

	public void Initialize()
	{
		if (initialized && !dirty)
			return;
		displayed = QUALARATextData.StripTags(textString);
		lines = QUALARATextData.Layout(displayed, CharWidth, maxWidth);
		dirty = false;
		initialized = true;
		if (boxCollider != null && GetColliderWidth() > 0.0f && GetColliderHeight() > 0.0f)
			boxCollider.size = new Vector3(GetColliderWidth(), GetColliderHeight(), boxCollider.size.z);
		AnchorChanged();
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		if (dirty || !initialized)
			Initialize();
	}

	public string GetTextDataCurrentString()
	{
		Initialize();
		return string.Join("\n", lines.ToArray());
	}

	public void SetAlpha(float alpha)
	{
		color.a = alpha;
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public int GetFontHeight()
	{
		return fontHeight;
	}

	private float CharWidth
	{
		get { return fontHeight * CHAR_ADVANCE * QUALARASystem.UI_WORLD_SCALE; }
	}

	private float LineHeight
	{
		get { return fontHeight * QUALARASystem.UI_WORLD_SCALE; }
	}

	public override float GetColliderWidth()
	{
		Initialize();
		int longest = 0;
		foreach (string line in lines)
			longest = Mathf.Max(longest, line.Length);
		return longest * CharWidth;
	}

	public override float GetColliderHeight()
	{
		Initialize();
		return lines.Count * LineHeight;
	}

	// Local rectangle of a string laid out on explicit line breaks only.
	public Rect CalculateTextBounds(string s, bool stripTags)
	{
		if (stripTags)
			s = QUALARATextData.StripTags(s);
		List<string> l = QUALARATextData.Layout(s, CharWidth, 0.0f);
		int longest = 0;
		foreach (string line in l)
			longest = Mathf.Max(longest, line.Length);
		return BlockRect(longest * CharWidth, l.Count * LineHeight);
	}

	public Rect GetPreviewBounds()
	{
		return BlockRect(GetColliderWidth(), GetColliderHeight());
	}

	private Rect BlockRect(float w, float h)
	{
		Vector2 c = GetAnchorFromOffset(w, h);
		return new Rect(c.x - w * 0.5f, c.y - h * 0.5f, w, h);
	}

	private Vector2 GetAnchorFromOffset(float w, float h)
	{
		Vector2 full = GetAnchorFromOffset();
		float fw = GetColliderWidth(), fh = GetColliderHeight();
		return new Vector2(fw > 0.0f ? full.x * w / fw : 0.0f, fh > 0.0f ? full.y * h / fh : 0.0f);
	}

	// World position of the given anchor point on the character with this index of the displayed text.
	public Vector2 GetAnchorPositionOfCharacterAtIndex(int index, TextAnchor anchor)
	{
		Initialize();
		int line = 0;
		while (line < lines.Count - 1 && index >= lines[line].Length + 1)
		{
			index -= lines[line].Length + 1;
			line++;
		}
		Rect block = GetPreviewBounds();
		float left = block.xMin + LineIndent(lines[line].Length, block.width) + index * CharWidth;
		float top = block.yMax - line * LineHeight;
		float x = left + CharWidth * 0.5f, y = top - LineHeight * 0.5f;
		if (anchor == TextAnchor.UpperLeft || anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.LowerLeft) x = left;
		if (anchor == TextAnchor.UpperRight || anchor == TextAnchor.MiddleRight || anchor == TextAnchor.LowerRight) x = left + CharWidth;
		if (anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight) y = top;
		if (anchor == TextAnchor.LowerLeft || anchor == TextAnchor.LowerCenter || anchor == TextAnchor.LowerRight) y = top - LineHeight;
		return new Vector2(transform.position.x + x, transform.position.y + y);
	}

	// Index of the displayed character under a world position (-1 without text); pos is that character's center.
	public int GetCharacterIndexAtPos(Vector3 worldPos, out Vector2 pos)
	{
		Initialize();
		pos = Vector2.zero;
		if (displayed.Length == 0)
			return -1;
		Rect block = GetPreviewBounds();
		float x = worldPos.x - transform.position.x, y = worldPos.y - transform.position.y;
		int line = Mathf.Clamp((int)((block.yMax - y) / LineHeight), 0, lines.Count - 1);
		int col = Mathf.Clamp((int)((x - block.xMin - LineIndent(lines[line].Length, block.width)) / CharWidth), 0, Mathf.Max(0, lines[line].Length - 1));
		int index = col;
		for (int i = 0; i < line; i++)
			index += lines[i].Length + 1;
		pos = GetAnchorPositionOfCharacterAtIndex(index, TextAnchor.MiddleCenter);
		return index;
	}

	// Lines follow the horizontal part of the anchor inside the text block.
	private float LineIndent(int length, float blockWidth)
	{
		float spare = blockWidth - length * CharWidth;
		if (anchorFrom == TextAnchor.UpperLeft || anchorFrom == TextAnchor.MiddleLeft || anchorFrom == TextAnchor.LowerLeft) return 0.0f;
		if (anchorFrom == TextAnchor.UpperRight || anchorFrom == TextAnchor.MiddleRight || anchorFrom == TextAnchor.LowerRight) return spare;
		return spare * 0.5f;
	}
}
