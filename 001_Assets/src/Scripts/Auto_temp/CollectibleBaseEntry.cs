/*
 * Stores a collectible's position, four rotation floats and a group id as plain fields.
 * PopulatePrefab copies them onto a CollectibleBase component. SpawnPrefab spawns the named prefab
 * at the origin with no parent.
 */
using System;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class CollectibleBaseEntry : JsonToMonoEntry
{
	public const string prefabName = "CollectibleBase";

	public float posX;

	public float posY;

	public float posZ;

	/// <summary>
	/// The rotation is kept as four separate floats and copied one to one onto the component;
	/// nothing here turns them into a Quaternion.
	/// </summary>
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
		return SpawnPrefab(GetPrefabName(), new Vector3(), default(Quaternion), null);
	}

	public override void PopulatePrefab(GameObject go)
	{
		// The object must have a CollectibleBase component, or the cast gives null and the next
		// assignment throws.
		CollectibleBase collectibleBase = (CollectibleBase)go.GetComponent(typeof(CollectibleBase));
		collectibleBase.posX = posX;
		collectibleBase.posY = posY;
		collectibleBase.posZ = posZ;
		collectibleBase.rotationX = rotationX;
		collectibleBase.rotationY = rotationY;
		collectibleBase.rotationZ = rotationZ;
		collectibleBase.rotationW = rotationW;
		collectibleBase.groupId = groupId;
	}
}
