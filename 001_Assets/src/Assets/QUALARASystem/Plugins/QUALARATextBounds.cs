/*
 * Init fills the inherited muielem with this object's QUALARAText when unset, logging an error if
 * none exists; muitext is never assigned here.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(QUALARAText))]
[AddComponentMenu("")]
public class QUALARATextBounds : QUALARABoundsBase
{
	[HideInInspector]
	public QUALARAText muitext;
	
	public override void Init()
	{
		// Repeated Init calls keep an existing reference instead of querying again.
		if (muielem == null)
		{
			muielem = (QUALARAText)GetComponent(typeof(QUALARAText));
			if (muielem == null) GeneratedPlugin.DebugLogError("There should be a QUALARAText.");
		}
	}	
}
