/*
 * Declares a pooled screen at screen depth whose spawn and despawn hooks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenTellalixLink : PoolScreen 
{
	public ScreenTellalixLink()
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
