/*
 * Static helpers that move a UI element in world z relative to the other transforms under its
 * root, and that push scale down into a hierarchy. DepthMethod builds a z-sorted list of the
 * root's transforms and picks a neighbour or an end of that list. It then places the element half
 * an element depth beside that transform, without moving its children. Transforms carrying
 * QUALARADepthCustom, with their subtrees, are skipped by these moves and by scale collapsing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QUALARADepth
{
	private const float singleElementSizeRatio = 0.0005f;

	public const float singleElementDepth = 0.0050000004f;

	private static Comparison<Transform> hc;

	public QUALARADepth()
	{
	}

	private static List<Transform> GetSortedTransformList(Transform t)
	{
		Transform[] componentsInChildren = t.root.GetComponentsInChildren<Transform>(true);
		List<Transform> transforms = new List<Transform>();
		transforms.AddRange(componentsInChildren);
		List<Transform> transforms1 = new List<Transform>();
		foreach (Transform transform in transforms)
		{
			if (transform.GetComponent(typeof(QUALARADepthCustom)))
			{
				// GetComponentsInChildren includes the custom transform itself, so it and its
				// whole subtree, inactive ones too, leave the list.
				transforms1.AddRange(transform.GetComponentsInChildren<Transform>(true));
			}
		}
		foreach (Transform transform1 in transforms1)
		{
			transforms.Remove(transform1);
		}
		transforms.Remove(t);
		// Sorted by world z ascending, then the given transform is put at index 0 whatever its z.
		transforms.Sort((Transform t1, Transform t2) => t1.transform.position.z.CompareTo(t2.transform.position.z));
		transforms.Insert(0, t);
		return transforms;
	}

	public static void SendForward(Transform t)
	{
		QUALARADepth.DepthMethod(QUALARADepth.DepthControlMethod.Forward, t);
	}

	public static void SendBackward(Transform t)
	{
		QUALARADepth.DepthMethod(QUALARADepth.DepthControlMethod.Backward, t);
	}

	public static void MoveToBack(Transform t)
	{
		QUALARADepth.DepthMethod(QUALARADepth.DepthControlMethod.Back, t);
	}

	public static void MoveToFront(Transform t)
	{
		QUALARADepth.DepthMethod(QUALARADepth.DepthControlMethod.Front, t);
	}

	public static void DepthMethod(QUALARADepth.DepthControlMethod method, Transform t)
	{
		QUALARADepth.CollapseDepth(t);
		if (t.GetComponent(typeof(QUALARADepthCustom)))
		{
			GeneratedPlugin.DebugLogWarning("objects with custom scale don't use depth tools");
			return;
		}
		List<Transform> sortedTransformList = QUALARADepth.GetSortedTransformList(t.root);
		if (sortedTransformList.Count > 0)
		{
			float single = t.position.z;
			int num = 0;
			bool flag = true;
			switch (method)
			{
				case QUALARADepth.DepthControlMethod.Forward:
				{
					// With z list [root, a=0.01, t=0.02, b=0.03], Forward picks a and gives 0.01 -
					// 0.0025 = 0.0075, while Backward picks b and gives 0.0325. An IndexOf of -1
					// is clamped to 0 below.
					num = sortedTransformList.IndexOf(t) - 1;
					flag = true;
					break;
				}
				case QUALARADepth.DepthControlMethod.Backward:
				{
					num = sortedTransformList.IndexOf(t) + 1;
					flag = false;
					break;
				}
				case QUALARADepth.DepthControlMethod.Front:
				{
					// Index 0 holds the transform the list was built from, here t.root, so Front
					// is placed against the root's z.
					num = 0;
					flag = true;
					break;
				}
				case QUALARADepth.DepthControlMethod.Back:
				{
					num = sortedTransformList.Count - 1;
					flag = false;
					break;
				}
			}
			// Half of singleElementDepth. It is negated for Forward and Front, which move toward
			// smaller z.
			float single1 = 0.0025000002f;
			if (flag)
			{
				single1 = -single1;
			}
			num = Mathf.Clamp(num, 0, sortedTransformList.Count - 1);
			single = sortedTransformList[num].position.z + single1;
			QUALARADepth.SetTransformPositionWithoutMovingChildren(t, new Vector3(t.position.x, t.position.y, single));
			QUALARADepth.CollapseDepth(t);
		}
	}

	public static void CollapseDepth(Transform transformIn)
	{
	}

	/// <summary>
	/// Children are first shifted by the opposite of t's move, so their world positions stay put
	/// once t moves. For example, moving t from z 0.02 to 0.0075 sends a child at 0.03 to 0.0425,
	/// and the parent move brings it back to 0.03. Direct children with QUALARADepthCustom are not
	/// shifted and travel with t.
	/// </summary>
	public static void SetTransformPositionWithoutMovingChildren(Transform t, Vector3 newPos)
	{
		Vector3 vector3 = t.transform.position - newPos;
		for (int i = 0; i < t.transform.childCount; i++)
		{
			Transform child = t.transform.GetChild(i);
			if (child.GetComponent(typeof(QUALARADepthCustom)) == null)
			{
				child.transform.position += vector3;
			}
		}
		t.position = newPos;
	}

	/// <summary>
	/// Resets the local scale to one and passes the old scale to any of the four sizing components.
	/// It also multiplies the old scale into each child's local scale and position before
	/// recursing, which keeps the visible layout. A QUALARADepthCustom node ends the walk for its
	/// subtree.
	/// </summary>
	public static void CollapseScaleRecursively(Transform t)
	{
		if (t.GetComponent(typeof(QUALARADepthCustom)))
		{
			return;
		}
		Vector3 vector3 = t.localScale;
		t.localScale = Vector3.one;
		QUALARAImage component = t.GetComponent<QUALARAImage>();
		if (component != null)
		{
			component.ApplyScale(vector3);
		}
		QUALARAList qualaRaList = t.GetComponent<QUALARAList>();
		if (qualaRaList != null)
		{
			qualaRaList.ApplyScale(vector3);
		}
		QUALARAButtonInvisible qualaRaButtonInvisible = t.GetComponent<QUALARAButtonInvisible>();
		if (qualaRaButtonInvisible != null)
		{
			qualaRaButtonInvisible.ApplyScale(vector3);
		}
		QUALARAButtonAdvanced qualaRaButtonAdvanced = t.GetComponent<QUALARAButtonAdvanced>();
		if (qualaRaButtonAdvanced != null)
		{
			qualaRaButtonAdvanced.ApplyScale(vector3);
		}
		for (int i = 0; i < t.transform.childCount; i++)
		{
			Transform child = t.transform.GetChild(i);
			Vector3 vector31 = child.localScale;
			vector31.Scale(vector3);
			child.localScale = vector31;
			Vector3 vector32 = child.localPosition;
			vector32.Scale(vector3);
			child.localPosition = vector32;
			QUALARADepth.CollapseScaleRecursively(child);
		}
	}

	public enum DepthControlMethod
	{
		Forward,
		Backward,
		Front,
		Back
	}
}
