/*
 * Element bounds that, on Init, look up the QUALARABase on the same GameObject and log an error if
 * there is none.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
[RequireComponent(typeof(BoxCollider))]
public class QUALARAElementBounds : QUALARABoundsBase
{
	public QUALARAElementBounds()
	{
	}

	public override void Init()
	{
		// The lookup runs only when muielem is unset, so repeated Init calls keep an earlier
		// reference.
		if (this.muielem == null)
		{
			this.muielem = (QUALARABase)base.GetComponent(typeof(QUALARABase));
			if (this.muielem == null)
			{
				GeneratedPlugin.DebugLogError("There should be a QUALARABase.");
			}
		}
	}
}
