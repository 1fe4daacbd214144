/*
 * Serializable JSON wrapper holding the list initializer's reference data.
 */
using UnityEngine;


[System.Serializable]
public class JsonListInitializerDataWrapper : JsonWrapper
{
	public JsonListInitializerData data;
}
