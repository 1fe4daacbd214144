/*
 * Button with no visuals whose box collider is sized from width and height.
 */
using UnityEngine;

[RequireComponent(typeof (QUALARAElementBounds))]
[RequireComponent(typeof (BoxCollider))]
[ExecuteInEditMode]
[AddComponentMenu("")]
public class QUALARAButtonInvisible : QUALARAButtonBase
{
	public float width = 0.64f;
	public float height = 0.64f;

	public QUALARAButtonInvisible()
	{
	}

	public override void Start()
	{
		base.Start();
		this.boxCollider.hideFlags = HideFlags.HideInInspector;
		this.UpdateScale();
	}

	/// <summary>
	/// Called while scale is collapsed: it folds the parent's old scale into width and height, so
	/// the hit area keeps its size.
	/// </summary>
	public void ApplyScale(Vector3 scale)
	{
		this.width *= scale.x;
		this.height *= scale.y;
		this.UpdateScale();
	}

	public void UpdateScale()
	{
		// The collider has zero depth, and anchors are refreshed after each resize.
		this.boxCollider.size = new Vector3(this.width, this.height, (float)0);
		base.AnchorChanged();
	}

	public override float GetColliderWidth()
	{
		return this.width;
	}

	public override float GetColliderHeight()
	{
		return this.height;
	}
}
