/*
 * Keeps a volume multiplier for each sound category, saved in PlayerPrefs under a key built from
 * the group type and loaded on first use. Each registered PoolSound plays at its own volume times
 * the group volume. The static dictionary holds one group for SFX and one for Music.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundGroup
{
    #region Private Variables

    SoundGroupType group;
    float _volume = 1;
    HashSet<PoolSound> sources = new HashSet<PoolSound>();
    bool initialized = false;

    #endregion

    static public Dictionary<SoundGroupType, SoundGroup> dict = new Dictionary<SoundGroupType, SoundGroup>()
    {
        { SoundGroupType.SFX, new SoundGroup(SoundGroupType.SFX) },
        { SoundGroupType.Music, new SoundGroup(SoundGroupType.Music) },
    };

    public SoundGroup(SoundGroupType sge)
    {
        group = sge;
    }

    /// <summary>
    /// Access to the group volume as saved in PlayerPrefs.
    /// Will update all AudioSources upon any change.
    /// </summary>
    public float volume
    {
        get
        {
            Init();
            return _volume;
        }
        set
        {
            Init();

            // The value is saved and reapplied only when it changes. A PoolSound at 0.5 in a group
            // at 0.8 plays at 0.4.
            if ( _volume != value )
            {
                _volume = value;
                PlayerPrefs.SetFloat ( "SoundGroup" + group.ToString() + "Volume", value );
                foreach ( var source in sources )
                {
                    source.audio.volume = source.volume * _volume;
                }
            }
        }
    }

    /// <summary>
    /// Add PoolSound to the group, applying group-specific
    /// volume adjustments.
    /// </summary>
    public void Add( PoolSound PoolSound )
    {
        Init();

        PoolSound.audio.volume = PoolSound.volume * _volume;
        sources.Add( PoolSound );
    }

    public void Remove( PoolSound PoolSound )
    {
        Init();

        sources.Remove( PoolSound );
    }

    /// <summary>
    /// Loads the saved volume on first access, with a default of 1. Every public member calls this
    /// first.
    /// </summary>
    void Init()
    {
        if ( !initialized )
        {
            _volume = PlayerPrefs.GetFloat ( "SoundGroup" + group.ToString() + "Volume", 1f );
            initialized = true;
        }
    }
}
