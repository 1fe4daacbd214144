using System;

// One track of a music playlist (MusicPlaylistEntry.audioClips).
[Serializable]
public class MusicPlaylistClip
{
    public AssetManagerRef audioClip;
    public bool loop;
    public float volume = 1f;
}
