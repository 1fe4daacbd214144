/*
 * Serializable data record for the unlocalized dialog. It names the "DialogElementUnlocalized"
 * prefab and spawns or stubs it through the base helpers. PopulatePrefab copies the record's four
 * strings and its prefab override onto the prefab's DialogElementUnlocalized component. The
 * entries class holds a list of these records and orders them on save.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DialogElementUnlocalizedEntry : JsonToMonoEntry
{
    public const string prefabName = "DialogElementUnlocalized";
    public const int GeneratedHashCode = 1261864761;

    public string StringTextButton1;
    public string StringTextButton2;
    public string StringTitle;
    public string StringMessage;
    /// <summary>
    /// Left empty, Dialog.DoDialog falls back to prefabName.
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
        // If the prefab lacks a DialogElementUnlocalized component, the cast yields null and the
        // next line throws.
        DialogElementUnlocalized script = (DialogElementUnlocalized)go.GetComponent(typeof( DialogElementUnlocalized ) );
        script.StringTextButton1    = StringTextButton1;
        script.StringTextButton2    = StringTextButton2;
        script.StringTitle          = StringTitle;
        script.StringMessage        = StringMessage;
        script.prefabOverride       = prefabOverride;
    }
}

[System.Serializable]
[JsonDataWrapper]
public class DialogElementUnlocalizedEntries
{
    public DialogElementUnlocalizedEntry[] entries;

    public void OnSave()
    { 
        if (entries != null)
        {
            // Sorts by displayName, then by id when names are equal, so entries that share a name
            // still save in one fixed order.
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
public class DialogElementUnlocalizedEntriesWrapper : JsonWrapper
{
    public DialogElementUnlocalizedEntries data;
}
