/*
 * Holds the game's sound-effect clips as inspector fields and plays any of them through
 * SoundManager as a one-shot at the main camera's position, with volume set from Volume.SFX. The
 * static instance property forwards to Singleton<GameSounds>, so callers reach the clips through
 * GameSounds.instance and hand one to PlayClip.
 */
using UnityEngine;

public class GameSounds : MonoBehaviour
{
    public AudioClip barricadeSmash;
    public AudioClip jumpLanded;
    public AudioClip outOfBoundsBonk;

    public AudioClip gateCashHit;

    public AudioClip gateMultiplierHit;

    public AudioClip gateScoreHit;

    public AudioClip gamePaused;

    public AudioClip gameUnPaused;

    public AudioClip goalComplete;

    public AudioClip quickComboHit;

    public AudioClip quickComboLost;

    public AudioClip respawn;

    public AudioClip runCompleteBronze;

    public AudioClip runCompleteSilver;

    public AudioClip runCompleteGold;

    public AudioClip runStart;

    public AudioClip trickButtonPressed;

    public AudioClip trickInputConfirmed;

    public AudioClip trickNailed;

    public static GameSounds instance {
        get {
            return Singleton<GameSounds>.instance;
        }
    }

    public static void PlayClip(AudioClip clip) {
        // A null or destroyed clip converts to false, so an unassigned field plays nothing.
        if (clip) {
            SoundManager.data.clip = clip;
            SoundManager.data.pos = Camera.main.transform.position;
            SoundManager.data.minDistance = 499;
            SoundManager.data.maxDistance = 500;
            SoundManager.data.volume = Volume.SFX;
            SoundManager.data.bypassFx = true;
            SoundManager.PlayOneShot();
        }
    }
}
