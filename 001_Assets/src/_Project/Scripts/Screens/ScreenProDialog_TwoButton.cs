/*
 * Places a screen at dialog depth whose spawn and despawn hooks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenProDialog_TwoButton : PoolScreen
{
	public ScreenProDialog_TwoButton()
	{
		depth = new Depth(Depth.DepthEnum.Dialog);
	}

	public override void OnScreenSpawn()
	{
	}

	public override void OnDespawn()
	{
	}
}
