/*
 * Plain data record holding a PoolRef with its extents and local position.
 */
using UnityEngine;

public class BoundObject
{
	public PoolRef obj;
	public Vector3 extents;
	public Vector3 localPosition;
}
