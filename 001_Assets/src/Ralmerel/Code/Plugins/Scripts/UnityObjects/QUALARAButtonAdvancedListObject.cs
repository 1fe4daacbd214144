/*
 * Describes one pooled QUALARAButtonAdvancedListObject prefab as serializable data. Each spawn and
 * stub override passes the fixed prefab name to the base class, and PopulatePrefab copies
 * elementEntry onto the spawned object's component.
 */
using System;
using UnityEngine;

[Serializable]
public class QUALARAButtonAdvancedListObjectEntry : JsonToMonoEntry
{
	public const string prefabName = "QUALARAButtonAdvancedListObject";

	public const int GeneratedHashCode = -881549935;

	public ManagedEntryRef elementEntry = (ManagedEntryRef)0;

	public override string GetPrefabName()
	{
		return "QUALARAButtonAdvancedListObject";
	}

	public override PoolRef SpawnPrefab()
	{
		return base.SpawnPrefab(this.GetPrefabName(), Vector3.zero, default(Quaternion), null);
	}

	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return base.SpawnPrefab(this.GetPrefabName(), position, rotation, parent);
	}

	public override PoolRef StubPrefab()
	{
		return base.StubPrefab(this.GetPrefabName());
	}

	public override void PopulatePrefab(GameObject go)
	{
		// Only the elementEntry reference is copied, and the component must already be on the
		// spawned GameObject.
		QUALARAButtonAdvancedListObject muibuttonAdvancedListObject = (QUALARAButtonAdvancedListObject)go.GetComponent(typeof(QUALARAButtonAdvancedListObject));
		muibuttonAdvancedListObject.elementEntry = this.elementEntry;
	}
}
