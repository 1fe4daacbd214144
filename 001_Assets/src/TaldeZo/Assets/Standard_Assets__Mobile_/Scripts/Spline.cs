/*
 * Stores spline nodes in the object's local space and hands them out in world space, so moving or
 * rotating the object carries the spline with it. Interpolated points are kept the same way and
 * converted to world space on every read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spline : MonoBehaviour
{
	public enum SplineType
	{
		Linear			= 0,
		CatmullRom		= 1,
		Bezier			= 2
	};

	public SplineType Type;
	public int NumSlices;
	public bool Loop;
	
	[SerializeField]
	Vector3[] interpolatedPoints;
	public Vector3[] InterpolatedPoints
	{
		get
        {
			if(interpolatedPoints != null) {
				Vector3[] points = new Vector3[interpolatedPoints.Length];
				for(int i = 0; i < points.Length; i++) {
					points[i] = transform.TransformPoint(interpolatedPoints[i]);
				}
            	return points;
			}
			return null;
		}
        set {
			interpolatedPoints = value;
		}
	}
	
	Vector3[] _Nodes;
	
	[SerializeField]
	List<Vector3> nodes = new List<Vector3>();
	
	public Vector3[] Nodes
	{
		get
		{
			// In play mode the world positions are computed on first read and reused; outside play
			// mode they are recomputed on every read.
			if(_Nodes == null || !Application.isPlaying)
			{
				_Nodes = new Vector3[nodes.Count];
				for(int i=0; i<_Nodes.Length; i++) {
					_Nodes[i] = transform.TransformPoint(nodes[i]);
				}
			}
			return _Nodes;
		}
	}
	
	public void AddNode(Vector3 node) {
		// Stored relative to this transform so the node follows the object.
		nodes.Add(transform.InverseTransformPoint(node));
	}
	
	public void ClearNodes() {
		nodes.Clear();
	}
	
	public void UpdateNode(int index, Vector3 newPosition) {
		nodes[index] = transform.InverseTransformPoint(newPosition);
	}
	
	public void RemoveNodeAtIndex(int index) {
		nodes.RemoveAt(index);
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "SplineIcon.tif");
	}
}
