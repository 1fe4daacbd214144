/*
 * Every frame, copies the main camera's position and, when enabled, its rotation onto this object.
 * It does nothing while no main camera exists.
 */
using UnityEngine;

public class FX_FollowCamera : MonoBehaviour {
	public bool matchRotation = false;
	public bool matchPosition = true;

	private void Update() {
		if ( Camera.main != null ) {
			if ( matchPosition ) {
				transform.position = Camera.main.transform.position;
			}
			if ( matchRotation ) {
				transform.rotation = Camera.main.transform.rotation;
			}
		}
	}
}
