/*
 * Data entry for the "QUALARAButtonAdvancedObject" prefab that holds a localized-string reference
 * for the button label. Every spawn and stub overload passes the fixed prefab name to the base
 * class. PopulatePrefab writes the label onto the spawned object's text.
 */
using System;
using UnityEngine;

[Serializable]
public class QUALARAButtonAdvancedObjectEntry : JsonToMonoEntry
{
	public const string prefabName = "QUALARAButtonAdvancedObject";

	public const int GeneratedHashCode = -881549935;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef Text_Button = (ManagedEntryRef)0;

	public override string GetPrefabName()
	{
		return "QUALARAButtonAdvancedObject";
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
		QUALARAButtonAdvancedObject muibuttonAdvancedObject = (QUALARAButtonAdvancedObject)go.GetComponent(typeof(QUALARAButtonAdvancedObject));
		// Unity's object truth test is false when the text is unassigned or destroyed; the object
		// is then left untouched.
		if (muibuttonAdvancedObject.Text_Button)
		{
			// An id of 0 or less means no string, so the label is cleared. The default
			// (ManagedEntryRef)0 therefore gives an empty label, and a positive id sets the
			// localized text.
			if (this.Text_Button.id <= 0)
			{
				muibuttonAdvancedObject.Text_Button.SetUnlocalizedText(string.Empty, false);
			}
			else
			{
				muibuttonAdvancedObject.Text_Button.SetText((ManagedEntryRefStruct)this.Text_Button.id);
			}
		}
	}
}
