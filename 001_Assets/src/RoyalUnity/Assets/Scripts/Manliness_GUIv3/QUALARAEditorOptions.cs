/*
 * ScriptableObject asset type with no fields or behaviour of its own.
 */
using UnityEngine;

public class QUALARAEditorOptions : ScriptableObject
{
	public QUALARAEditorOptions()
	{
	}
}
