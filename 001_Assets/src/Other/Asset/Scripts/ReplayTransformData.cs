using UnityEngine;

public class ReplayTransformData
{
	public Vector3 position;

	public Quaternion rotation;

	public float turnCommit;

	public bool fakey;

	public float timestamp;

	public ReplayTransformData(Vector3 position, Quaternion rotation, float turnCommit, bool fakey, float timestamp)
	{
		this.position = position;
		this.rotation = rotation;
		this.turnCommit = turnCommit;
		this.fakey = fakey;
		this.timestamp = timestamp;
	}
}
