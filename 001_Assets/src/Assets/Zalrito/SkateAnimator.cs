using UnityEngine;

// Leg layer under the skater: runs after the board has settled each frame (SkateBoard calls LateTick).
public class SkateAnimator : MonoBehaviour
{
	public void LateTick()
	{
	}
}
