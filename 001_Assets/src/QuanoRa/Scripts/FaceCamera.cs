using UnityEngine;

public class FaceCamera : MonoBehaviour {
	/// <summary>
	/// The axis to align towards the camera
	/// </summary>
	public FacingAxis axis;

	/// <summary>
	/// Project out the direction towards the camera on either the forward, up or right axis local to the object.
	/// Useful for keeping a consistent flat face towards the camera of a 2D Unity sprite. Useful for having robust
	/// camera facing behavior that remains consistent relative to the parent's axes
	/// </summary>
	public enum FacingAxis { Forward, Up, Right };

	//store the parent for position mirroring
	Transform parent;

	/// <summary>
	/// Turns on mirroring of the position of another object.
	/// </summary>
	/// <param name="t"></param>
	public void SetParent(Transform t)
	{
		parent = t;
	}

	/// <summary>
	/// Update the mirrored position and the locked face
	/// </summary>
	void Update () 
	{
		//update the mirror
		if(parent)
			transform.position = parent.position;

		//get the direction towards the camera
		Vector3 d = (Camera.main.transform.position - transform.position).normalized;

		//align one of the axes with that direction
		switch (axis) {
			case FacingAxis.Forward: 
				transform.forward = d;
				break;
			case FacingAxis.Up:
				transform.up = d;
				break;
			case FacingAxis.Right:
				transform.right = d;
				break;
		}
	}
}
