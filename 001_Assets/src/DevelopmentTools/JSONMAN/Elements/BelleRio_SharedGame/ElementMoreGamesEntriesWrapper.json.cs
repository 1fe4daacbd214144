/*
 * Serializable JSON wrapper around the more-games entries collection.
 */
using UnityEngine;


[System.Serializable]
public class ElementMoreGamesEntriesWrapper : JsonWrapper
{
	public ElementMoreGamesEntries data;
}
