/*
 * Data entry for one help question and answer that spawns the pooled ElementHelp prefab and writes
 * both texts from localized string references. The wrapper keeps the saved entries ordered.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementHelpEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementHelp";
	public const int GeneratedHashCode = -881549935;

	[RequireType(typeof(LocalizedStringEntry))] 
	public ManagedEntryRef question = 0;
	[RequireType(typeof(LocalizedStringEntry))] 
	public ManagedEntryRef answer = 0;
	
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
		ElementHelp component = (ElementHelp)go.GetComponent(typeof(ElementHelp));

		// Question and answer are handled independently: either one can be missing on the prefab
		// or left at id 0, and the other is still set.
		if(component.question != null)
		{
			if(question.id<=0)
				component.question.SetUnlocalizedText(string.Empty);
			else
				component.question.SetText(question.id);
		}
		if(component.answer != null)
		{
			if(answer.id<=0)
				component.answer.SetUnlocalizedText(string.Empty);
			else
				component.answer.SetText(answer.id);
		}
	}
}

[Serializable]
[JsonDataWrapper]
public class ElementHelpEntries
{
	public ElementHelpEntry[] entries;

	public void OnSave()
	{
		if (entries!=null) { 
			// The sort key is displayName, then id, so with equal names, ids 7 and 2 end up as 2
			// then 7.
			Array.Sort<ElementHelpEntry>(entries, delegate(ElementHelpEntry a, ElementHelpEntry b) { 
				int compare = String.Compare(a.displayName, b.displayName);
				if(compare==0)
					compare=a.id.CompareTo(b.id);
				return compare;
			});
		}
	}
}
