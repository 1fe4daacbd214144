/*
 * Data entry for the "DebugMenuInfoElement" prefab. Every spawn and stub overload passes that
 * fixed name to the base class. PopulatePrefab copies textString into the component field that
 * OnJsonSpawn displays.
 */
using System;
using UnityEngine;

[Serializable]
public class DebugMenuInfoElementEntry : JsonToMonoEntry
{
	public const string prefabName = "DebugMenuInfoElement";

	public const int GeneratedHashCode = -881549935;

	public string textString;

	public override string GetPrefabName()
	{
		return "DebugMenuInfoElement";
	}

	public override PoolRef SpawnPrefab()
	{
		return base.SpawnPrefab(this.GetPrefabName(), Vector3.zero, default(Quaternion), null);
	}

	/// <summary>
	/// The parameterless overload uses the origin, the default quaternion and no parent.
	/// </summary>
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
		// Looks up the component by type; PopulatePrefab assumes the prefab carries it.
		DebugMenuInfoElement debugMenuInfoElement = (DebugMenuInfoElement)go.GetComponent(typeof(DebugMenuInfoElement));
		debugMenuInfoElement.textString = this.textString;
	}
}
