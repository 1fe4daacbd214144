/*
 * Holds store spacer entries, sorted on save by displayName and then id; nothing happens when the
 * array is null.
 */
using System;
using co.uk.MonkeyUIToolkit.JsonToMonoSubRoutines;

[Serializable]
[JsonDataWrapper]
public class ElementStoreSpacersEntries
{
	public ElementStoreSpacersEntry[] entries;
	public void OnSave()
	{
		if(entries != null)
		{
			Array.Sort<ElementStoreSpacersEntry>(entries, (a,b) => { 
 				int cmp = String.Compare(a.displayName,b.displayName); return (cmp == 0) ? a.id.CompareTo(b.id) : cmp; 
			});
		}
	}
}
