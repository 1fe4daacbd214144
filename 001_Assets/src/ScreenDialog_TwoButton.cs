/*
 * Screen drawn at dialog depth, set in its constructor; its spawn and despawn hooks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenDialog_TwoButton : PoolScreen
{
    public ScreenDialog_TwoButton()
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
