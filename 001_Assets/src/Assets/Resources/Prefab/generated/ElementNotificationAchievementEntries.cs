/*
 * Holds achievement notification entries; OnSave orders them by displayName, then by id for equal
 * names, and leaves a null array untouched.
 */
using System;
using co.uk.MonkeyUIToolkit.JsonToMonoSubRoutines;

[Serializable]
[JsonDataWrapper]
public class ElementNotificationAchievementEntries
{
	public ElementNotificationAchievementEntry[] entries;
	public void OnSave()
	{
		if(entries != null)
		{
			Array.Sort<ElementNotificationAchievementEntry>(entries, (a,b) => { 
 				int cmp = String.Compare(a.displayName,b.displayName); return (cmp == 0) ? a.id.CompareTo(b.id) : cmp; 
			});
		}
	}
}
