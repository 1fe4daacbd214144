using UnityEngine;

[AddComponentMenu("")]
public class ScreenTimeAndName : ScreenLevelDisplay
{
    #region class members
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTimeAndName"/> class.
    /// </summary>
    public ScreenTimeAndName()
        : base()
    {
        this.depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
    }
    #endregion // class members
}
