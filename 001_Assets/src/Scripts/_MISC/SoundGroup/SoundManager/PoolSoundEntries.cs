/*
 * JSON-serializable list of sound entries, plus the entry type that configures a PoolSound prefab.
 * Each entry keeps the same tunable fields as PoolSound with matching defaults and spawns or stubs
 * the prefab named by prefabName. PopulatePrefab then copies each of those fields onto the
 * prefab's PoolSound component.
 */
using System;
using UnityEngine;

[Serializable]
public class PoolSoundEntriesWrapper : JsonWrapper
{
    public PoolSoundEntries data;
}

[Serializable]
[JsonDataWrapper()]
public class PoolSoundEntries
{
    public PoolSoundEntry[] entries;

    public void OnSave()
    {
        if ( entries != null )
        {
            // Sorts by display name and breaks ties by id, so entries sharing a name still land in
            // a fixed order. A null array is left untouched.
            Array.Sort ( entries, delegate ( PoolSoundEntry a, PoolSoundEntry b )
            {
                var ret = string.Compare ( a.displayName, b.displayName );
                if ( ret == 0 )
                    ret = a.id.CompareTo ( b.id );
                return ret;
            } );
        }
    }
}

[Serializable]
public class PoolSoundEntry : JsonToMonoEntry
{
    public const string prefabName = "PoolSound";
    public const int GeneratedHashCode = -881549935;

    [DefaultNameField]
    [RequireType ( typeof ( AudioClip ) )]
    public AssetManagerRef clip = (AssetManagerRef) ( String.Empty );

    public float volumeMin = 1.0f;
    public float volumeMax = 1.0f;
    public float pitchMin = 1.0f;
    public float pitchMax = 1.0f;
    public int priority = 128;

    public bool overrideDistance = false;
    /// <summary>
    /// These defaults copy PoolSound's static distances when an entry is constructed, so later
    /// changes to those statics leave existing entries unchanged.
    /// </summary>
    public float minDistance = PoolSound.defaultMinDistance;
    public float maxDistance = PoolSound.defaultMaxDistance;

    public bool bypassFx = false;
    public bool looping = false;

    public override string GetPrefabName()
    {
        return prefabName;
    }

    // custom uses for prefab-type entries:
    public override PoolRef SpawnPrefab()
    {
        return SpawnPrefab( GetPrefabName(), Vector3.zero, new Quaternion(), null );
    }

    public override PoolRef SpawnPrefab( Vector3 position, Quaternion rotation = default( Quaternion ), Transform parent = null )
    {
        return SpawnPrefab( GetPrefabName(), position, rotation, parent );
    }

    public override PoolRef StubPrefab()
    {
        return StubPrefab( GetPrefabName() );
    }

    public override void PopulatePrefab( GameObject go )
    {
        // Expects the object to carry a PoolSound component.
        var t = (PoolSound)go.GetComponent( typeof( PoolSound ) );
        
        t.clip = clip;

        t.volumeMin = volumeMin;
        t.volumeMax = volumeMax;
        t.pitchMin = pitchMin;
        t.pitchMax = pitchMax;
        t.priority = priority;
        t.overrideDistance = overrideDistance;
        t.minDistance = minDistance;
        t.maxDistance = maxDistance;
        t.bypassFx = bypassFx;
        t.looping = looping;
    }

}
