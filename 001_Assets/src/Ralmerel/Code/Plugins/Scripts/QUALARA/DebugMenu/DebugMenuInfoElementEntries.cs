/*
 * Wraps an array of info-element entries; OnSave sorts them by display name, breaks ties by id,
 * and ignores a null array.
 */
using System;

[Serializable]
[JsonDataWrapper]
public class DebugMenuInfoElementEntries
{
	public DebugMenuInfoElementEntry[] entries;

	public void OnSave()
	{
		if (this.entries != null)
		{
			Array.Sort<DebugMenuInfoElementEntry>(this.entries, delegate(DebugMenuInfoElementEntry a, DebugMenuInfoElementEntry b)
			{
				int num = string.Compare(a.displayName, b.displayName);
				if (num == 0)
				{
					num = a.id.CompareTo(b.id);
				}
				return num;
			});
		}
	}
}
