/*
 * Serializable atlas size limits and padding, read by the atlas generator's constructor.
 */
using System;

[System.Serializable]
public class QUALARAAtlasCreationParams
{
	public int maxAtlasWidth = 2048;
	public int maxAtlasHeight = 2048;
    public int padding = 3;
}
