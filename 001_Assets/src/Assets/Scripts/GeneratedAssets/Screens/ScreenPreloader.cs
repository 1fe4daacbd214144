using UnityEngine;

// The loading screen that covers the display while the game goes back to the "Preloader" scene.
[AddComponentMenu("")]
public class ScreenPreloader : PoolScreen
{
	public ScreenPreloader()
	{
		depth = new Depth(Depth.DepthEnum.LoadingScreen);
	}
}
