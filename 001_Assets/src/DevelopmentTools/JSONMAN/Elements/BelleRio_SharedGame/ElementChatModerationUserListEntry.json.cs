/*
 * Serializable entry that spawns the pooled ElementChatModerationUserList prefab and copies its
 * username and selection callback onto it. Every spawn and stub overload routes through the base
 * versions that take the prefab name, and PopulatePrefab is the step that moves the data to the
 * spawned component.
 */
using UnityEngine;


[System.Serializable]
public class ElementChatModerationUserListEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementChatModerationUserList";
	public const int GeneratedHashCode = -881549935;

	public string username;
	public System.Action<string> selectedCallback;


	// ======================================================================
	public override string GetPrefabName()
	{
		return prefabName;
	}

	// ======================================================================
	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), null);
	}

	// ======================================================================
	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	// ======================================================================
	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}

	// ======================================================================
	public override void PopulatePrefab(GameObject go)
	{
		// The object must carry an ElementChatModerationUserList component; the callback is shared
		// by reference, so the spawned element invokes this entry's delegate.
		ElementChatModerationUserList prefab = (ElementChatModerationUserList)go.GetComponent(typeof(ElementChatModerationUserList));

		prefab.username = username;
		
		prefab.selectedCallback = selectedCallback;
	}
}
