/*
 * Sorts challenge entries in place by display name when saved, breaking ties by id; a null array
 * is skipped.
 */
using System;
using JsonFx.Json;

[Serializable]
[JsonDataWrapper]
public class ChallengeEntries
{
	public ChallengeEntry[] entries;

	public void OnSave()
	{
		if (entries != null)
		{
			Array.Sort(
				entries, 
				delegate(ChallengeEntry a, ChallengeEntry b)
				{
					int compare = string.Compare(a.displayName, b.displayName);
					if (compare == 0)
					{
						compare = a.id.CompareTo(b.id);
					}
					return compare;
				});
		}
	}
}
