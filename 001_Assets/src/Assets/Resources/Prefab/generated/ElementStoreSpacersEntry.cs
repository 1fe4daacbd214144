/*
 * Describes the store spacer prefab, which has no data fields: spawning and stubbing just pass
 * prefabName to the base class.
 */
using System;
using UnityEngine;
using co.uk.MonkeyUIToolkit.JsonToMono;

[Serializable]
public class ElementStoreSpacersEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementStoreSpacers";
	
	public const Int32 GeneratedHashCode = -881549935;
	
	
	public override String GetPrefabName()
	{
		return prefabName;
	}

	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), null);
	}

	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}
	
	/// <summary>
	/// There is nothing to copy, so a spawned spacer keeps the values its prefab was built with.
	/// </summary>
	public override void PopulatePrefab(GameObject go)
	{
	}
}
