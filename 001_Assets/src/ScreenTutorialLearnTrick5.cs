using UnityEngine;

/// <summary>
/// Tutorial screens for learning trick.
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialLearnTrick5 : PoolScreen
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

    public ScreenTutorialLearnTrick5() : base()
    {
        this.depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    public override void OnScreenSpawn()
    {
        this.message.SetActive(false);
        this.tempTimer = 0;
    }

    public override void PoolUpdate()
    {
        tempTimer += Time.deltaTime;
        if (this.tempTimer > 1.0f)
        {
            this.message.SetActive(true);
        }
    }
}
