/*
 * Data record for the more-games dialog. It lists ElementMoreGamesEntry refs, spawns the
 * "DialogMoreGames" prefab, and hands the list and the prefab override to its DialogMoreGames
 * component, which builds one list row per game on spawn.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DialogMoreGamesEntry : JsonToMonoEntry
{
    public const string prefabName = "DialogMoreGames";
    public const int GeneratedHashCode = 0;

    /// <summary>
    /// Each ref must resolve to an ElementMoreGamesEntry, because DialogMoreGames calls Get on
    /// every one when it spawns.
    /// </summary>
    [RequireType( typeof( ElementMoreGamesEntry ) )]    public ManagedEntryRef[]    games;
    [RequireType( typeof( GameObject ) )]   public AssetManagerRef  prefabOverride    = string.Empty;    

    public override string GetPrefabName()
    {
        return prefabName;
    }

    public override PoolRef SpawnPrefab()
    {
        return SpawnPrefab( GetPrefabName(), Vector3.zero, new Quaternion(), null );
    }
    
    public override PoolRef SpawnPrefab( Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null )
    {
        return SpawnPrefab( GetPrefabName(), position, rotation, parent );
    }

    public override PoolRef StubPrefab()
    {
        return StubPrefab( GetPrefabName() );
    }

    public override void PopulatePrefab( GameObject go )
    {
        DialogMoreGames script = (DialogMoreGames)go.GetComponent(typeof( DialogMoreGames ) );
        // This assigns the array reference, so the prefab and this entry share one array, and
        // edits through either are seen by both.
        script.games                = games;
        script.prefabOverride       = prefabOverride;
    }
}

[System.Serializable]
[JsonDataWrapper]
public class DialogMoreGamesEntries
{
    public DialogMoreGamesEntry[] entries;

    public void OnSave()
    { 
        if (entries != null)
        {
            // Sorted by displayName with id as the tie-break, which gives a fixed order for equal
            // names.
            Array.Sort(entries, (a, b) => 
            { 
                int compare = string.Compare(a.displayName, b.displayName); 
                if (compare == 0) 
                compare = a.id.CompareTo(b.id); 
                return compare; 
            }); 
        }
    }
}

[System.Serializable]
public class DialogMoreGamesEntriesWrapper : JsonWrapper
{
    public DialogMoreGamesEntries data;
}
