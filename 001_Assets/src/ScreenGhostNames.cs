/*
 * Screen drawn at screen depth with fields for a player name, rank and flag; its spawn and despawn
 * hooks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenGhostNames : PoolScreen
{
	public QUALARAText playerName;
	public QUALARAText rank;
	public QUALARAImage flag;

    public ScreenGhostNames()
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
