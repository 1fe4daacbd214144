/*
 * Result of Generate: atlas images, plus each distinct texture's atlas index and pixel rect.
 */
using UnityEngine;

public class QUALARAAtlasOutput
{
	public Texture2D[] textures;
	public Texture2D[] atlases;
	public int[] atlasPerTexture;
	public Rect[] texCoords;
}
