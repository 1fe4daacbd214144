using UnityEngine;

[AddComponentMenu("")]
public class ScreenSplashScreen : PoolScreen {

	/// <summary>
	/// Initializes a new instance of the <see cref="ScreenSplashScreen"/> class.
	/// </summary>
	public ScreenSplashScreen() {
		depth = new Depth(Depth.DepthEnum.ScreenDepthFar);
	}
	
	/// <summary>
	/// Raises the screen spawn event.
	/// </summary>
	public override void OnScreenSpawn() {
	}

	/// <summary>
	/// Raises the despawn event.
	/// </summary>
	public override void OnDespawn () {
	}

}
