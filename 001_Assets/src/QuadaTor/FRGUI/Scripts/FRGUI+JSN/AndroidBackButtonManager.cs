/*
 * Singleton that keeps enabled back buttons sorted by priority. When CheckInput sees Escape
 * pressed, it activates the first button that accepts the press. If no button takes it,
 * PauseCallback may handle it; otherwise an exit dialog opens, and confirming it kills the
 * process. CheckInput must be called from outside, since the class has no Update.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

[ExecuteInEditMode]
public class AndroidBackButtonManager : MonoBehaviour
{
    /// <summary>Callback to use when pausing your game</summary>
    public delegate bool PauseGame();

    private static AndroidBackButtonManager _instance;
    /// <summary>
    /// The instance is created lazily as a new persistent GameObject, so a button's null check in
    /// OnEnable creates the manager if none exists.
    /// </summary>
    public static AndroidBackButtonManager instance
    {
        get
        {
            if ( _instance == null )
            {
                var go = new GameObject ( "AndroidBackButtonManager" );
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<AndroidBackButtonManager>();
            }

            return _instance;
        }
    }

    private List< AndroidBackButton > buttonList = new List< AndroidBackButton >();

    /// <summary>Use this callback to pause your game</summary>
    public PauseGame PauseCallback;

    private DialogHandle dialogHandle = DialogHandle.invalid;

    private void OnApplicationQuit()
    {
        DestroyImmediate( this.gameObject );
    }

    /// <summary>
    /// Outside play mode the object destroys itself, so edit-mode access leaves no stray manager
    /// behind.
    /// </summary>
    public virtual void OnEnable()
    {
        if ( !Application.isPlaying )
        {
            DestroyImmediate( this.gameObject );
        }
    }

    public void AddButton( AndroidBackButton button )
    {
        this.buttonList.Add( button );
        // The comparer swaps its arguments, which sorts by descending priority: priorities 1, 5, 3
        // become 5, 3, 1, so the highest is tried first.
        this.buttonList.Sort( delegate( AndroidBackButton e2, AndroidBackButton e1 ) { return e1.priority.CompareTo( e2.priority ); } );
    }

    public void RemoveButton( AndroidBackButton button )
    {
        this.buttonList.Remove( button );
    }

    public void CheckInput()
    {
        if ( InputEx.GetKeyDown ( KeyCode.Escape ) )
        {
            bool InputConsumed = false;
            for ( int i = 0; i < this.buttonList.Count; ++i )
            {
                if ( this.buttonList[ i ].Activate() )
                {
                    InputConsumed = true;
                    InputEx.ConsumeKey ( KeyCode.Escape );
                    break;
                }
            }

            if ( !InputConsumed )
            {
                // open exit dialog if we don't have a pause callback
                if (!(PauseCallback != null && PauseCallback()))
                {
                    // Any earlier exit dialog is closed before a new one opens.
                    DialogManager.instance.CloseDialog(this.dialogHandle, false);
                    this.dialogHandle = Dialog.DoDialog(GlobalDialogData.instance.ExitGameDialog, dialogOKCallback);
                    InputEx.ConsumeKey(KeyCode.Escape);
                }
            }
        }
    }

    public void dialogOKCallback()
    {
        Process.GetCurrentProcess().Kill();
    }
}
