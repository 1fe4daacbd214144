/*
 * Read-only data for placing a pooled object: its asset, position, rotation and parent.
 */
using UnityEngine;

public interface PoolObjectSpawnInterface
{
	AssetManagerRefStruct assetName
	{
		get;
	}

	Vector3 pos
	{
		get;
	}

	Quaternion quat
	{
		get;
	}

	Transform parent
	{
		get;
	}
}
