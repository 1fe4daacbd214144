/*
 * Tracks which pooled dialog is on screen and keeps a stack of dialogs that were pushed aside.
 * DoDialog moves the current dialog onto the stack and makes the new one active with a fresh
 * handle. Closing the active dialog either drops it or, when asked, has Refresh reopen the most
 * recently pushed one from the pool object's despawn callback. State lives in one lazily created
 * singleton that survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DialogData
{
    public PoolRef      poolRef;
    public int          id = -1;
}

public struct DialogHandle
{
    public int id;
    /// <summary>
    /// Handles start at 1, so 0 never names a real dialog.
    /// </summary>
    public static readonly DialogHandle invalid = new DialogHandle(0);

    public DialogHandle(int id) { this.id = id; }
    public static implicit operator int ( DialogHandle d ) { return d.id; }
    public static implicit operator DialogHandle ( int i ) { return new DialogHandle( i ); }
}

[AddComponentMenu( "" )]
public class DialogManager : MonoBehaviour
{
    private static DialogManager _instance = null;
    public static DialogManager instance
    {
        get
        {
            if ( _instance == null )
            {
                GameObject go = new GameObject( "DialogManager" );
                DontDestroyOnLoad( go );
                _instance = go.AddComponent<DialogManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// When a 21st dialog is pushed onto the list, the oldest one, at index 0, is dropped for good.
    /// </summary>
    const int   MAX_NUMBER_OF_DIALOGS = 20;
    
    protected DialogData            activeDialog;
    private List<DialogData>        dialogList = new List<DialogData>();

    /// <summary>
    /// Static, so handle numbering continues even if the singleton is recreated.
    /// </summary>
    static int                      lastId;

    void OnApplicationQuit()
    {
        DestroyImmediate( gameObject );
    }

    public virtual void OnEnable()
    {
        if ( !Application.isPlaying )
        {
            DestroyImmediate( gameObject );    
            return;
        }
    }

    public bool IsDialogActive() { return activeDialog != null; }   

    /// <summary>
    /// Closes a dialog. If the dialog is active, the next dialog in the queue can popup.  If the dialog is in the queue, it will be removed from the queue.
    /// </summary>
    /// <param name="spawnNext">Should the next dialog in the queue be opened once the active dialog has closed?</param>
    public void CloseDialog( DialogHandle id, bool spawnNext = false )
    {
        if ( activeDialog != null && activeDialog.id == id )
        {            
            CloseActiveDialog( true, spawnNext );
            return;
        }

        for ( int iter = 0; iter < dialogList.Count; ++iter )
        {
            if ( dialogList[iter].id == id )
            {
                dialogList.RemoveAt( iter );
                return;
            }
        }
    }

    public int DoDialog( PoolRef poolRefIn )
    {        
        // The current dialog is despawned but kept on the list (closeForever false), so it can
        // return later.
        CloseActiveDialog( false );
        // Max keeps ids at 1 or more: if lastId + 1 overflows to a negative value, numbering
        // restarts at 1.
        int finalId = Mathf.Max( 1, lastId + 1 );

        DialogData data   = new DialogData();
        data.id           = finalId;
        data.poolRef       = poolRefIn;

        activeDialog = data;
        lastId = finalId;

        return finalId;    
    }
    
    public static QUALARACallback CreateDialogCallback( QUALARACallback callback )
    {
        // Closes before the user callback runs, so a callback that opens a new dialog does so
        // while no dialog is active.
        return () => {instance.CloseActiveDialog( true, true ); if ( callback != null ) callback(); };
    }
        
    public void CloseActiveDialog( bool closeForever, bool spawnNext = false )
    {        
        var diag    = activeDialog;
        // Cleared before closing so that Refresh, run from the despawn callback, finds no active
        // dialog.
        activeDialog = null;
        CloseDialog( diag, closeForever, spawnNext );
    }

    public void Refresh()
    {
        if ( activeDialog == null )
            OpenNextDialog();
    }

    void CloseDialog(DialogData dialog, bool closeForever, bool spawnNext )
    {        
        if ( dialog == null ) return;

        if ( !closeForever )
        {
            dialogList.Add( dialog );                        
            if ( dialogList.Count > MAX_NUMBER_OF_DIALOGS )
                dialogList.RemoveAt( 0 );
        }

        var poolObject = dialog.poolRef.GetPoolObject<PoolObject>();
        if ( spawnNext )
            poolObject.DespawnCallback = () => { Refresh(); };
        
        dialog.poolRef.Despawn( false );
    }

    protected void OpenNextDialog()
    {
        if ( dialogList.Count > 0 )
        {
            // Takes the most recently pushed dialog, so the list works as a stack.
            var dialog      = dialogList[ dialogList.Count - 1 ];
            dialogList.Remove( dialog );

            dialog.poolRef.Respawn();
            activeDialog     = dialog;         
        }
    }

    public bool DialogActive()
    {
        return activeDialog != null;
    }
        
    void Update ()
    { 
        
    }
    
}
