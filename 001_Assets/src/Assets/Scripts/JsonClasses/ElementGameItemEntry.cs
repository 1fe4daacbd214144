/*
 * Data entry for one game row that spawns the pooled ElementGameItem prefab and hands it the
 * tournament status, bracket, game instance and gameplay screen, copying each field as is. The
 * wrapper's OnSave sorts the entries before saving.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementGameItemEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementGameItem";
	public const int GeneratedHashCode = -881549935;

	public SharedGameData.TournamentStatusData tournamentStatusData;
	public SharedGameData.TournamentBracket bracket;
	public GameInstance gameInstance;
	public ScreenGameplay screenGameplay;
	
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
	
	public override void PopulatePrefab(GameObject go)
	{
		ElementGameItem component = (ElementGameItem)go.GetComponent(typeof(ElementGameItem));

		// There are no null checks: fields are assigned as given, so a null value in the entry
		// leaves the component's field null too.
		component.tournamentStatusData = tournamentStatusData;
		component.bracket = bracket;
		component.gameInstance = gameInstance;
		component.screenGameplay = screenGameplay;
	}
}

[Serializable]
[JsonDataWrapper]
public class ElementGameItemEntries
{
	public ElementGameItemEntry[] entries;

	public void OnSave()
	{
		if (entries!=null) { 
			// String.Compare uses the current culture and places a null displayName before any
			// non-null one; equal names fall back to ascending id.
			Array.Sort<ElementGameItemEntry>(entries, delegate(ElementGameItemEntry a, ElementGameItemEntry b) { 
				int compare = String.Compare(a.displayName, b.displayName);
				if(compare==0)
					compare=a.id.CompareTo(b.id);
				return compare;
			});
		}
	}
}
