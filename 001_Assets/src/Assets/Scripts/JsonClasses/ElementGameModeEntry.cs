/*
 * Data entry that spawns the pooled ElementGameMode prefab and passes it one GameModeEntry, plus a
 * wrapper that sorts a saved array of these entries.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementGameModeEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementGameMode";
	public const int GeneratedHashCode = -881549935;

	public GameModeEntry gameModeEntry;
	
	public override string GetPrefabName()
	{
		return prefabName;
	}
	
	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, Quaternion.identity, null);
	}
	
	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation=new Quaternion(), Transform parent=null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}
	
	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}
	
	/// <summary>
	/// Assumes go has an ElementGameMode component, because the result of GetComponent is used
	/// without a check.
	/// </summary>
	public override void PopulatePrefab(GameObject go)
	{
		ElementGameMode component = (ElementGameMode)go.GetComponent(typeof(ElementGameMode));

		component.gameModeEntry = gameModeEntry;
	}
}

[Serializable]
[JsonDataWrapper]
public class ElementGameModeEntries
{
	public ElementGameModeEntry[] entries;

	public void OnSave()
	{
		// A null array is left alone; otherwise the entries are sorted in place by displayName,
		// with id breaking ties.
		if (entries!=null) { 
			Array.Sort<ElementGameModeEntry>(entries, delegate(ElementGameModeEntry a, ElementGameModeEntry b) { 
				int compare = String.Compare(a.displayName, b.displayName);
				if(compare==0)
					compare=a.id.CompareTo(b.id);
				return compare;
			});
		}
	}
}
