/*
 * Serializable JSON wrapper around the console error entries collection.
 */
using UnityEngine;


[System.Serializable]
public class ElementConsoleErrorEntriesWrapper : JsonWrapper
{
	public ElementConsoleErrorEntries data;
}
