/*
 * Holds an integer id that refers to a ManagedEntry, both as a struct and as a serializable class,
 * with implicit conversions to and from int. Get<T> looks the id up in
 * JsonManager.ManagedEntriesDictionary under typeof(T) and casts the result, logging rather than
 * throwing when the lookup fails. The class compares by id and hands its lookup to the struct.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * ManagedEntryRefStruct is the underlying type of ManagedEntryRef
 * for treatment as a struct instead of a class (the default for serialized classes)
 * allows using it without serializing it per instance across the whole class asset
 */
public struct ManagedEntryRefStruct
{
	public int id;

	public ManagedEntryRefStruct(int idIn)
	{
		id = idIn;
	}

	public T Get<T> () where T : ManagedEntry
	{
		// Id 0 means no reference, so it returns null without a lookup or a log.
		if (id == 0)
		{
			return null;
		}

		ManagedEntry entry = null;
		Dictionary<int, ManagedEntry> entryDictionary = null;
		// The outer dictionary is keyed by the requested type, so an entry is found only if it is
		// stored under typeof(T) itself.
		if (JsonManager.ManagedEntriesDictionary.TryGetValue(typeof(T), out entryDictionary) && entryDictionary.TryGetValue(id, out entry))
		{
			var retVal = entry as T;
			// A found entry that is null or of an incompatible type is logged as an error, and
			// null is returned.
			if (retVal == null) {
				if (entry == null) {
					GeneratedPlugin.DebugLogError ("null entry at id " + id);
				} else {
					GeneratedPlugin.DebugLogError ("failing to get type " + typeof(T).ToString () + " from type " + entry.GetType ().ToString ());
				}
			}
			return retVal;
		}

		GeneratedPlugin.DebugLogWarning("failed to get ref with id " + id);
		return null;
	}

	public static implicit operator int(ManagedEntryRefStruct mers)
	{
		return mers.id;
	}

	public static implicit operator ManagedEntryRefStruct(int i)
	{
		return new ManagedEntryRefStruct(i);
	}

	public static implicit operator ManagedEntryRefStruct(ManagedEntryRef mer)
	{
		return new ManagedEntryRefStruct((int)mer);
	}

}

[Serializable]
[UseDALVEROPropertyDrawer ("ManagedEntryRefDrawer")]
public class ManagedEntryRef
{
	[LockedInEditor]
	public static readonly ManagedEntryRef none = new ManagedEntryRef(0);
	public int id; // will set to 0 if null.  Id 0 should never be in use, and valid ids are greater than 0

	public ManagedEntryRef()
	{
	}

	public ManagedEntryRef(int idIn)
	{
		id = idIn;
	}

	public T Get<T> () where T : ManagedEntry
	{
		return new ManagedEntryRefStruct(id).Get<T>();
	}
	
	public override bool Equals(System.Object obj)
	{
		if (!(obj is ManagedEntryRef))
		{
			return false;
		}

		ManagedEntryRef managedEntryRefObj = (ManagedEntryRef) obj;

		// Uses the overloaded == below, so two refs are equal when their ids match.
		return this == managedEntryRefObj;
	}
	
	public override int GetHashCode()
	{
		return id.GetHashCode ();
	}

	public override string ToString()
	{
		if (JsonManager.ManagedEntriesDictionary != null) {
			Dictionary<int, ManagedEntry> entryDictionary = null;
			// Searches only the dictionary stored under ManagedEntry itself, and returns an empty
			// string when no key matches.
			if (JsonManager.ManagedEntriesDictionary.TryGetValue(typeof(ManagedEntry), out entryDictionary))
			{
				foreach (var kv in entryDictionary)
				{
					if (kv.Key == id)
					{
						return kv.Value.displayName;
					}
				}
			}
		}

		return string.Empty;
	}



	public static implicit operator int(ManagedEntryRef mer)
	{
		return mer.id;
	}
	
	public static implicit operator ManagedEntryRef(int i)
	{
		return new ManagedEntryRef(i);
	}
	
	public static bool operator ==(ManagedEntryRef a, ManagedEntryRef b)
	{
		// Casts to object so these null checks compare references instead of recursing into this
		// operator.
		if (((System.Object)a) == null)
		{
			if ((System.Object)b == null)
			{
				return true; 
			}
			return false;
		}

		if ((System.Object)b == null)
		{
			return false;
		}

		return a.id == b.id; 
	}
	
	public static bool operator !=(ManagedEntryRef a, ManagedEntryRef b)
	{
		return !(a == b);
	}
}
