using UnityEngine;

// Keeps its object at a point of the screen edge (anchor) in front of the UI camera; screens parent elements to it.
[AddComponentMenu("")]
public class QUALARAScreenAnchor : MonoBehaviour
{
	public TextAnchor anchor = TextAnchor.LowerCenter;

	protected void LateUpdate()
	{
		float x = 0.5f, y = 0.5f;
		if (anchor == TextAnchor.UpperLeft || anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.LowerLeft) x = 0.0f;
		if (anchor == TextAnchor.UpperRight || anchor == TextAnchor.MiddleRight || anchor == TextAnchor.LowerRight) x = 1.0f;
		if (anchor == TextAnchor.LowerLeft || anchor == TextAnchor.LowerCenter || anchor == TextAnchor.LowerRight) y = 0.0f;
		if (anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight) y = 1.0f;

		Vector3 p = QUALARASystem.instance.camera.ViewportToWorldPoint(new Vector3(x, y, 0.0f));
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}
}
