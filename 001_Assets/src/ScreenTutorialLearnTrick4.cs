using UnityEngine;

/// <summary>
/// Tutorial screens for learning trick.
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialLearnTrick4 : PoolScreen
{
    #region class members
    /// <summary>
    /// message game object to display
    /// </summary>
    public GameObject message;

    /// <summary>
    /// temporary trick timer to display order the message
    /// </summary>
    internal float tempTimer;
    #endregion // class members

    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTutorialLearnTrick4"/> class.
    /// </summary>
    public ScreenTutorialLearnTrick4()
        : base()
    {
        this.depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
        this.message.SetActive(false);
        this.tempTimer = 0;
    }

    /// <summary>
    /// screen update
    /// </summary>
    public override void PoolUpdate()
    {
        tempTimer += Time.deltaTime;

        if (this.tempTimer > 0.2f)
        {
            this.message.SetActive(true);
        }
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
    }
}
