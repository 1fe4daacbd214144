/*
 * Wraps an array of advanced-button entries; OnSave sorts them by display name, breaks ties by id,
 * and ignores a null array.
 */
using System;

[Serializable]
[JsonDataWrapper]
public class QUALARAButtonAdvancedListObjectEntries
{
	public QUALARAButtonAdvancedListObjectEntry[] entries;

	public void OnSave()
	{
		if (this.entries != null)
		{
			Array.Sort<QUALARAButtonAdvancedListObjectEntry>(this.entries, delegate(QUALARAButtonAdvancedListObjectEntry a, QUALARAButtonAdvancedListObjectEntry b)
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
