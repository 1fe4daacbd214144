/*
 * On spawn it plays the animation sound, and if a menu music manager exists it stops and resets
 * its loop. Despawning it always opens ScreenFirstRunComplete, so leaving this screen moves the
 * first-run sequence forward.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenFirstRunBear : PoolScreen
{
    [RequireType (typeof (PoolSoundEntry))]
	public ManagedEntryRef animateOnSound;

    public ScreenFirstRunBear()
    {
        depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    public override void OnScreenSpawn()
    {
		PoolSound.Spawn (animateOnSound.Get<PoolSoundEntry> (), SoundGroupType.SFX);
		if (MainMenuMusicManager.instance != null) {
			MainMenuMusicManager.instance.musicPlaying = false;
			MainMenuMusicManager.instance.resetMusicLoop();
		}
    }

    public override void OnDespawn()
    {
		ScreenStack.ChangeScreen<ScreenFirstRunComplete> (true, true);
    }
}
