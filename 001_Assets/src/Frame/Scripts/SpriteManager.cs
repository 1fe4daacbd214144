/*
 * Looks up a texture's atlas index and texture rect through three parallel arrays that share one
 * index.
 */
using UnityEngine;
using System;

[Serializable]
public class QUALARAAtlasData {
   public int numAtlases;
   public string[] textureNames = new string[0];
   public int[] atlases = new int[0]; //atlas the item belongs on
   public Rect[] textureCoordinates = new Rect[0];

	/// <summary>
	/// Returns -1 for an unknown name; GetTexCoord returns an empty Rect instead.
	/// </summary>
	public int GetAtlasIndex(string textureName) {
		int index = Array.FindIndex(textureNames, (x) => x == textureName);
		if (index != -1) {
			return atlases[index];
		} else {
			return -1;
		}
	}

	public Rect GetTexCoord(string textureName) {
		int index = Array.FindIndex(textureNames, (x) => x == textureName);
		if (index != -1) {
			return textureCoordinates[index];
		} else {
			return new Rect();
		}
	}
}
