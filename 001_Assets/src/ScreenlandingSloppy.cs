/*
 * A pooled screen placed at the standard screen depth, with empty spawn and despawn hooks.
 */
using UnityEngine;

/// <summary>
/// ScreenlandingSloppy
/// </summary>
[AddComponentMenu("")]
public class ScreenlandingSloppy : PoolScreen
{
    public ScreenlandingSloppy() : base()
    {
        // ScreenDepth is the tenth of sixteen enum values, so it casts to 9/16 × 10 = 5.625.
        this.depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    public override void OnScreenSpawn()
    {
    }

    public override void OnDespawn()
    {
    }
}
