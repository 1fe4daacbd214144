using UnityEngine;

/*
 * The measured extent of a UI element (muielem), used by lists to stack their entries; Update fits the
 * object's BoxCollider to the element.
 */
[AddComponentMenu("")]
public class QUALARABoundsBase : MonoBehaviour
{
	public QUALARABase muielem;

	public virtual void Init()
	{
	}

	public Bounds GetBounds()
	{
		Init();
		if (muielem == null)
			return new Bounds(transform.position, Vector3.zero);

		Vector3 s = transform.lossyScale;
		Vector2 offset = muielem.GetAnchorFromOffset();
		Vector3 center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0.0f);
		return new Bounds(center, new Vector3(muielem.GetColliderWidth() * s.x, muielem.GetColliderHeight() * s.y, 0.0f));
	}

	public void Update()
	{
		Init();
		BoxCollider bc = (BoxCollider)GetComponent(typeof(BoxCollider));
		if (bc != null && muielem != null)
		{
			Vector2 offset = muielem.GetAnchorFromOffset();
			bc.size = new Vector3(muielem.GetColliderWidth(), muielem.GetColliderHeight(), bc.size.z);
			bc.center = new Vector3(offset.x, offset.y, bc.center.z);
		}
	}
}
