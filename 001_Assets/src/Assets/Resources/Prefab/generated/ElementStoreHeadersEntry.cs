/*
 * Describes the store header prefab: the spawn and stub calls pass prefabName to the base class,
 * and PopulatePrefab copies the equipped item state onto the ElementStoreHeaders component.
 */
using System;
using UnityEngine;
using co.uk.MonkeyUIToolkit.JsonToMono;

[Serializable]
public class ElementStoreHeadersEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementStoreHeaders";
	
	public const Int32 GeneratedHashCode = 2130981722;
	
	[JsonDataField(true)]
	public SharedGameData.ItemState equipped_state;
	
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
	/// The state is copied as-is, so the component receives whatever value this entry holds at the
	/// moment of the call.
	/// </summary>
	public override void PopulatePrefab(GameObject go)
	{var editor = go.GetComponent(typeof(ElementStoreHeaders)) as ElementStoreHeaders;
editor.equipped_state = equipped_state;

	}
}
