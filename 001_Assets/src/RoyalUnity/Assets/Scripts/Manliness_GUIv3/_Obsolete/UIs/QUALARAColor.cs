/*
 * ScriptableObject asset that stores a single serialized Color value and has no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class QUALARAColor : ScriptableObject
{
	public Color color;

	public QUALARAColor()
	{
	}
}
