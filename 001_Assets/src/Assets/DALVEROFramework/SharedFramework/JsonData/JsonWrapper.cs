/*
 * Serializable ScriptableObject whose path keys its data in JsonManager.
 */
using System;
using UnityEngine;

[Serializable]
public class JsonWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
}
