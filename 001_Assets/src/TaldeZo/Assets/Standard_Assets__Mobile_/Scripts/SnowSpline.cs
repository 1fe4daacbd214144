using UnityEngine;

// A path down the slope given as world-space nodes (out-of-bounds and downhill paths under _OOBSplines and _DownHillSplines).
// The skater keeps the segment nearest to it (p0 to p1) and its distance to it.
public class SnowSpline : MonoBehaviour
{
	public Vector3[] Nodes;

	internal int p0;

	internal int p1;

	internal float distToSkater;
}
