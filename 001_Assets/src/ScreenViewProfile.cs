using UnityEngine;
using SharedGameData;

/// <summary>
/// View the player's profile.
/// </summary>
[AddComponentMenu("")]
public class ScreenViewProfile : PoolScreen
{
    #region properties
    /// <summary>
    /// Back button required to not soft lock.
    /// </summary>
    [RequiredField]
    public QUALARAButton buttonBack;

    /// <summary>
    /// Lists the player's XP.
    /// </summary>
    [RequiredField]
    public QUALARAText text_XP;

    /// <summary>
    /// Lists the player's win/loss record.
    /// </summary>
    [RequiredField]
    public QUALARAText text_gamesWon;

    /// <summary>
    /// Lists the player's win/loss record.
    /// </summary>
    [RequiredField]
    public QUALARAText text_gamesLost;

    /// <summary>
    /// Lists the player's win/loss record for tournaments.
    /// </summary>
    [RequiredField]
    public QUALARAText text_tournamentsWon;

    /// <summary>
    /// Lists the player's win/loss record for tournaments.
    /// </summary>
    [RequiredField]
    public QUALARAText text_tournamentsLost;
    #endregion // properties

    /// <summary>
    /// Initializes a new instance of the <see cref="ScreenViewProfile"/> class.
    /// </summary>
    public ScreenViewProfile() : base()
    {
    }

    /// <summary>
    /// Subscribe to button callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
        this.buttonBack.clickCallback += this.BackToMain;
        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Profile_Loading);
    }

    /// <summary>
    /// Unsubscribe from button callbacks.
    /// </summary>
    public override void OnDespawn()
    {
        this.buttonBack.clickCallback -= this.BackToMain;
    }

    /// <summary>
    /// Fills out the UI with the profile information.
    /// </summary>
    private void FillOutProfile()
    {
        this.text_XP.SetUnlocalizedText(BaseGame.MySecureProfileData.xp.ToString());
        this.text_gamesWon.SetUnlocalizedText(BaseGame.MySecureProfileData.gamesWon.ToString());
        this.text_gamesLost.SetUnlocalizedText(BaseGame.MySecureProfileData.gamesLost.ToString());
        this.text_tournamentsWon.SetUnlocalizedText(BaseGame.MySecureProfileData.tournamentsWon.ToString());
        this.text_tournamentsLost.SetUnlocalizedText(BaseGame.MySecureProfileData.tournamentsLost.ToString());
    }

    /// <summary>
    /// Callback from successfully loading the secure profile data.
    /// </summary>
    private void LoadSecureProfileDataSuccessful()
    {
        GeneratedPlugin.DebugLog("got SecureProfileData");
        this.FillOutProfile();

        BaseScreenProgressIndicator.Hide();
    }

    /// <summary>
    /// Callback from failing to load the secure profile data.
    /// </summary>
    private void LoadSecureProfileDataFailed(string error)
    {
        BaseScreenProgressIndicator.Hide();
        GeneratedPlugin.DebugLog("failed to load secure profile data: " + error);
    }

    /// <summary>
    /// Return to the main screen.
    /// </summary>
    private void BackToMain()
    {
        ScreenStack.BackButtonClicked();
    }
}
