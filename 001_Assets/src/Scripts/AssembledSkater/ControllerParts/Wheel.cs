/*
 * Holds per-wheel contact and position data that other code fills in; Awake caches the transform
 * and creates the wheel's Probe.
 */
using System;
using UnityEngine;

public class Wheel : MonoBehaviour
{
	public int num;

	[NonSerialized]
	internal bool collidedThisFrame;

	[NonSerialized]
	internal float highY;

	[NonSerialized]
	internal Vector3 groundNorm;

	[NonSerialized]
	internal Vector3 groundPos;

	[NonSerialized]
	internal Vector3 curPos;

	[NonSerialized]
	internal Vector3 lastPos;

	[NonSerialized]
	internal Probe probe;

	public Transform myTransform;

	private void Awake()
	{
		this.myTransform = this.transform;
		this.probe = new Probe(1);
	}
}
