using UnityEngine;

/// <summary>
/// ScreenTutorialFeedback
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialFeedback : PoolScreen
{
    /// <summary>
    /// A way to access this class from the manager.
    /// </summary>
    public static ScreenTutorialFeedback instance
    {
        get { return Singleton<ScreenTutorialFeedback>.instance; }
    }

    #region class members
    public QUALARAText message;

    [RequireType(typeof(PoolSoundEntry))]
    public ManagedEntryRef animateOnSound;
    #endregion // class members

    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTutorialFeedback"/> class.
    /// </summary>
    public ScreenTutorialFeedback() : base()
    {
        this.depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
        PoolSound.Spawn(this.animateOnSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
    }
}
