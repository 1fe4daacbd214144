using UnityEngine;

    /// <summary>
    /// ScreenTutorialFeedbackFail
    /// </summary>
    [AddComponentMenu("")]
    public class ScreenTutorialFeedbackFail : PoolScreen
    {
        /// <summary>
        /// A way to access this class from the manager.
        /// </summary>
        public static ScreenTutorialFeedbackFail instance
        {
            get { return Singleton<ScreenTutorialFeedbackFail>.instance; }
        }

        #region class members
        public QUALARAText message;

        [RequireType(typeof(PoolSoundEntry))]
        public ManagedEntryRef animateOnSound;
        #endregion // class members

        /// <summary>
        /// Creates a new instance of the <see cref="ScreenTutorialFeedbackFail"/> class.
        /// </summary>
        public ScreenTutorialFeedbackFail()
            : base()
        {
            depth = new Depth(Depth.DepthEnum.ScreenDepth);
        }

        /// <summary>
        /// Sets up the gui callbacks.
        /// </summary>
        public override void OnScreenSpawn()
        {
            PoolSound.Spawn(animateOnSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
        }

        /// <summary>
        /// Clears gui callbacks.
        /// </summary>
        public override void OnDespawn()
        {
        }
    }
