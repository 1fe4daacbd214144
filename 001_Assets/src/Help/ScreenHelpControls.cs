/*
 * Static help screen at ScreenDepth; its back button is exposed, but spawn and despawn do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenHelpControls : PoolScreen  {

	public QUALARAButton backButton;

	public ScreenHelpControls()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}

	public override void OnScreenSpawn()
	{
	}
	
	public override void OnDespawn()
	{
	}

}
