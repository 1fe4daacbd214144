/*
 * Describes one inbox message prefab: the spawn and stub overloads all pass prefabName to the base
 * class, and PopulatePrefab copies the competition message onto the spawned object.
 */
using System;
using UnityEngine;
using co.uk.MonkeyUIToolkit.JsonToMono;

[Serializable]
public class ElementInboxMessage1Entry : JsonToMonoEntry
{
	public const string prefabName = "ElementInboxMessage1";
	
	public const Int32 GeneratedHashCode = -881549935;
	
	public CompetitionInboxMessage competitionMessage;
	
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
	
	public override void PopulatePrefab(GameObject go)
	{var editor = go.GetComponent(typeof(ElementInboxMessage1)) as ElementInboxMessage1;
editor.competitionMessage = competitionMessage;

	}
}
