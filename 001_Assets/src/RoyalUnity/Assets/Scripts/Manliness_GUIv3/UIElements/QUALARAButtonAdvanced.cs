using UnityEngine;

// A button whose hit box is resized with the layout scale (see QUALARADepth).
[AddComponentMenu("")]
public class QUALARAButtonAdvanced : QUALARAButton
{
	public void ApplyScale(Vector3 scale)
	{
		if (boxCollider == null)
			boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		if (boxCollider != null)
		{
			Vector3 size = boxCollider.size;
			boxCollider.size = new Vector3(size.x * scale.x, size.y * scale.y, size.z);
			AnchorChanged();
		}
	}
}
