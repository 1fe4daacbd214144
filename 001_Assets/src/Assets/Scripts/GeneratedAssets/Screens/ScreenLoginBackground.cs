/*
 * Background screen placed at screen depth, with no spawn or despawn behavior of its own.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenLoginBackground : PoolScreen
{
	public ScreenLoginBackground()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}
	
	#region PoolScreen Overrides
	
	public override void OnScreenSpawn()
	{
	}
	
	public override void OnDespawn()
	{
	}
	#endregion
}
