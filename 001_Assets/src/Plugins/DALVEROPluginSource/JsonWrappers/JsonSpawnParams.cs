/*
 * Immutable struct bundling what a JSON-driven spawn needs: asset reference, position, rotation,
 * parent transform and the data entry that fills in the prefab. Values are fixed at construction
 * and exposed only through read-only properties implementing JsonSpawnInterface.
 */
using UnityEngine;

public struct JsonSpawnParams : JsonSpawnInterface
{
	private AssetManagerRefStruct assetReferenceName;
	private Vector3 position;
	private Quaternion quaternion;
	private Transform transform;
	private JsonToMonoEntry dataEntry;

	public JsonSpawnParams(AssetManagerRefStruct assetReferenceName, Vector3 position, Quaternion quaternion, Transform transform, JsonToMonoEntry dataEntry)
	{
		this.assetReferenceName = assetReferenceName;
		this.position = position;
		this.quaternion = quaternion;
		this.transform = transform;
		this.dataEntry = dataEntry;
	}

	public AssetManagerRefStruct assetName
	{
		get{ return assetReferenceName; }
	}

	public Vector3 pos
	{
		get{ return position; }
	}

	public Quaternion quat
	{
		get{ return quaternion; }
	}

	public Transform parent
	{
		get{ return transform; }
	}

	public JsonToMonoEntry data
	{
		get{ return dataEntry; }
	}
}
