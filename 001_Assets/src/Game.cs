/*
 * Runs the client session from startup through login, and keeps values derived from the local
 * player's profile in step with a cache of other players' profiles. A static constructor hooks
 * profile, inventory and equipment events before any instance exists, and those handlers return
 * early or fall back while the inherited instance is null. After preseeding, the instance
 * subscribes to login results, then shows the login screen or logs in with the last account type.
 * A success refreshes the managers, checks the build version and routes onward, while each failure
 * code maps to a dialog. The static Reset methods unload the mountain, then log in again or log
 * out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using UnityEngine;
using SharedGameData;
using System.Collections;
using SimpleJSON;
using Utility;

public class Game : BaseGame
{
	/// <summary>
	/// Raised after the local player's profile update has been applied to stats, and only while
	/// logged in.
	/// </summary>
	public new static System.Action MySecureProfileUpdated;
    /// <summary>
    /// Raised with the user id and profile each time another player's profile is stored in the
    /// known-profile cache.
    /// </summary>
    public new static System.Action<string, SecureProfileData> OtherSecureProfileLoaded;

    /// <summary>
    /// Set only when auto-login falls back to anonymous login, and cleared at the start of each
    /// FinishPreseed.
    /// </summary>
    internal bool firstRun;
    
    /// <summary>
    /// True from a login success until logout; it gates pay vault stat refresh and owed-diamond
    /// checks, and decides whether ResetBase logs in again or logs out.
    /// </summary>
    private bool loggedIn;
    /// <summary>
    /// Static so it survives a reset; FinishPreseed reads it once and clears it to show the login
    /// screen instead of auto-logging in.
    /// </summary>
    private static bool wantLoginScreen;
    
    /// <summary>
    /// Subscribes the static handlers once per type load; each of them copes with there being no
    /// live instance.
    /// </summary>
    static Game()
    {
        SecureProfileDataManager.SecureProfileDataUpdated += UpdateSecureProfileData;
        InventoryManager.RefreshSuccess += UpdatePayVault;
        EquipmentManager.RefreshItemsSuccess += ItemsRefreshed;
    }
    
    /// <summary>
    /// Cache of other players' profiles keyed by user id, filled only by UpdateSecureProfileData;
    /// the local player is never stored here.
    /// </summary>
    private Dictionary<string, SecureProfileData> knownProfiles = new Dictionary<string, SecureProfileData>();
    /// <summary>
    /// Returns the live cache when an instance exists; otherwise it returns a fresh empty
    /// dictionary, so anything written through it then is discarded.
    /// </summary>
    public static Dictionary<string, SecureProfileData> KnownProfiles
    {
        get
        {
            Dictionary<string, SecureProfileData> currentProfiles = null;
            if (instance != null)
            {
                currentProfiles = instance.knownProfiles;
            }
            if (currentProfiles == null)
            {
                currentProfiles = new Dictionary<string, SecureProfileData>();
            }
            return currentProfiles;
        }
    }
    
    /// <summary>
    /// Falls back to level 1 while the instance, profile or level table is unavailable, for example
    /// before login.
    /// </summary>
    public static int CurrentLevel
    {
        get
        {
            if (instance == null || MySecureProfileData == null || GameSettings == null || GameSettings.experienceToLevel == null)
            {
                return 1;
            }
            return MySecureProfileData.GetLevel(GameSettings.experienceToLevel);
        }
    }
    
    /// <summary>
    /// Persisted in PlayerPrefs as 1 or 0 so the flag survives restarts; any nonzero stored value
    /// reads as true.
    /// </summary>
    public static bool newLevelAchieved
    {
        get
        {
            return PlayerPrefs.GetInt("newLevelAchieved", 0) != 0;
        }
        set
        {
            PlayerPrefs.SetInt("newLevelAchieved", value ? 1 : 0);
        }
    }
    
    /// <summary>
    /// League index computed from the profile and the default league boundaries; 0 until the
    /// instance, settings and profile all exist.
    /// </summary>
    public static int CurrentLeague
    {
        get
        {
            if (instance == null || GameSettings == null || MySecureProfileData == null)
            {
                return 0;
            }
            return MySecureProfileData.GetLeague(GameSettings.defaultLeagueBoundaries);
        }
    }

    /// <summary>
    /// Groups league indices in threes: 0 to 2 are Bronze, 3 to 5 Silver, and 6 or more Gold;
    /// negative leagues also return Bronze.
    /// </summary>
    public static LeagueMajorComponent GetLeagueMajorComponent(int league)
    {
        if (league < 3)
        {
            return LeagueMajorComponent.Bronze;
        }
        if (league < 6)
        {
            return LeagueMajorComponent.Silver;
        }
        return LeagueMajorComponent.Gold;
    }

    /// <summary>
    /// Counts down within each group of three: league 0 gives 2, 1 gives 1, 2 gives 0, and 3 gives
    /// 2 again. Negative leagues give 2, and leagues above 9 give 0.
    /// </summary>
    public static int GetLeagueMinorComponent(int league)
    {
        if (league < 0)
        {
            return 2;
        }
        if (league > 9)
        {
            return 0;
        }
        return 2 - (league % 3);
    }

    /// <summary>
    /// Clamps the league into the array: a negative league gives the first entry and one past the
    /// end gives the last, so league 7 with five strings returns strings[4]. A null or empty array
    /// returns null.
    /// </summary>
    public static ManagedEntryRef GetLeagueString(int league, ManagedEntryRef[] strings)
    {
        if (strings != null && strings.Length > 0)
        {
            if (league < 0)
            {
                return strings[0];
            }
            if (league < strings.Length)
            {
                return strings[league];
            }
            return strings[strings.Length - 1];
        }
        return null;
    }
    
    /// <summary>
    /// Null until the localized string data is loaded, so callers must handle a null name.
    /// </summary>
    public static ManagedEntryRef CurrentLeagueName
    {
        get
        {
            if (GlobalLocalizedStringData.instance != null)
            {
                return GetLeagueString(CurrentLeague, GlobalLocalizedStringData.instance.League_Names);
            }
            return null;
        }
    }
    
    public static ManagedEntryRef CurrentShortLeagueName
    {
        get
        {
            if (GlobalLocalizedStringData.instance != null)
            {
                return GetLeagueString(CurrentLeague, GlobalLocalizedStringData.instance.League_ShortNames);
            }
            return null;
        }
    }

    /// <summary>
    /// Both experience properties return 1 when the instance, settings, a non-empty level table or
    /// the profile is missing.
    /// </summary>
    public static int ExperienceForPreviousLevel
    {
        get
        {
            if (instance == null || GameSettings == null || GameSettings.experienceToLevel == null || GameSettings.experienceToLevel.Length == 0)
            {
                return 1;
            }
            if (MySecureProfileData == null)
            {
                return 1;
            }
            return MySecureProfileData.GetExperienceForPreviousLevel(GameSettings.experienceToLevel);
        }
    }

    public static int ExperienceForNextLevel
    {
        get
        {
            if (instance == null || GameSettings == null || GameSettings.experienceToLevel == null || GameSettings.experienceToLevel.Length == 0)
            {
                return 1;
            }
            if (MySecureProfileData == null)
            {
                return 1;
            }
            return MySecureProfileData.GetExperienceForNextLevel(GameSettings.experienceToLevel);
        }
    }

    /// <summary>
    /// With no settings this returns 1, but with settings and no profile it returns the configured
    /// minimum Elo instead.
    /// </summary>
    public static double EloForNextLeague
    {
        get
        {
            if (instance == null || GameSettings == null || GameSettings.defaultLeagueBoundaries == null)
            {
                return 1;
            }
            if (MySecureProfileData == null)
            {
                return GameSettings.minimumElo;
            }
            return MySecureProfileData.GetEloForNextLeague(GameSettings.minimumElo, GameSettings.defaultLeagueBoundaries);
        }
    }

    public static double EloForPreviousLeague
    {
        get
        {
            if (instance == null || GameSettings == null || GameSettings.defaultLeagueBoundaries == null)
            {
                return 1;
            }
            if (MySecureProfileData == null)
            {
                return GameSettings.minimumElo;
            }
            return MySecureProfileData.GetEloForPreviousLeague(GameSettings.minimumElo, GameSettings.defaultLeagueBoundaries);
        }
    }
    
    /// <summary>
    /// Unlike the guarded properties above, these read MySecureProfileData directly and require a
    /// loaded profile.
    /// </summary>
    public static StatData MyStats
    {
        get
        {
            return MySecureProfileData.stats;
        }
    }
    
    public static int MyStatPoints
    {
        get
        {
            return MySecureProfileData.statPoints;
        }
        set
        {
            MySecureProfileData.statPoints = value;
        }
    }
    
    /// <summary>
    /// Keeps the pool object alive across scene loads and hooks logout before Facebook setup. It
    /// then replaces the scene's main camera, if there is one, with one spawned from the pool.
    /// </summary>
    protected override void Startup()
    {
        DontDestroyOnLoad(Pool.instance.gameObject);
        LoggingOut += OnLogOut;
        SetupFacebook();
        if (Camera.main != null)
        {
            GameObject.Destroy(Camera.main.gameObject);
        }
        PoolObject.Spawn("Main Camera");
    }
    
    /// <summary>
    /// Initializes the Facebook manager. When a portrait alpha texture is configured, it hands that
    /// texture and its size to the profile manager; otherwise the profile manager's current values
    /// stay.
    /// </summary>
    private void SetupFacebook()
    {
        FacebookManager.Init();
        Texture2D defaultAlpha = null;
        if (GlobalOptions.instance != null)
        {
            var asset = GlobalOptions.instance.portraitAlphaTexture.Get<QUALARATextureAsset>();
            if (asset != null)
            {
                // The texture comes from the asset's material, and a main texture that is not a
                // Texture2D leaves defaultAlpha null.
                defaultAlpha = asset.mat.mainTexture as Texture2D;
            }
        }
        if (defaultAlpha != null)
        {
            FacebookProfileManager.AlphaTexture = defaultAlpha;
            FacebookProfileManager.ImageWidth = defaultAlpha.width;
            FacebookProfileManager.ImageHeight = defaultAlpha.height;
        }
    }

    /// <summary>
    /// Clearing the flag makes the next ResetBase call AutoLogin instead of Logout.
    /// </summary>
    private void OnLogOut()
    {
        loggedIn = false;
        PreserveOnLoad.ClearForLogOut();
    }
    
    /// <summary>
    /// Empty override, so no preloader screen is spawned during unload.
    /// </summary>
    protected override void SpawnPreloaderScreenForUnload()
    {
    }
    
    private void OnEnable()
    {
        SecureProfileDataManager.SecureProfileDataUpdated += CheckForOwedDiamonds;
    }

    /// <summary>
    /// Besides the owed-diamond hook, this also removes the login handlers added in FinishPreseed
    /// and the logout handler added in Startup.
    /// </summary>
    private void OnDisable()
    {
        SecureProfileDataManager.SecureProfileDataUpdated -= CheckForOwedDiamonds;
        LoginManager.LoginSuccess -= LoginSuccess;
        LoginManager.LoginFailed -= LoginFailed;
        LoggingOut -= OnLogOut;
    }

    protected override void FinishPreseed()
    {
        base.FinishPreseed();

        // Login handlers are attached before AutoLogin starts a login, so its result reaches
        // LoginSuccess or LoginFailed.
        LoginManager.LoginSuccess += LoginSuccess;
        LoginManager.LoginFailed += LoginFailed;
        firstRun = false;
        if (wantLoginScreen)
        {
            wantLoginScreen = false;
            ScreenStack.ResetToState(GlobalOptions.instance.loginUIState);
        }
        else
        {
            AutoLogin();
        }

        // Spawns and immediately despawns each managed sound entry through the pool. A missing
        // entry table only logs, because login has already been started.
        var managedSoundEntries = JsonManager.GetManagedEntries<PoolSoundEntry>();
        if (managedSoundEntries == null)
        {
            Debug.Log("missing sound entries");
            return;
        }
        foreach (var kv in managedSoundEntries)
        {
            var fsoundEntry = kv.Value;
            var soundObject = PoolSound.Spawn(fsoundEntry, SoundGroupType.SFX);
            soundObject.Despawn();
        }
    }

    /// <summary>
    /// Picks the login path from the last account type. Facebook waits for the SDK to initialize,
    /// and any other unlisted value is treated as a first run with an anonymous login.
    /// </summary>
    private void AutoLogin()
    {
        LevelManager.AllowSwitching();
        switch (LoginManager.LastAccountType)
        {
            default:
                firstRun = true;
                LoginManager.LoginAnonymous();
                break;
            case LoginType.Simple:
                LoginManager.LoginSimple();
                break;
            case LoginType.Facebook:
                StartCoroutine(LoginFacebookDelayed());
                break;
        }
    }
    
    /// <summary>
    /// Polls once per frame with no timeout, so the login starts only after initialization
    /// completes.
    /// </summary>
    private IEnumerator LoginFacebookDelayed()
    {
        while(!FacebookManager.IsInitialized)
        {
            yield return 0;
        }
        LoginManager.LoginFacebook();
    }

    /// <summary>
    /// Order matters: the display name and culture come from the profile first, and loggedIn is set
    /// before RefreshMyStats so the pay vault is included. The version check then takes priority;
    /// otherwise anonymous logins start the level at once, while account logins register for push,
    /// load Facebook data and wait for the mountain.
    /// </summary>
    private void LoginSuccess(LoginType loginType)
    {
        if (MySecureProfileData != null)
        {
            MyUserName = MySecureProfileData.displayName;
            LocaleManager.AssignCountryCulture(MySecureProfileData.countryId);
            LocaleManager.PrintCulturesShort();
        }
        loggedIn = true;
        GeneratedPlugin.DebugLog("Login Success!");
        CheckForOwedDiamonds();
        RefreshMyStats();
        InventoryManager.Init();
        EquipmentManager.RefreshItems();
        MailManager.Refresh();
        CompetitionManager.RefreshCompetition();
        // Shows the forced-update dialog when the build version is not greater than the configured
        // one. For example, build 1.2 against 1.2.1 compares 1=1 and 2=2, then lengths 2<3 give
        // -1, so the dialog appears.
        if (GameSettings != null && CompareVersions(GeneratedBuildData.build.bundleVersion, GameSettings.androidVersionId) <= 0)
        {
            GeneratedPlugin.DebugLog("version id: " + GameSettings.androidVersionId);
            Dialog.DoDialog(GlobalDialogData.instance.NewVersionRequired, delegate { ForceAndroidUpdate(); });
        }
        else if (loginType == LoginType.Anonymous)
        {
            // just go!
            LevelManager.StartLevel();
        }
        else
        {
            PushManager.RegisterForPushNotifications(MyUserId);
            if (loginType == LoginType.Facebook && MySecureProfileData != null)
            {
                InitializeFacebook();
            }
            StartCoroutine(WaitForMountain());
        }
    }

    /// <summary>
    /// Splits on dots and parses each part, and a part that does not parse becomes -1, so "1.x"
    /// yields [1, -1].
    /// </summary>
    private int [] SplitVersion(string a)
    {
        var splitIndices = a.Split('.');
        if (splitIndices == null)
        {
            return new int[0];
        }
        var result = new int[splitIndices.Length];
        for (int i = 0; i < splitIndices.Length; ++i)
        {
            if (!int.TryParse(splitIndices[i], out result[i]))
            {
                result[i] = -1;
            }
        }
        return result;
    }

    /// <summary>
    /// Compares numerically part by part, so 1.10 is greater than 1.9. When all shared parts match,
    /// the longer version wins: 2.0.1 against 2.0 returns 1.
    /// </summary>
    private int CompareVersions(string a, string b)
    {
        var left = SplitVersion(a);
        var right = SplitVersion(b);
        for (int i = 0; i < left.Length && i < right.Length; ++i)
        {
            var result = left[i].CompareTo(right[i]);
            if (result != 0)
            {
                return result;
            }
        }
        // Compare which array ended first
        return left.Length.CompareTo(right.Length);
    }

    /// <summary>
    /// Requires an instance and a linked Facebook id. The friend list is fetched only while
    /// FacebookProfileManager.Friends is null; the ids are joined with ';' and sent as
    /// LookupFriends, and a FoundFriends reply's ';'-separated player ids go to
    /// LeaderboardQueryManager.SetFriends. The local portrait load starts on every call.
    /// </summary>
    public static void InitializeFacebook()
    {
        if (instance == null) { return; }
        if (MySecureProfileData == null) { return; }
        if (string.IsNullOrEmpty(MySecureProfileData.facebookId)) { return; }

        if (FacebookProfileManager.Friends == null)
        {
            FacebookProfileManager.GetFriends(facebookProfiles => 
        {
            var facebookIds = new List<string>();
            // Caps the number of ids sent to the server at PLAYERIO_MAX_ITEMS_TO_LOAD.
            for (int i = 0; i < facebookProfiles.Count && i < PLAYERIO_MAX_ITEMS_TO_LOAD; ++i)
                {
                    facebookIds.Add(facebookProfiles[i].id);
                }
            var csvFacebookIds = string.Join(";", facebookIds.ToArray());
            LobbyManager.Send(delegate(Message message) 
            {
                if (message.Type != "FoundFriends")
                {
                    GeneratedPlugin.DebugLogError("Failed to load facebook friend playerIds: got message type " + message.Type);
                }
                else
                {
                    var csvFriends = message.GetString(0);
                    var friends = csvFriends.Split(';');
                    var friendsList = new List<string>(friends);
                    LeaderboardQueryManager.SetFriends(friendsList);
                }

            }, delegate
            {
                GeneratedPlugin.DebugLogError("Failed to load facebook friend playerIds on server.");
            }, "LookupFriends", csvFacebookIds);
        }, delegate
        {
            GeneratedPlugin.DebugLogError("Failed to load facebook friends.");
        });
        }

        if (!string.IsNullOrEmpty(MySecureProfileData.facebookId))
        {
            var profile = FacebookProfileManager.GetProfile(MySecureProfileData.facebookId, MySecureProfileData.displayName);
            FacebookProfileManager.LoadImage(profile);
        }
    }

    /// <summary>
    /// Checks once per frame until the mountain is loaded and the local portrait is no longer
    /// loading, then resets to the startup UI and deactivates the preloader.
    /// </summary>
    private IEnumerator WaitForMountain()
    {
        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Mountain_Loading);
        while(!LevelManager.MountainLoaded || IsLoadingMyImage())
        {
            yield return 0;
        }

        BaseScreenProgressIndicator.Hide();
        ScreenStack.ResetToState(GlobalOptions.instance.startupUIState);
        if (Preloader.instance != null)
        {
            Preloader.instance.Deactivate();
        }
    }

    /// <summary>
    /// Returns false for players without a Facebook id; otherwise it reports the portrait's loading
    /// state. Requires a loaded profile.
    /// </summary>
    private bool IsLoadingMyImage()
    {
        var isLoading = false;
        if (!string.IsNullOrEmpty(MySecureProfileData.facebookId))
        {
            var profile = FacebookProfileManager.GetProfile(MySecureProfileData.facebookId, MySecureProfileData.displayName);
            isLoading = profile.isLoading;
        }
        return isLoading;
    }

    /// <summary>
    /// Anonymous failures always offer a retry. For account logins, newRegistration mostly decides
    /// the response: during registration errors lead back to the login page, while for existing
    /// accounts they offer a retry or another login method. RefreshFailure ignores newRegistration
    /// and retries the refresh.
    /// </summary>
    private void LoginFailed(LoginType loginType, bool newRegistration, LoginErrorCode errorCode, string errorMessage)
    {
        GeneratedPlugin.DebugLogError(String.Format("Failed to login due to error: loginType={0} newRegistration={1} errorCode={2} errorMessage={3}", loginType, newRegistration, errorCode, errorMessage));
        if (loginType == LoginType.Anonymous)
        {
            Dialog.DoDialog(GlobalDialogData.instance.LoginAnonymousFailureDialog, delegate { RetryAnonymous(); });
        }
        else
        {
            switch (errorCode)
            {
                case LoginErrorCode.AccountAlreadyExists:
                    if (newRegistration)
                    {
                        // The dialog gets two callbacks: one returns to the login page, the other
                        // logs in to the existing Facebook account.
                        Dialog.DoDialog(GlobalDialogData.instance.LoginAccountAlreadyExistsDialog, delegate { SwitchToLoginPage(); }, delegate { LoginToExistingFacebook(); });
                    }
                    else
                    {
                        GeneratedPlugin.DebugLogError("Account already exists without new registration?");
                        Dialog.DoDialog(GlobalDialogData.instance.LoginAccountErrorDialog, delegate { RetryLogin(); });
                    }

                    break;
                case LoginErrorCode.BadUsername:
                    if (newRegistration)
                    {
                        Dialog.DoDialog(GlobalDialogData.instance.LoginBadUsernameDialog, delegate { SwitchToLoginPage(); });
                    }
                    else
                    {
                        GeneratedPlugin.DebugLogError("Bad username on login?");
                        Dialog.DoDialog(GlobalDialogData.instance.LoginAccountErrorDialog, delegate { RetryLogin(); });
                    }

                    break;
                case LoginErrorCode.BadCredentials:
                    if (newRegistration)
                    {
                        GeneratedPlugin.DebugLogError("Bad credentials on new registration?");
                        SwitchToLoginPage();
                    }
                    else
                    {
                        Dialog.DoDialog(GlobalDialogData.instance.LoginBadCredentialsDialog, delegate { SwitchToLoginPage(); }, delegate { RetryLogin(); });
                    }

                    break;
                case LoginErrorCode.UserCanceled:
                    if (newRegistration)
                    {
                        SwitchToLoginPage();
                    }
                    else
                    {
                        // Offers falling back to the simple account or trying Facebook again.
                        Dialog.DoDialog(GlobalDialogData.instance.LoginFacebookCanceledDialog, delegate { LoginToExistingSimple(); }, delegate { LoginToExistingFacebook(); });
                    }

                    break;
                case LoginErrorCode.RefreshFailure:
                    Dialog.DoDialog(GlobalDialogData.instance.LoginAccountErrorDialog, delegate { RetryRefresh(); });
                    break;
                default:
                    if (newRegistration)
                    {
                        Dialog.DoDialog(GlobalDialogData.instance.LoginAccountErrorDialog, delegate { SwitchToLoginPage(); });
                    }
                    else
                    {
                        Dialog.DoDialog(GlobalDialogData.instance.LoginAccountErrorDialog, delegate { RetryLogin(); });
                    }

                    break;
            }
        }
    }

    private void ForceIOSUpdate()
    {
        Application.OpenURL("https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_ITUNES_APP_ID&mt=8");
    }

    /// <summary>
    /// Opens the store listing; called from the version dialog in LoginSuccess.
    /// </summary>
    private void ForceAndroidUpdate()
    {
        Application.OpenURL("market://details?id=com.eldevo.summitx2");
    }

    private void RetryAnonymous()
    {
        LoginManager.LoginAnonymous();
    }
    
    private void SwitchToLoginPage()
    {
        ScreenStack.ResetToState(GlobalOptions.instance.loginUIState);
        if (Preloader.instance != null)
        {
            Preloader.instance.Deactivate();
        }
    }

    private void RetryLogin()
    {
        LoginManager.RetryLogin();
    }

    private void LoginToExistingSimple()
    {
        LoginManager.LoginSimple();
    }

    private void LoginToExistingFacebook()
    {
        LoginManager.LoginFacebook();
    }

    private void RetryRefresh()
    {
        LoginManager.Refresh();
    }

    /// <summary>
    /// Pay vault contents feed the stats only while logged in with a client pay vault, but
    /// equipment is refreshed whenever a profile exists.
    /// </summary>
    public static void RefreshMyStats()
    {
        if (instance != null && MySecureProfileData != null)
        {
            if (instance != null && instance.loggedIn && MyClient != null && MyClient.PayVault != null)
            {
                MySecureProfileData.stats.RefreshPayVault(MyClient.PayVault);
            }
            MySecureProfileData.RefreshEquipment();
        }
    }
    
    /// <summary>
    /// The local player's update refreshes stats and raises MySecureProfileUpdated only while
    /// logged in. Any other player's profile has its items resolved from store data before it
    /// replaces or adds its cache entry, so OtherSecureProfileLoaded listeners see loaded items.
    /// </summary>
    private static void UpdateSecureProfileData(string userId, SecureProfileData secureProfileData)
    {
        if (instance == null)
        {
            return;
        }
        if (userId == MyUserId)
        {
            if (instance.loggedIn)
            {
                RefreshMyStats();
                if (MySecureProfileUpdated != null)
                {
                    MySecureProfileUpdated();
                }
            }
        }
        else
        {
            secureProfileData.stats.LoadDBItems(EquipmentManager.StoreServerData);
            var profiles = KnownProfiles;
            if (profiles.ContainsKey(userId))
            {
                profiles[userId] = secureProfileData;
            }
            else
            {
                profiles.Add(userId, secureProfileData);
            }
            if (OtherSecureProfileLoaded != null)
            {
                OtherSecureProfileLoaded(userId, secureProfileData);
            }
        }
    }

    private static void UpdatePayVault()
    {
        RefreshMyStats();
    }

    /// <summary>
    /// Re-resolves the items of every cached profile against the newly refreshed store data.
    /// </summary>
    private static void ItemsRefreshed()
    {
        foreach (var kv in KnownProfiles)
        {
            kv.Value.stats.LoadDBItems(EquipmentManager.StoreServerData);
        }
    }

    /// <summary>
    /// Saves the credentials and sets the account type first, so AutoLogin takes the Simple path
    /// when it runs.
    /// </summary>
    public static void ResetToSimpleLogin(string username, string password)
    {
        DALVEROAccountManager.SavedSimpleAccountName = username;
        DALVEROAccountManager.SavedSimpleAccountPassword = password;

        LoginManager.LastAccountType = LoginType.Simple;
        Game.ResetBase();
    }

    public static void ResetToFacebookLogin()
    {
        LoginManager.LastAccountType = LoginType.Facebook;
        Game.ResetBase();
    }

    public static void ResetToLoginScreen()
    {
        // FinishPreseed reads this flag and clears it.
        wantLoginScreen = true;
        Game.ResetBase();
    }

    /// <summary>
    /// Unloads the current mountain, then logs in directly when an instance exists and nobody is
    /// logged in; otherwise, including when there is no instance, it logs out.
    /// </summary>
    private static void ResetBase()
    {
        if (LevelManager.instance != null)
        {
            LevelManager.instance.UnloadCurrentMountain();
        }
        if (instance != null && !instance.loggedIn)
        {
            instance.AutoLogin();
        }
        else
        {
            Logout();
        }
    }

    /// <summary>
    /// Event overload that reacts only to the local player's profile and only while logged in.
    /// </summary>
    private void CheckForOwedDiamonds(string playerId, SecureProfileData secureProfileData)
    {
        if (loggedIn && playerId == MyUserId)
        {
            CheckForOwedDiamonds();
        }
    }

    /// <summary>
    /// Contacts the lobby only when the profile shows deferred diamonds. A DiamondsUpdated reply
    /// refreshes the inventory, NothingToUpdate only logs, and any other reply is logged as an
    /// error.
    /// </summary>
    private void CheckForOwedDiamonds()
    {
        if (instance == null || MySecureProfileData == null)
        {
            return;
        }
        if (MySecureProfileData.deferredDiamonds > 0)
        {
            LobbyManager.Send(delegate(Message message) 
            {
                switch(message.Type)
                {
                    case "DiamondsUpdated":
                        var diamondsGiven = message.GetInt(0);
                        GeneratedPlugin.DebugLog("Gave player " + diamondsGiven + " more diamonds.");
                        InventoryManager.Refresh();
                        break;
                    case "NothingToUpdate":
                        GeneratedPlugin.DebugLog("No diamonds found left unowed on server.");
                        break;
                    default:
                        GeneratedPlugin.DebugLogError("Unrecognized response to check for owed diamonds: " + message.Type);
                        break;
                }
            }, delegate 
            {
                GeneratedPlugin.DebugLogError("Error asking lobby server to check for owed diamonds.");
            }, "CheckOwedDiamonds");
        }
    }
}
