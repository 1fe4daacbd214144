/*
 * Pooled audio object whose serialized fields describe one sound. On spawn it loads the clip,
 * picks a random volume and pitch within the set ranges, applies distance and effect settings,
 * joins the SoundGroup for the spawn's group type and starts playing. PoolUpdate despawns it once
 * the pool timer reaches the computed kill time, and OnDespawn removes it from the same group. The
 * static Spawn overloads wrap their arguments in SoundSpawnParams and hand them to the shared
 * Pool.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[AddComponentMenu("DALVERO/Sound/PoolSound")]
[ExecuteInEditMode]
[JsonDataClass ( true, true, true )]
public class PoolSound : PoolJson
{
    internal float killTime = 0f;

    public SoundSpawnInterface data
    {
        get
        {
            return (SoundSpawnInterface)( _data );
        }
        set
        {
            _data = value;
        }
    }

    // Specific
    public static float defaultMinDistance = 1.0f;
    public static float defaultMaxDistance = 50.0f;

    [JsonDataField ( "" )]
    [DefaultNameField]
    [RequireType ( typeof ( AudioClip ) )]
    public AssetManagerRef clip = (AssetManagerRef) ( String.Empty );

    internal float volume = 1.0f;
    [JsonDataField ( "1.0f" )]
    public float volumeMin;
    [JsonDataField ( "1.0f" )]
    public float volumeMax;
    [JsonDataField ( "1.0f" )]
    public float pitchMin;
    [JsonDataField ( "1.0f" )]
    public float pitchMax;
    [JsonDataField ( "128" )]
    public int priority;

    [JsonDataField]
    public bool overrideDistance = false;
    [JsonDataField ( "PoolSound.defaultMinDistance" )]
    public float minDistance;
    [JsonDataField ( "PoolSound.defaultMaxDistance" )]
    public float maxDistance;

    [JsonDataField]
    public bool bypassFx= false;
    [JsonDataField]
    public bool looping = false;
    
    public override void OnJsonSpawn()
    {
        audio.clip = clip.Get< AudioClip >();

        // With no clip the method returns before volume, kill time and group membership are set,
        // so the object joins no group and does not play.
        if ( audio.clip == null )
        {
            GeneratedPlugin.DebugLog ( "missing clip on " + clip.name ); // no missing clip!
            return;
        }

        volume = UnityEngine.Random.Range ( volumeMin, volumeMax );
        audio.volume = volume;
        audio.pan = 0f;
        audio.pitch = UnityEngine.Random.Range ( pitchMin, pitchMax );
        audio.priority = priority;
        audio.bypassEffects = bypassFx;

        // Look at the Override Distance toggle on PoolSoundEntry
        if ( overrideDistance )
        {
            audio.minDistance = minDistance;
            audio.maxDistance = maxDistance;
        }
        else
        {
            audio.minDistance = defaultMinDistance;
            audio.maxDistance = defaultMaxDistance;
        }

        audio.loop = looping;

        // If it's a looping sound, will stop when despawned
        if ( looping )
        {
            killTime = float.PositiveInfinity;
        }
        else
        {
            // Playing time scales with pitch: a 2-second clip at pitch 0.5 lasts 4 seconds, and at
            // pitch 2 it lasts 1 second.
            killTime = audio.clip.length / audio.pitch;
        }

        audio.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
        audio.dopplerLevel = 0;

        // Added to Group
        SoundGroup.dict[(SoundGroupType)( data.soundGroupType )].Add ( this );

        audio.Play();
    }

    public override void OnDespawn()
    {
        // The object is removed from the group picked by the same data.soundGroupType used on
        // spawn, so that value must not change between spawn and despawn.
        SoundGroup.dict[(SoundGroupType)( data.soundGroupType )].Remove ( this );
    }

    public override void PoolUpdate()
    {
        if ( killTime <= timer )
        {
            Despawn();
        }
    }

    // STATIC METHODS

    public static PoolRef Spawn ( PoolSoundEntry data, SoundGroupType soundGroupType = 0 )
    {
        // This overload uses the asset named PoolSound at the origin, with no parent.
        return Spawn ( (AssetManagerRefStruct) "PoolSound", Vector3.zero, Quaternion.identity, null, data, soundGroupType );
    }

    public static PoolRef Spawn ( PoolSoundEntry data, Vector3 pos, Transform parent = null, SoundGroupType soundGroupType = 0 )
    {
        return Spawn ( (AssetManagerRefStruct) "PoolSound", pos, Quaternion.identity, parent, data, soundGroupType );
    }

    public static PoolRef Spawn ( AssetManagerRefStruct assetReference, Vector3 position = default ( Vector3 ), Quaternion rotation = default ( Quaternion ), Transform parent = null, PoolSoundEntry data = null, SoundGroupType soundGroupType = 0 )
    {
        SoundSpawnParams spawnParams = new SoundSpawnParams ( assetReference, position, rotation, parent, data, soundGroupType );

        return Pool.instance.Spawn<PoolSound> ( spawnParams, false );
    }
}
