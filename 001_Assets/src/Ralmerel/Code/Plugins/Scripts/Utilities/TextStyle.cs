/*
 * Serializable text style for a from/to range: font, size, color, leading, tracking, baseline
 * shift, caps and scale, with scale defaulting to 100. The copy constructor gives the copy its own
 * color array, three zeros when the source has none. GetColorHex turns the first three color
 * values into a hex string.
 */
using System;
using UnityEngine;

[Serializable]
public class TextStyle
{
	public int from;

	public int to;

	public string font;

	public string trueFont;

	public float size;

	public float[] color;

	public float leading;

	public int tracking;

	public float baselineShift;

	public bool allCaps;

	public float scaleHorz = 100f;

	public float scaleVert = 100f;

	public TextStyle()
	{
	}

	public TextStyle(TextStyle style)
	{
		this.from = style.@from;
		this.to = style.to;
		this.font = style.font;
		this.size = style.size;
		if (style.color != null)
		{
			// Copied element by element, so later edits to either style's colors do not affect the
			// other.
			this.color = new float[style.color.Length];
			for (int i = 0; i < this.color.Length; i++)
			{
				this.color[i] = style.color[i];
			}
		}
		else
		{
			this.color = new float[3];
		}
		this.leading = style.leading;
		this.tracking = style.tracking;
		this.baselineShift = style.baselineShift;
		this.allCaps = style.allCaps;
		this.scaleHorz = style.scaleHorz;
		this.scaleVert = style.scaleVert;
	}

	public string GetColorHex()
	{
		string empty = string.Empty;
		if (this.color != null && this.color.Length > 2)
		{
			// Each value is truncated to int and formatted with "X2": {255, 128.7, 0} gives
			// "FF8000". Values from 0 to 255 give two digits each, but 256 gives "100".
			empty = ((int)this.color[0]).ToString("X2") + ((int)this.color[1]).ToString("X2") + ((int)this.color[2]).ToString("X2");
		}
		else
		{
			// A null array or one with fewer than three values gives black.
			empty = "000000";
		}
		return empty;
	}
}
