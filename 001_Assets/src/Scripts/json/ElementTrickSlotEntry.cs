/*
 * Describes one trick slot as data (a trick number and a reference to localized text) and copies
 * it onto the ElementTrickSlot component of a spawned prefab. Spawning and stubbing go through the
 * base class using the fixed prefab name.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ElementTrickSlotEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementTrickSlot";
	
	//Script Reference: ElementTrickSlot
	[DefaultNameField]
	public int trickNum;
	
	[RequireType(typeof(LocalizedStringEntry))]
	[DefaultNameField]
	public ManagedEntryRef trickText = (ManagedEntryRef)0;
	
	public const int GeneratedHashCode = -881549935;
	
	public override string GetPrefabName() { return prefabName; }
	
	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), null);
	}
	
	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation=new Quaternion(), Transform parent=null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}
	
	public override PoolRef StubPrefab() { return StubPrefab(GetPrefabName()); }
	
	public override void PopulatePrefab(GameObject go)
	{
		var script = (ElementTrickSlot)go.GetComponent(typeof(ElementTrickSlot));
		// Prefabs without a text component skip the text step but still get the trick number.
		if (script.trickText != null)
		{
			// An id of zero or less means no text is referenced, so the label is blanked instead
			// of looked up.
			if (trickText.id > 0)
			{
				script.trickText.SetText((ManagedEntryRefStruct)trickText.id);
			}
			else
			{
				script.trickText.SetUnlocalizedText(String.Empty);
			}
		}
		script.trickNum = trickNum;
	}
}
