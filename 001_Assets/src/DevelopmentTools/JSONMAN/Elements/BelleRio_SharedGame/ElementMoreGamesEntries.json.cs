/*
 * Sorts more-games entries before saving by displayName, falling back to id on ties; for example,
 * A(5), A(3), B becomes A(3), A(5), B.
 */
using UnityEngine;
using System;


[System.Serializable]
[JsonDataWrapper]
public class ElementMoreGamesEntries
{
	public ElementMoreGamesEntry[] entries;


	// ======================================================================
	public void OnSave()
	{
		if(entries != null)
		{
			Array.Sort(entries, delegate(ElementMoreGamesEntry a, ElementMoreGamesEntry b)
			{
				int cmp = string.Compare(a.displayName, b.displayName);
				if(cmp == 0)
				{
					cmp = a.id.CompareTo(b.id);
				}
				return cmp;
			});
		}
	}
}
