using UnityEngine;

// Plays sound effects outside the sound pool, at the SFX group's volume.
public static class SoundManager
{
    // Settings of the next PlayOneShot.
    public class OneShotData
    {
        public AudioClip clip;
        public Vector3 pos;
        public float minDistance;
        public float maxDistance;
        public float volume;
        public bool bypassFx;
    }

    public static OneShotData data = new OneShotData();

    public static float GetSFXVolume()
    {
        return Volume.SFX;
    }

    public static void SetSFXVolume(float volume)
    {
        Volume.SFX = Mathf.Clamp01(volume);
    }

    // Plays a scene's own source, never louder than the SFX volume.
    public static void PlayAudioSource(AudioSource source)
    {
        source.volume = Mathf.Min(source.volume, Volume.SFX);
        source.Play();
    }

    // Plays data.clip once at data.pos on a temporary object that goes when the clip ends.
    public static void PlayOneShot()
    {
        GameObject go = new GameObject("OneShot " + data.clip.name);
        go.transform.position = data.pos;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = data.clip;
        source.volume = data.volume;
        source.minDistance = data.minDistance;
        source.maxDistance = data.maxDistance;
        source.bypassEffects = data.bypassFx;
        source.Play();
        Object.Destroy(go, data.clip.length);
    }
}
