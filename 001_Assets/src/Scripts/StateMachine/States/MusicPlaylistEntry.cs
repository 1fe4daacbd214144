/*
 * Serializable JSON data for music playlists: a wrapper around an array of entries, each with
 * default and shuffle flags, its clips and a runtime list of clips not yet played.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MusicManagerState
{
    Idling,
    FadingIn,
    FadingOut,
    Playing,
}

#region JSON-objects


[Serializable]
public class MusicPlaylistDataWrapper : JsonWrapper
{
    public MusicPlaylistData data;
}

[Serializable]
[JsonDataWrapper()]
public class MusicPlaylistData
{
    public MusicPlaylistEntry[] entries;
}

[Serializable]
public class MusicPlaylistEntry : ManagedEntry
{
    public bool isDefault;
    public bool shuffle;
    public MusicPlaylistClip[] audioClips;
    
    internal List<MusicPlaylistClip> unplayedClips = new List<MusicPlaylistClip>();
}

#endregion
