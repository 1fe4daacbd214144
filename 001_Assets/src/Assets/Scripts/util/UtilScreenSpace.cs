using UnityEngine;

// Conversions between screen pixels and the UI's world space, through the UI system's camera.
public partial class Util
{
	public static Vector3 ScreenSpaceToUI(Vector3 screenPos)
	{
		return QUALARASystem.instance.camera.ScreenToWorldPoint(screenPos);
	}

	public static Vector3 UIToScreenSpace(Vector3 uiPos)
	{
		return QUALARASystem.instance.camera.WorldToScreenPoint(uiPos);
	}
}
