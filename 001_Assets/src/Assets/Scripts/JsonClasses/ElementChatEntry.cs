/*
 * Data entry for one chat line that spawns the pooled ElementChat prefab and copies its sender,
 * message and localized text onto it, while the Entries wrapper keeps a saved list ordered.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementChatEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementChat";
	public const int GeneratedHashCode = -881549935;

	public string sender;
	public string message;
	[RequireType(typeof(LocalizedStringEntry))] 
	public ManagedEntryRef text = 0;
	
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
		ElementChat component = (ElementChat)go.GetComponent(typeof(ElementChat));

		component.sender = sender;
		component.message = message;
		// Skipped when the prefab has no text field; an id of 0 or below, which is the default,
		// clears the text instead of looking up a string.
		if(component.text != null)
		{
			if(text.id<=0)
				component.text.SetUnlocalizedText(string.Empty);
			else
				component.text.SetText(text.id);
		}
	}
}

[Serializable]
[JsonDataWrapper]
public class ElementChatEntries
{
	public ElementChatEntry[] entries;

	public void OnSave()
	{
		if (entries!=null) { 
			// Orders by displayName, then by id for equal names, so (B,5),(A,3),(A,1) is saved as
			// (A,1),(A,3),(B,5).
			Array.Sort<ElementChatEntry>(entries, delegate(ElementChatEntry a, ElementChatEntry b) { 
				int compare = String.Compare(a.displayName, b.displayName);
				if(compare==0)
					compare=a.id.CompareTo(b.id);
				return compare;
			});
		}
	}
}
