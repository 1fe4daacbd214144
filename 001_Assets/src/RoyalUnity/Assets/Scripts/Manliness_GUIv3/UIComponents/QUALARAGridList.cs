/*
 * Grid-layout list that lays its items out through a QUALARAGridMultiBounds on a generated
 * "ListParent" child. PrepareListClean ignores its arguments and only refreshes those bounds.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
[RequireComponent(typeof(QUALARADepthSpacer))]
[RequireComponent(typeof(BoxCollider))]
public class QUALARAGridList : QUALARAList
{
	public QUALARAGridMultiBounds gridBoundsObject;

	public QUALARAGridList()
	{
	}

	public override void CreateListParent()
	{
		// The guard on _boundsObject stops repeat calls from creating a second parent.
		// ResetListParent must run after the parent is assigned, because it sets local values.
		if (this._boundsObject == null)
		{
			this.listParent = new GameObject();
			this.listParent.transform.parent = base.transform;
			this.listParent.name = "ListParent";
			this.ResetListParent();
			this.gridBoundsObject = (QUALARAGridMultiBounds)this.listParent.AddComponent(typeof(QUALARAGridMultiBounds));
			this._boundsObject = this.gridBoundsObject;
			// Marking ListParent with QUALARADepthCustom keeps it and its items out of
			// QUALARADepth's depth moves and scale collapsing.
			QUALARADepthCustom qualaRaDepthCustom = (QUALARADepthCustom)this.listParent.AddComponent(typeof(QUALARADepthCustom));
			qualaRaDepthCustom.depthReference = base.transform;
		}
	}

	public override void PrepareListClean(PoolRef selectedListElement, bool disregardBounds = false)
	{
		this.boundsObject.Update();
	}

	public override void ResetListParent()
	{
		this.listParent.transform.localScale = Vector3.one;
		this.listParent.transform.localPosition = new Vector3(0f, base.collider.bounds.extents.y, 0f);
		// The local position is set first, then world z is overridden to one element depth behind
		// this transform, and initialListPosition records the final result.
		this.listParent.transform.position = new Vector3(this.listParent.transform.position.x, this.listParent.transform.position.y, base.transform.position.z + 0.0050000004f);
		this.listParent.transform.localRotation = Quaternion.identity;
		this.initialListPosition = this.listParent.transform.position;
	}
}
