/*
 * Serializable entry for a console error that spawns the pooled ElementConsoleError prefab and
 * hands it a title and a description. Every spawn and stub overload funnels into the base
 * overloads that take the prefab name, and PopulatePrefab copies both strings onto the spawned
 * component.
 */
using UnityEngine;


[System.Serializable]
public class ElementConsoleErrorEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementConsoleError";
	public const int GeneratedHashCode = -881549935;

	public string title;
	public string description;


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
		// The object must carry an ElementConsoleError component; the copied strings are what its
		// spawn step later splits and displays.
		ElementConsoleError prefab = (ElementConsoleError)go.GetComponent(typeof(ElementConsoleError));

		prefab.title = title;
		prefab.description = description;
	}
}
