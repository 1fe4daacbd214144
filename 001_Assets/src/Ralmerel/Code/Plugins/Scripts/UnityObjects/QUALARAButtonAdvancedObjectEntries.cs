/*
 * Holds a serializable array of entries and sorts them in place on save, leaving a null array
 * untouched.
 */
using System;

[Serializable]
[JsonDataWrapper]
public class QUALARAButtonAdvancedObjectEntries
{
	public QUALARAButtonAdvancedObjectEntry[] entries;

	public void OnSave()
	{
		if (this.entries != null)
		{
			// Sorts by displayName, then by id where names are equal.
			Array.Sort<QUALARAButtonAdvancedObjectEntry>(this.entries, delegate(QUALARAButtonAdvancedObjectEntry a, QUALARAButtonAdvancedObjectEntry b)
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
