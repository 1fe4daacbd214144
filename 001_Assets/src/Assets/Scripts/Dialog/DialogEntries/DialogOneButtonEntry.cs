/*
 * Data record for the one-button dialog, storing the title, message and button label as localized
 * string ids. Unlike the unlocalized entry, PopulatePrefab writes the text straight into the
 * prefab's text components instead of storing it for OnDialogSpawn. It also clears any text whose
 * id is unset. DialogOneButtonEntries keeps these records sorted on save.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DialogOneButtonEntry : JsonToMonoEntry
{
    public const string prefabName = "DialogOneButton";
    public const int GeneratedHashCode = 1261864761;

    /// <summary>
    /// 0 marks an unset string; PopulatePrefab shows empty text for any id of 0 or below.
    /// </summary>
    [RequireType( typeof( LocalizedStringEntry ) )] public ManagedEntryRef    TextButton1         = 0;    
    [RequireType( typeof( LocalizedStringEntry ) )] public ManagedEntryRef    Title               = 0;    
    [RequireType( typeof( LocalizedStringEntry ) )] public ManagedEntryRef    Message             = 0;    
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
        DialogOneButton script = (DialogOneButton)go.GetComponent(typeof( DialogOneButton ) );
        // Text components that the prefab lacks are skipped, so a dialog without a button label
        // still populates.
        if ( script.TextButton1 != null )
        {
                // For example, TextButton1 left at 0 clears the label with an empty unlocalized
                // string, while an id of 42 passes 42 to SetText.
                if ( TextButton1.id <= 0 )
                    script.TextButton1.SetUnlocalizedText( string.Empty );
                else
                    script.TextButton1.SetText(TextButton1.id);
        }

        if ( script.Title != null )
        {
                if ( Title.id <= 0 )
                    script.Title.SetUnlocalizedText( string.Empty );
                else
                    script.Title.SetText(Title.id);
        }

        if ( script.Message != null )
        {
                if ( Message.id <= 0 )
                    script.Message.SetUnlocalizedText( string.Empty );
                else
                    script.Message.SetText(Message.id);
        }
        script.prefabOverride       = prefabOverride;
    }
}

[System.Serializable]
[JsonDataWrapper]
public class DialogOneButtonEntries
{
    public DialogOneButtonEntry[] entries;

    public void OnSave()
    { 
        if (entries != null)
        {
            // Same ordering as the other entry lists: displayName first, then id on ties.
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
public class DialogOneButtonEntriesWrapper : JsonWrapper
{
    public DialogOneButtonEntries data;
}
