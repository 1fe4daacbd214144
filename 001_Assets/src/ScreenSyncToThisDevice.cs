using System;
using UnityEngine;

/// <summary>
/// ScreenSyncToThisDevice
/// </summary>
[AddComponentMenu("")]
public class ScreenSyncToThisDevice : PoolScreen
{
    #region properties
    public GameObject panel_showFacebook;
    public GameObject panel_hideFacebook;
    public QUALARAButton button_facebook;
    public QUALARATextInputField field_manual;
    public QUALARAButton button_manual;
    public QUALARAButton button_back;
    #endregion // properties

    /// <summary>
    /// Creates a new instance of the <see cref="ScreenSyncToThisDevice"/> class.
    /// </summary>
    public ScreenSyncToThisDevice() : base()
    {
    }

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
        this.button_facebook.clickCallback += this.FacebookLogIn;
        this.field_manual.SetText(string.Empty);
        this.button_manual.clickCallback += this.ManualLogIn;
        this.button_back.clickCallback += this.Back;

        bool isFacebook = (BaseGame.instance != null) &&
                          (BaseGame.MySecureProfileData != null) &&
                          (!string.IsNullOrEmpty(BaseGame.MySecureProfileData.facebookId));

        this.panel_showFacebook.SetActive(isFacebook);
        this.panel_hideFacebook.SetActive(!isFacebook);
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
        this.button_facebook.clickCallback -= this.FacebookLogIn;
        this.button_manual.clickCallback -= this.ManualLogIn;
        this.button_back.clickCallback -= this.Back;
    }

    /// <summary>
    /// Logs into facebook.
    /// </summary>
    private void FacebookLogIn()
    {
        if (!FacebookManager.IsLoggedIn)
        {
            FacebookManager.LogIn(
                string.Empty,
                () => { ScreenSyncToThisDevice.CheckForValidFacebookAccount(); },
                () => { GeneratedPlugin.DebugLogWarning("Facebook login cancelled or unknown error."); });
        }
        else
        {
            ScreenSyncToThisDevice.CheckForValidFacebookAccount();
        }
    }

    /// <summary>
    /// Checks if the key is a valid linked account.
    /// </summary>
    private static void CheckForValidFacebookAccount()
    {
        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Facebook_LookUpAccount);

        if ((BaseGame.instance == null) ||
            (BaseGame.MyClient == null))
        {
            DALVEROAccountManager.LoginSuccess += ScreenSyncToThisDevice.AnonymousLoginSuccessful;
            DALVEROAccountManager.LoginFailed += ScreenSyncToThisDevice.AnonymousLoginFailed;
            DALVEROAccountManager.LoginAnonymous();
        }
        else
        {
            ScreenSyncToThisDevice.SendRegistrationMessage(BaseGame.MyClient);
        }
    }

    /// <summary>
    /// Handler for when we successfully log into an anonymous account.
    /// </summary>
    private static void AnonymousLoginSuccessful(PlayerIOClient.Client client, LoginType loginType)
    {
        ScreenSyncToThisDevice.CleanupAnonymousLogin();
        ScreenSyncToThisDevice.SendRegistrationMessage(client);
    }

    /// <summary>
    /// Handler for when we fail to log into an anonymous account.
    /// </summary>
    private static void AnonymousLoginFailed(LoginErrorCode errorCode, string errorMessage)
    {
        ScreenSyncToThisDevice.CleanupAnonymousLogin();
        BaseScreenProgressIndicator.Hide();
        GeneratedPlugin.DebugLogError("Failed to log in to anonymous account to lookup facebook account: " + errorMessage);
        Dialog.DoDialog(GlobalDialogData.instance.FacebookLookupErrorDialog);
    }

    /// <summary>
    /// Cleans up after we log into an anonymous account.
    /// </summary>
    private static void CleanupAnonymousLogin()
    {
        DALVEROAccountManager.LoginSuccess -= ScreenSyncToThisDevice.AnonymousLoginSuccessful;
        DALVEROAccountManager.LoginFailed -= ScreenSyncToThisDevice.AnonymousLoginFailed;
    }

    /// <summary>
    /// Sets up registration manager to accept a reply from login server about facebook status.
    /// </summary>
    /// <param name="client"></param>
    private static void SendRegistrationMessage(PlayerIOClient.Client client)
    {
        RegistrationManager.ReceiveResponse += ScreenSyncToThisDevice.ReceiveFacebookMessage;
        RegistrationManager.ResponseFailure += ScreenSyncToThisDevice.CancelFacebookMessage;

        RegistrationManager.Send(
            client,
            "LookupFacebook",
            new object[] { FacebookManager.AccessToken });
    }

    /// <summary>
    /// Reply from login server on the state of the facebook account.
    /// </summary>
    /// <param name="message">Message.</param>
    private static void ReceiveFacebookMessage(PlayerIOClient.Message message)
    {
        ScreenSyncToThisDevice.CleanupFacebookMessage();

        switch (message.Type)
        {
            case "AccountAlreadyExists":
                Game.ResetToFacebookLogin();
                break;

            case "AccountDoesNotExist":
                Dialog.DoDialog(GlobalDialogData.instance.FacebookLinkNotExistDialog);
                break;

            default:
                GeneratedPlugin.DebugLogError("Unrecognized registration facebook reply: " + message.Type);
                Dialog.DoDialog(GlobalDialogData.instance.FacebookLookupErrorDialog);
                break;
        }
    }

    /// <summary>
    /// Failed to send the facebook lookup message.
    /// </summary>
    private static void CancelFacebookMessage()
    {
        ScreenSyncToThisDevice.CleanupFacebookMessage();
        GeneratedPlugin.DebugLogError("Got failure from registration server for Facebook check.");
        Dialog.DoDialog(GlobalDialogData.instance.FacebookLookupErrorDialog);
    }

    /// <summary>
    /// Cleans up after we receive a facebook message.
    /// </summary>
    private static void CleanupFacebookMessage()
    {
        BaseScreenProgressIndicator.Hide();
        RegistrationManager.ReceiveResponse -= ScreenSyncToThisDevice.ReceiveFacebookMessage;
        RegistrationManager.ResponseFailure -= ScreenSyncToThisDevice.CancelFacebookMessage;
    }

    /// <summary>
    /// Logs into a manually entered username/password pair.
    /// </summary>
    private void ManualLogIn()
    {
        if (string.IsNullOrEmpty(this.field_manual.GetText()))
        {
            return;
        }

        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Sync_RedeemingShareCode);
        DALVEROAccountManager.RedeemShareCode(
            this.field_manual.GetText(),
            (username, password) =>
            {
                BaseScreenProgressIndicator.Hide();

                if (DALVEROAccountManager.SavedSimpleAccountName == username)
                {
                    Dialog.DoDialog(GlobalDialogData.instance.SyncSameAccountDialog);
                }
                else
                {
                    Game.ResetToSimpleLogin(username, password);
                }
            },
            (invalid, error) =>
            {
                BaseScreenProgressIndicator.Hide();
                GeneratedPlugin.DebugLogError("Could not redeem share code: " + error);
                if (invalid)
                {
                    Dialog.DoDialog(GlobalDialogData.instance.SyncBadCodeDialog);
                }
                else
                {
                    Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog);
                }
            });
    }

    /// <summary>
    /// Event handler for going back to main screen.
    /// </summary>
    private void Back()
    {
        ScreenStack.BackButtonClicked();
    }
}
