/*
 * Static help screen at ScreenDepth; its back button is exposed, but spawn and despawn do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenHelpLevelling : PoolScreen  {

	public QUALARAButton backButton;

	public ScreenHelpLevelling()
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
