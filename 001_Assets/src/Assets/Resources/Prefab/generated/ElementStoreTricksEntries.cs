/*
 * Wraps the store trick entries; OnSave sorts them by displayName with id as tie-breaker, skipping
 * the sort for a null array.
 */
using System;
using co.uk.MonkeyUIToolkit.JsonToMonoSubRoutines;

[Serializable]
[JsonDataWrapper]
public class ElementStoreTricksEntries
{
	public ElementStoreTricksEntry[] entries;
	public void OnSave()
	{
		if(entries != null)
		{
			Array.Sort<ElementStoreTricksEntry>(entries, (a,b) => { 
 				int cmp = String.Compare(a.displayName,b.displayName); return (cmp == 0) ? a.id.CompareTo(b.id) : cmp; 
			});
		}
	}
}
