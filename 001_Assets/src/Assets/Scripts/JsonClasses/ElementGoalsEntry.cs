/*
 * Data entry for one goal that spawns the pooled ElementGoals prefab, fills its title and
 * description from localized strings and gives it the reward and target arrays. The wrapper sorts
 * the entries by name and id on save.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementGoalsEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementGoals";
	public const int GeneratedHashCode = -881549935;

	[DefaultNameField][RequireType(typeof(LocalizedStringEntry))] public ManagedEntryRef textGoalTitle = 0;
	[RequireType(typeof(LocalizedStringEntry))] 
	public ManagedEntryRef textGoalDescription = 0;
	/// <summary>
	/// Each of these arrays defaults to three zeros; nothing here checks that the three arrays keep
	/// equal lengths.
	/// </summary>
	public int[] diamondReward = new int[3];
	public int[] ExpReward = new int[3];
	public int[] goalAmount = new int[3];
	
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
		ElementGoals component = (ElementGoals)go.GetComponent(typeof(ElementGoals));

		// Each localized field is set only if the prefab has it; an id of 0 or less shows empty
		// text rather than doing a lookup.
		if(component.textGoalTitle != null)
		{
			if(textGoalTitle.id<=0)
				component.textGoalTitle.SetUnlocalizedText(string.Empty);
			else
				component.textGoalTitle.SetText(textGoalTitle.id);
		}
		if(component.textGoalDescription != null)
		{
			if(textGoalDescription.id<=0)
				component.textGoalDescription.SetUnlocalizedText(string.Empty);
			else
				component.textGoalDescription.SetText(textGoalDescription.id);
		}
		// Arrays are assigned by reference, so the component and this entry share the same arrays,
		// and an edit through one shows in the other.
		component.diamondReward = diamondReward;
		component.ExpReward = ExpReward;
		component.goalAmount = goalAmount;
	}
}

[Serializable]
[JsonDataWrapper]
public class ElementGoalsEntries
{
	public ElementGoalsEntry[] entries;

	public void OnSave()
	{
		if (entries!=null) { 
			Array.Sort<ElementGoalsEntry>(entries, delegate(ElementGoalsEntry a, ElementGoalsEntry b) { 
				int compare = String.Compare(a.displayName, b.displayName);
				if(compare==0)
					compare=a.id.CompareTo(b.id);
				return compare;
			});
		}
	}
}
