/*
 * Sorts the entries array in place by display name alone when saved; a null array is skipped.
 */
using System;
using JsonFx.Json;

[Serializable]
[JsonDataWrapper]
public class CollectibleBaseEntries
{
    public CollectibleBaseEntry[] entries;

    public void OnSave()
	{
		if (entries != null)
		{
			Array.Sort(entries, (CollectibleBaseEntry a, CollectibleBaseEntry b) => { return string.Compare(a.displayName, b.displayName); });
		}
	}
}
