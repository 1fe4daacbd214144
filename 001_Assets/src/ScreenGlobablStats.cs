/*
 * Screen drawn at screen depth; its spawn and despawn hooks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenGlobablStats : PoolScreen
{
    public ScreenGlobablStats()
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
