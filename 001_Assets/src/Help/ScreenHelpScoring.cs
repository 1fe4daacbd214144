/*
 * Static help screen drawn at ScreenDepth whose spawn and despawn hooks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenHelpScoring : PoolScreen  {

	public ScreenHelpScoring()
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
