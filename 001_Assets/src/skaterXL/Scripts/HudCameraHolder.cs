using UnityEngine;

// The views that the main camera takes outside a ride: each a camera of the scene whose place and field of view
// the menu, store, profile and results screens copy.
public class HudCameraHolder : MonoBehaviour
{
	public static HudCameraHolder instance
	{
		get { return Singleton<HudCameraHolder>.instance; }
	}

	public Camera storeCamera;
	public Camera mainMenuCamera;
	public Camera profileCamera;
	public Camera resultsCamera;
}
