/*
 * Carries the same data as the base collectible entry: a position, four rotation floats and a
 * group id. It is bound to the CollectibleBlack prefab and component. Its positioned spawn
 * overload and its stub overload also route through GetPrefabName to the base class.
 */
using System;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class CollectibleBlackEntry : JsonToMonoEntry
{
	public const string prefabName = "CollectibleBlack";
	public const int GeneratedHashCode = 1261864761;

	public float posX;

	public float posY;

	public float posZ;

	public float rotationX;

	public float rotationY;

	public float rotationZ;

	public float rotationW;

	public int groupId;

	public override string GetPrefabName()
	{
		return prefabName;
	}

	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, default(Quaternion), null);
	}

	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}

	public override void PopulatePrefab(GameObject go)
	{
		// Needs a CollectibleBlack component on the object; every field is copied by name.
		CollectibleBlack collectibleBlack = (CollectibleBlack)go.GetComponent(typeof(CollectibleBlack));
		collectibleBlack.posX = posX;
		collectibleBlack.posY = posY;
		collectibleBlack.posZ = posZ;
		collectibleBlack.rotationX = rotationX;
		collectibleBlack.rotationY = rotationY;
		collectibleBlack.rotationZ = rotationZ;
		collectibleBlack.rotationW = rotationW;
		collectibleBlack.groupId = groupId;
	}
}
