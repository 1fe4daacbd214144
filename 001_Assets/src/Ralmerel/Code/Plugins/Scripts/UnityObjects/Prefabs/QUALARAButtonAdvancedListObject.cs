using UnityEngine;

// Prefab side of QUALARAButtonAdvancedListObjectEntry: a list row that refers to the entry it shows.
[AddComponentMenu("")]
public class QUALARAButtonAdvancedListObject : PoolJson
{
	public ManagedEntryRef elementEntry;
}
