/*
 * Data record for the plain Dialog prefab. It spawns "Dialog" through the base helpers and copies
 * only prefabOverride onto the Dialog component, because the base dialog has no text of its own.
 * DialogEntries holds these records and sorts them on save.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DialogEntry : JsonToMonoEntry
{
    public const string prefabName = "Dialog";
    public const int GeneratedHashCode = -881549935;
    /// <summary>
    /// Dialog.DoDialog reads this field by reflection; an empty value keeps the "Dialog" prefab.
    /// </summary>
    [RequireType( typeof( GameObject ) )]   public AssetManagerRef prefabOverride    = string.Empty;    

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
        Dialog script = (Dialog)go.GetComponent(typeof( Dialog ) );
        script.prefabOverride       = prefabOverride;
    }
}

[System.Serializable]
[JsonDataWrapper]
public class DialogEntries
{
    public DialogEntry[] entries;

    public void OnSave()
    { 
        if (entries != null)
        {
            // Orders by displayName and breaks ties by id; a null entries array is left untouched.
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
public class DialogEntriesWrapper : JsonWrapper
{
    public DialogEntries data;
}
