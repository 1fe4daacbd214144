/*
 * ScriptableObject with one double field and a static instance slot.
 */
using UnityEngine;
using System;

public class RemoteSyncVersion : ScriptableObject
{
	public static RemoteSyncVersion instance = null;

	public Double oaDate;
}
