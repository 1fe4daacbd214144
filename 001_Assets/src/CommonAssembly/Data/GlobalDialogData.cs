using UnityEngine;

[System.Serializable]
[JsonDataWrapper]
public class GlobalDialogData : GlobalCommonDialogData
{
    private static GlobalDialogData _instance = null;
    public static GlobalDialogData instance {
        get {
            if( _instance == null){
                _instance = JsonManager.GetJsonData(typeof(GlobalDialogData)) as GlobalDialogData;
            }
            return(_instance);
        }
    }

    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  FacebookAlreadySetDialog        = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  FacebookLinkNotExistDialog      = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  FacebookLinkingErrorDialog      = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  FacebookLookupErrorDialog       = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  InboxLeaderboardDataError       = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  LoginAccountAlreadyExistsDialog = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  LoginAnonymousFailureDialog     = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  LoginBadCredentialsDialog       = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  LoginBadUsernameDialog          = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  LoginFacebookCanceledDialog     = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  NewVersionRequired              = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  SwapIsSkierErrorDialog          = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  SyncBadCodeDialog               = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  SyncBadConnectionDialog         = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  SyncCreateCodeErrorDialog       = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  SyncSameAccountDialog           = 0;
    [RequireType( typeof( JsonToMonoEntry ) )]  public ManagedEntryRef  TellalixLink                    = 0;
}
