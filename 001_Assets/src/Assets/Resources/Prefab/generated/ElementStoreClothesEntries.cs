/*
 * Wraps the store clothing entries; OnSave sorts a non-null array by displayName, using id to
 * order entries whose names match.
 */
using System;
using co.uk.MonkeyUIToolkit.JsonToMonoSubRoutines;

[Serializable]
[JsonDataWrapper]
public class ElementStoreClothesEntries
{
	public ElementStoreClothesEntry[] entries;
	public void OnSave()
	{
		if(entries != null)
		{
			Array.Sort<ElementStoreClothesEntry>(entries, (a,b) => { 
 				int cmp = String.Compare(a.displayName,b.displayName); return (cmp == 0) ? a.id.CompareTo(b.id) : cmp; 
			});
		}
	}
}
