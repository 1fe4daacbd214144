/*
 * Serializable list of references, each constrained to a JsonToMonoEntry type.
 */
using UnityEngine;


[System.Serializable]
[JsonDataWrapper]
public class JsonListInitializerData
{
	[RequireType(typeof(JsonToMonoEntry))]
	public ManagedEntryRef[] entries;
}
