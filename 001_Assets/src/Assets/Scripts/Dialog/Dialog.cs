/*
 * Base class for pooled dialogs, plus the struct used to spawn them. DoDialog resolves a data
 * entry to a prefab. Spawn packs the prefab, entry and button callbacks into a DialogSpawnParams
 * and gives it to Pool, and DialogManager registers the resulting PoolRef as the active dialog.
 * OnJsonSpawn then moves the object to the dialog depth and calls OnDialogSpawn, the hook that
 * subclasses override to fill text and wire buttons from the data property.
 */
using UnityEngine;

[JsonDataClass( true, true, true )]
[AddComponentMenu( "" )]
public class Dialog : PoolJson
{
    [RequireType( typeof( GameObject ) )]
    [HideInInspector]
    [JsonDataField( "" )]      
    public AssetManagerRef prefabOverride;
    
    public Depth depth = new Depth( Depth.DepthEnum.Dialog );
    
    public static DialogHandle DoDialog( ManagedEntryRefStruct dialogRef, QUALARACallback callback1 = null, QUALARACallback callback2 = null, params object[] extraParams )
    {
        JsonToMonoEntry entry = dialogRef.Get<JsonToMonoEntry>();

        if ( entry != null )
        {
            // Reflection reads prefabOverride by name, so any entry type that declares a field
            // with that name can redirect to another prefab; entry types without it use their
            // default prefab name.
            AssetManagerRef assetReference = string.Empty;

            System.Reflection.FieldInfo fi = entry.GetType().GetField( "prefabOverride" );

            if ( fi != null )
                assetReference = fi.GetValue( entry ) as AssetManagerRef;

            // An empty override, which is how the entries initialise it, falls back to the entry's
            // own prefab name.
            if ( string.IsNullOrEmpty( assetReference ) )
                assetReference = entry.GetPrefabName();

            return DialogManager.instance.DoDialog( Dialog.Spawn( assetReference, entry, callback1, callback2, extraParams ) );
        }

        // An unresolved ref is logged and returns 0, the same value as DialogHandle.invalid.
        GeneratedPlugin.DebugLogError( "failed to spawn dialog with id " + dialogRef.id );
        return 0;
    }

    public static PoolRef Spawn( AssetManagerRefStruct assetReference, JsonToMonoEntry data = null, QUALARACallback callback1 = null, QUALARACallback callback2 = null, params object[] extraParams )
    {
        // Both callbacks are wrapped, so any button click first closes the active dialog and
        // reopens the next queued one; the wrapper exists even when the passed callback is null.
        DialogSpawnParams spawnData = new DialogSpawnParams( assetReference, Vector3.zero, Quaternion.identity, null, data, DialogManager.CreateDialogCallback( callback1 ), DialogManager.CreateDialogCallback( callback2 ), extraParams );

        return Pool.instance.Spawn<Dialog>( spawnData );
    }     

    public DialogSpawnInterface data 
    {
        // The cast throws InvalidCastException when _data is not a DialogSpawnInterface.
        get{ return (DialogSpawnInterface)_data; }
        set{ _data = value; }
    }
    
    public virtual void OnDialogSpawn() { }

    public override void OnJsonSpawn()
    {
        // Only z changes, and it is taken from the Depth value; x and y stay where the pool placed
        // the object.
        this.transform.position = new Vector3( transform.position.x, transform.position.y, (float)depth );

        OnDialogSpawn();
    }
}

public struct DialogSpawnParams : JsonSpawnInterface, PoolObjectSpawnInterface, DialogSpawnInterface
{        
    private AssetManagerRefStruct assetReferenceName;
    private Vector3                 position;
    private Quaternion              quaternion;
    private Transform               transform;
    private JsonToMonoEntry         dataEntry;
    private QUALARACallback             call1;
    private QUALARACallback             call2;
    private object[]                extraParams;

    public DialogSpawnParams( AssetManagerRefStruct assetReferenceName, Vector3 position, Quaternion quaternion, Transform transform, JsonToMonoEntry dataEntry, QUALARACallback callback1, QUALARACallback callback2, object[] extraParameters)
    {
        this.assetReferenceName     = assetReferenceName;
        this.position               = position;
        this.quaternion             = quaternion;
        this.transform              = transform;
        this.dataEntry              = dataEntry;
        this.call1                  = callback1;
        this.call2                  = callback2;
        this.extraParams            = extraParameters;
    }

    public AssetManagerRefStruct  assetName   { get { return assetReferenceName; } }
    public Vector3                  pos         { get { return position; } }
    public Quaternion               quat        { get { return quaternion; } }
    public Transform                parent      { get { return transform; } }
    public JsonToMonoEntry          data        { get { return dataEntry; } }
    public QUALARACallback              callback1   { get { return call1; } }
    public QUALARACallback              callback2   { get { return call2; } }
    public object[]                 extraParameters   { get { return extraParams; } }
}
