/*
 * Holds the serialized list of trick slot entries and, on save, orders them by display name,
 * breaking ties by id.
 */
using System;
using UnityEngine;

[Serializable]
[JsonDataWrapper]
public class ElementTrickSlotEntries
{
	public ElementTrickSlotEntry[] entries;
	
	public void OnSave()
	{
		if (entries != null)
		{
			Array.Sort(entries, (a, b) =>
			{
				int r = String.Compare(a.displayName, b.displayName);
				if (r == 0) r = a.id.CompareTo(b.id);
				return r;
			});
		}
	}
}
