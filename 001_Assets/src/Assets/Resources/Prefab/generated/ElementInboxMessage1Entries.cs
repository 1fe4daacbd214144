/*
 * Wraps an array of inbox message entries; OnSave sorts it by displayName, breaking ties by id,
 * and skips a null array.
 */
using System;
using co.uk.MonkeyUIToolkit.JsonToMonoSubRoutines;

[Serializable]
[JsonDataWrapper]
public class ElementInboxMessage1Entries
{
	public ElementInboxMessage1Entry[] entries;
	public void OnSave()
	{
		if(entries != null)
		{
			Array.Sort<ElementInboxMessage1Entry>(entries, (a,b) => { 
 				int cmp = String.Compare(a.displayName,b.displayName); return (cmp == 0) ? a.id.CompareTo(b.id) : cmp; 
			});
		}
	}
}
