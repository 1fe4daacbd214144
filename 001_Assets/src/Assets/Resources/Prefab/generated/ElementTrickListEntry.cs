/*
 * Describes one trick list row: score, animation clip name, input and a localized name;
 * PopulatePrefab writes the name as text and copies the other three values onto the
 * ElementTrickList component.
 */
using System;
using UnityEngine;
using co.uk.MonkeyUIToolkit.JsonToMono;

[Serializable]
public class ElementTrickListEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementTrickList";
	
	public const Int32 GeneratedHashCode = -881549935;
	
	public Int32 trickScore;
	public String animClipName;
	public TrickInput input;
	[DefaultNameField]
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef trickName = (ManagedEntryRef)0;
	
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
	{var editor = go.GetComponent(typeof(ElementTrickList)) as ElementTrickList;
// Runs only when the component has a trickName element; an id of 0 or below writes empty
// unlocalized text, and an id of 7 would call SetText with 7.
if (editor.trickName != null) {if (trickName.id <= 0) {editor.trickName.SetUnlocalizedText(string.Empty, false);} else {editor.trickName.SetText((ManagedEntryRefStruct)trickName.id);}}
editor.trickScore = trickScore;
editor.animClipName = animClipName;
editor.input = input;

	}
}
