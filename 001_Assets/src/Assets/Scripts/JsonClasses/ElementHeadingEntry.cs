/*
 * Data entry that spawns the pooled ElementHeading prefab and sets its single title text from a
 * localized string reference; the wrapper orders saved entries by displayName and then id.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementHeadingEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementHeading";
	public const int GeneratedHashCode = -881549935;

	[DefaultNameField][RequireType(typeof(LocalizedStringEntry))] public ManagedEntryRef title = 0;
	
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
		ElementHeading component = (ElementHeading)go.GetComponent(typeof(ElementHeading));

		// No text is touched if the prefab lacks a title; a title id of 0 (the default) or below
		// writes empty unlocalized text, while an id such as 12 is looked up through SetText.
		if(component.title != null)
		{
			if(title.id<=0)
				component.title.SetUnlocalizedText(string.Empty);
			else
				component.title.SetText(title.id);
		}
	}
}

[Serializable]
[JsonDataWrapper]
public class ElementHeadingEntries
{
	public ElementHeadingEntry[] entries;

	public void OnSave()
	{
		if (entries!=null) { 
			// Sorts in place, and a null array is skipped.
			Array.Sort<ElementHeadingEntry>(entries, delegate(ElementHeadingEntry a, ElementHeadingEntry b) { 
				int compare = String.Compare(a.displayName, b.displayName);
				if(compare==0)
					compare=a.id.CompareTo(b.id);
				return compare;
			});
		}
	}
}
