/*
 * Shows how to sync this account to another device. A profile with a Facebook ID gets the Facebook
 * panel; any other profile asks the lobby for a share code and displays the code it returns.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenSyncFromThisDevice : PoolScreen
{
    public GameObject panel_showFacebook;
    public GameObject panel_hideFacebook;
    public QUALARAText text_code;
    public QUALARAButton button_back;

    public override void OnScreenSpawn()
    {
        button_back.clickCallback += Back;
     
        // Facebook access counts only when the game, the profile and a non-empty facebookId all
        // exist.
        bool hasFbAccess = BaseGame.instance != null && BaseGame.MySecureProfileData != null && !string.IsNullOrEmpty(BaseGame.MySecureProfileData.facebookId);
        panel_showFacebook.SetActive(hasFbAccess);
        panel_hideFacebook.SetActive(!hasFbAccess);
        // The code text starts blank and is filled only by a CodeCreated reply in ProcessMessage.
        text_code.SetUnlocalizedText("");

        if(!hasFbAccess)
        {
            BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Sync_CreatingShareCode);
            LobbyManager.Send(ProcessMessage, FailedToCreate, "CreateShareCode");
        }
    }
    
    public override void OnDespawn()
    {
        button_back.clickCallback -= Back;
    }

    void ProcessMessage(PlayerIOClient.Message message)
    {
        BaseScreenProgressIndicator.Hide();
        switch(message.Type)
        {
            // Any other reply type is logged and treated as a failure, which shows the error
            // dialog and goes back when it closes.
            default:
                GeneratedPlugin.DebugLogError("Unrecognized reply message type: " + message.Type);
                FailedToCreate();
                break;

            case "CodeCreated":
                text_code.SetUnlocalizedText(message.GetString(0));
                break;
        }
    }

    void FailedToCreate()
    {
        BaseScreenProgressIndicator.Hide();
        Dialog.DoDialog(GlobalDialogData.instance.SyncCreateCodeErrorDialog, Back);
    }

    void Back()
    {
        ScreenStack.BackButtonClicked();
    }
}
