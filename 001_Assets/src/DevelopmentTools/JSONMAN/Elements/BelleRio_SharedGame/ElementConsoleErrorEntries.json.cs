/*
 * Keeps console error entries sorted before saving: by displayName, then by id when names tie; a
 * null array is left alone.
 */
using UnityEngine;
using System;


[System.Serializable]
[JsonDataWrapper]
public class ElementConsoleErrorEntries
{
	public ElementConsoleErrorEntry[] entries;


	// ======================================================================
	public void OnSave()
	{
		if(entries != null)
		{
			Array.Sort(entries, delegate(ElementConsoleErrorEntry a, ElementConsoleErrorEntry b)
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
