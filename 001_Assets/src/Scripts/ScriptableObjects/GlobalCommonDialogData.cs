/*
 * Serializable set of refs to shared exit-game and login-error dialogs; each defaults to 0.
 */
using UnityEngine;

[System.Serializable]
public class GlobalCommonDialogData
{    	
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  ExitGameDialog              = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  LoginAccountErrorDialog    = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  LoginRefreshErrorDialog    = 0;
}
