/*
 * Folder reference holding texture compression, mipmap, alpha-override and atlas settings, and the
 * atlas data.
 */
using UnityEngine;

public class QUALARATextureFolder : FolderReferencer
{
	public bool isUsingAtlas = false;
	public QUALARATextureAsset.QUALARATextureCompressionSettings textureSettings;
	public bool useMips;

	public Texture2D alpha8Override;
	public string alpha8OverrideGeneratedPath;

	public QUALARAAtlasCreationParams atlasParams; 
	public QUALARAAtlasData atlasData;

}
