/*
 * Holds challenge notification entries; saving sorts them by displayName and then id, so entries
 * sharing a name still get a fixed order.
 */
using System;
using co.uk.MonkeyUIToolkit.JsonToMonoSubRoutines;

[Serializable]
[JsonDataWrapper]
public class ElementNotificationChallengeEntries
{
	public ElementNotificationChallengeEntry[] entries;
	public void OnSave()
	{
		if(entries != null)
		{
			Array.Sort<ElementNotificationChallengeEntry>(entries, (a,b) => { 
 				int cmp = String.Compare(a.displayName,b.displayName); return (cmp == 0) ? a.id.CompareTo(b.id) : cmp; 
			});
		}
	}
}
