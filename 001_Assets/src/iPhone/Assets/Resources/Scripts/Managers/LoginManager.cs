/*
 * Coordinates a multi-step sign-in. Each public login or register call first passes through
 * PrepareLogin. PrepareLogin refuses overlapping attempts, records the request in the next*
 * fields, clears five completion flags, subscribes to events from several managers and starts a
 * timeout; the account call follows. When the account call succeeds, SuccessfulLogin copies next*
 * into last* and starts two branches that run side by side: player object, then initialization
 * connect, then inventory refresh plus secure profile; and tuning data, then remote sync.
 * CheckForAllThreadsComplete raises LoginSuccess once all five flags are true. Any failure event,
 * or the timeout, goes through DoFailure and CancelLogin, which unsubscribe and cancel every
 * manager before LoginFailed is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class LoginManager
{
	/// <summary>
	/// Seconds the TimeoutLogin coroutine waits before failing an attempt that is still pending.
	/// </summary>
	private const float loginTimeoutSeconds = 50;

	public delegate void FailureCallback(LoginType loginType, bool newRegistration, LoginErrorCode errorCode, string errorMessage);
	public delegate void SuccessCallback(LoginType loginType);
	public static event SuccessCallback LoginSuccess;
	public static event FailureCallback LoginFailed;
	
	public static LoginType LastAccountType
	{
		// Stored in PlayerPrefs as an int, so it survives restarts; when the key is absent it
		// reads as Anonymous.
		get { return (LoginType)PlayerPrefs.GetInt("last-account-type", (int)(LoginType.Anonymous)); }
   		set { PlayerPrefs.SetInt("last-account-type", (int)value); }
	}

	/// <summary>
	/// Completion flags for the parallel branches. All five must be true before
	/// CheckForAllThreadsComplete reports success, and both PrepareLogin and SuccessfulLogin reset
	/// them.
	/// </summary>
	private static bool isThread1Done_A;
	private static bool isThread1Done_B;
	private static bool isThread3Done;
	private static bool isThread2Done_A;
	private static bool isThread2Done_B;
	/// <summary>
	/// Token of the newest TimeoutLogin coroutine; replacing or nulling it disarms any older
	/// coroutine still waiting.
	/// </summary>
	private static object timeoutIdentity;
	/// <summary>
	/// AccountFailure until the account step succeeds, then RefreshFailure, so a timeout reports
	/// which stage it stalled in.
	/// </summary>
	private static LoginErrorCode timeoutErrorCode = LoginErrorCode.AccountFailure;
	/// <summary>
	/// Token of the pending secure profile request; its callbacks act only while this still matches
	/// the token they captured.
	/// </summary>
	private static object secureProfileDataOperationIdentity;

	/// <summary>
	/// next* hold the attempt in progress; SuccessfulLogin copies them into last* so Refresh can
	/// replay them later.
	/// </summary>
	private static LoginType nextLoginType;
	private static bool nextRegistering;
	private static Dictionary<string, string> nextUpdatedPlayerData;
	private static Dictionary<string, string> nextInitializationData;
	private static LoginType lastLoginType;
	private static bool lastRegistering;
	private static Dictionary<string, string> lastUpdatedPlayerData;
	private static Dictionary<string, string> lastInitializationData;

	/// <summary>
	/// Takes the parent folder of the project path and strips everything above it, e.g. "/a/b/c"
	/// gives "/a/b", then "/a/" is removed, leaving "b".
	/// </summary>
	public static string GetProjectDirName()
	{
		string dirName = System.IO.Path.GetDirectoryName(Util.GetProjectPath());
		dirName = dirName.Replace(System.IO.Path.GetDirectoryName(dirName) + "/",string.Empty);
		return dirName;
	}
	public static bool isNewlyLoggedIn = false;
	private static bool isActive = false;
	public static bool IsActive ()
	{	
		return isActive;
	}
	public static string LiveKey
	{
		get
		{
			// Each key is a fixed prefix followed by the project folder name from
			// GetProjectDirName.
			return "Yahoo! Live Token "+GetProjectDirName();
		}
	}
	
	public static string DevKey
	{
		get
		{
			return "Yahoo! Dev Token "+GetProjectDirName();
		}
	}
	
	public static string QAKey
	{
		get
		{
			return "Yahoo! QA Token "+GetProjectDirName();
		}
	}
	
	public static void LoginAnonymous()
	{
		if(!PrepareLogin(LoginType.Anonymous, false, null, null))
		{
			return;
		}

		DALVEROAccountManager.LoginAnonymous();
	}

	public static void RegisterSimple(string displayName, Dictionary<string, string> initializationData = null)
	{
		// The copy is made before "DisplayName" is added, so the caller's dictionary is never
		// changed.
		if(null == initializationData) // Never pass in null initialization data to everything else
			initializationData = new Dictionary<string, string>();
		else // Also shallow-copy it so we don't modify the dictionary originally passed in
			initializationData = new Dictionary<string, string>(initializationData);

		initializationData ["DisplayName"] = displayName;

		if(!PrepareLogin(LoginType.Simple, true, null, initializationData))
		{
			return;
		}

		DALVEROAccountManager.RegisterSimple(displayName);
	}

	public static void LoginSimple(Dictionary<string, string> initializationData = null)
	{
		if(!PrepareLogin(LoginType.Simple, false, null, initializationData))
		{
			return;
		}

		DALVEROAccountManager.LoginSimple();
	}

	public static void RegisterFacebook(string displayName, string scope, Dictionary<string, string> initializationData = null)
	{
		if(null == initializationData) // Never pass in null initialization data to everything else
			initializationData = new Dictionary<string, string>();
		else // Also shallow-copy it so we don't modify the dictionary originally passed in
			initializationData = new Dictionary<string, string>(initializationData);
		
		initializationData ["DisplayName"] = displayName;

		if(!PrepareLogin(LoginType.Facebook, true, null, initializationData))
		{
			return;
		}

		DALVEROAccountManager.RegisterFacebook(displayName, scope);
	}

	public static void LoginFacebook(string scope = "", Dictionary<string, string> initializationData = null)
	{
		if(!PrepareLogin(LoginType.Facebook, false, null, initializationData))
		{
			return;
		}

		DALVEROAccountManager.LogInFacebook(scope);
	}
	
	/// <summary>
	/// Replays the type stored by the last PrepareLogin, which a failure leaves in place. A failed
	/// registration is retried as a plain login because only the Login* methods are called here,
	/// and the Yahoo case starts nothing.
	/// </summary>
	public static void RetryLogin(string facebookScope = "", Dictionary<string,string> initializationData = null)
	{
		switch(nextLoginType) {
		case LoginType.Anonymous: LoginAnonymous(); break;
		case LoginType.Simple: LoginSimple(initializationData); break;
		case LoginType.Facebook: LoginFacebook(facebookScope, initializationData); break;
		case LoginType.Yahoo: break;
		}
	}

	/// <summary>
	/// Reuses the existing client and the parameters of the last successful login, skipping the
	/// account step and rerunning only the data-loading stages. lastInitializationData already
	/// holds the credentials added on the first success.
	/// </summary>
	public static void Refresh()
	{
		if(null == BaseGame.MyClient)
		{
			GeneratedPlugin.DebugLogError("You must already be logged in to refresh login.");
			return;
		}

		if(!PrepareLogin(lastLoginType, lastRegistering, lastUpdatedPlayerData, lastInitializationData))
		{
			return;
		}

		SuccessfulLogin();
	}

	/// <summary>
	/// Returns false and changes nothing while another attempt is active. That guard also keeps the
	/// static event handlers from being subscribed twice, because every active attempt ends in
	/// CleanupCallbacks, either on completion or through CancelLogin.
	/// </summary>
	private static bool PrepareLogin(LoginType loginType, bool registering, Dictionary<string,string> updatedPlayerData, Dictionary<string, string>initializationData)
	{
		if(isActive)
		{
			GeneratedPlugin.DebugLogWarning("Attempted to Login() while previous attempt was in progress, ignoring duplicate request.");
			return false;
		}

		// Clear out all facebook data unless we are logging in or registering via facebook
		if(loginType != LoginType.Facebook)
		{
			FacebookProfileManager.Clear();
		}

		isActive = true;
		isNewlyLoggedIn = true;
		nextLoginType = loginType;
		nextRegistering = registering;
		nextUpdatedPlayerData = updatedPlayerData;
		nextInitializationData = initializationData;

		isThread1Done_A = false;
		isThread1Done_B = false;
		isThread3Done = false;
		isThread2Done_A = false;
		isThread2Done_B = false;

		// Subscriptions must exist before any manager is started, or an early success or failure
		// event would be missed.
		DALVEROAccountManager.LoginSuccess += DALVEROAccountLoginSuccessful;
		DALVEROAccountManager.LoginFailed += DALVEROAccountLoginFailed;
		RemoteSyncManager.SyncReady += RemoteSyncReady;
		RemoteSyncManager.SyncFailed += RemoteSyncFailed;
		MyPlayerObjectManager.LoadSuccess += LoadMyPlayerObjectSuccessful;
		MyPlayerObjectManager.LoadFailed += LoadMyPlayerObjectFailed;
		TuningDataManager.LoadSuccess += LoadTuningDataSuccessful;
		TuningDataManager.LoadFailed += LoadTuningDataFailed;
		InitializationManager.InitializationSuccess += InitializationSuccess;
		InitializationManager.InitializationFailed += InitializationFailed;
		InventoryManager.RefreshSuccess += InventoryRefreshSuccessful;
		InventoryManager.RefreshFailed += InventoryRefreshFailed;

		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Login_Status_LoggingIn);
		// The coroutine runs synchronously until its first yield, so timeoutIdentity and
		// timeoutErrorCode are set before PrepareLogin returns.
		BaseGame.instance.StartCoroutine(TimeoutLogin());

		return true;
	}

	private static IEnumerator TimeoutLogin()
	{
		object currentTimeoutIdentity = new object();
		timeoutIdentity = currentTimeoutIdentity;

		timeoutErrorCode = LoginErrorCode.AccountFailure;

		yield return new WaitForSeconds(loginTimeoutSeconds);

		// Only fires if no newer attempt replaced the token and CancelLogin did not null it.
		if(timeoutIdentity == currentTimeoutIdentity)
		{
			DoFailure(timeoutErrorCode, "Login timed out after " + loginTimeoutSeconds + " seconds.");
		}
	}

	public static void CancelLogin()
	{
		// Does nothing when idle. Clearing isActive before anything else makes any later failure
		// callback or timeout a no-op in DoFailure.
		if(isActive == true)
		{
			timeoutIdentity = null;
			BaseScreenProgressIndicator.Hide();

			isActive = false;

			CleanupCallbacks();

			DALVEROAccountManager.CancelLogin();
			RemoteSyncManager.CancelSync();
			MyPlayerObjectManager.CancelOperation();
			TuningDataManager.CancelOperation();
			InitializationManager.Disconnect();
			InventoryManager.CancelRefresh();

			// Makes any in-flight secure profile callback ignore its result.
			secureProfileDataOperationIdentity = null;
		}
	}

	private static void DoFailure(LoginErrorCode errorCode, string errorMessage)
	{
		// Reports at most one failure per attempt. CancelLogin clears isActive, so a second
		// failing stage is dropped, while nextLoginType is still readable for the event.
		if(isActive == true)
		{
			CancelLogin();
			if (null != LoginFailed)
				LoginFailed(nextLoginType, nextRegistering, errorCode, errorMessage);
		}
	}

	private static void CleanupCallbacks()
	{
		DALVEROAccountManager.LoginSuccess -= DALVEROAccountLoginSuccessful;
		DALVEROAccountManager.LoginFailed -= DALVEROAccountLoginFailed;
		RemoteSyncManager.SyncReady -= RemoteSyncReady;
		RemoteSyncManager.SyncFailed -= RemoteSyncFailed;
		MyPlayerObjectManager.LoadSuccess -= LoadMyPlayerObjectSuccessful;
		MyPlayerObjectManager.LoadFailed -= LoadMyPlayerObjectFailed;
		TuningDataManager.LoadSuccess -= LoadTuningDataSuccessful;
		TuningDataManager.LoadFailed -= LoadTuningDataFailed;
		InitializationManager.InitializationSuccess -= InitializationSuccess;
		InitializationManager.InitializationFailed -= InitializationFailed;
		InventoryManager.RefreshSuccess -= InventoryRefreshSuccessful;
		InventoryManager.RefreshFailed -= InventoryRefreshFailed;
	}

	private static void DALVEROAccountLoginSuccessful(PlayerIOClient.Client client, LoginType loginType)
	{
		BaseGame.MyClient = client;
		BaseGame.MyUserId = client.ConnectUserId;
		BaseGame.IsAnonymousUser = loginType == LoginType.Anonymous;
		if (!BaseGame.IsAnonymousUser) {
			// Non-anonymous logins get the account name and password, plus the access token for
			// Facebook, added to the initialization data. The copy keeps the caller's dictionary
			// unchanged.
			if(null == nextInitializationData) // Never pass null to initialization
				nextInitializationData = new Dictionary<string, string>();
			else // But also, shallow-copy it so we don't modify the original
				nextInitializationData = new Dictionary<string, string>(nextInitializationData);


			nextInitializationData ["Username"] = DALVEROAccountManager.LastSimpleAccountName;
			nextInitializationData ["Password"] = DALVEROAccountManager.LastSimpleAccountPassword;

			if (loginType == LoginType.Facebook) {
				nextInitializationData ["FacebookAccessToken"] = FacebookManager.AccessToken;
			}
		}

		SuccessfulLogin();
	}

	private static void DALVEROAccountLoginFailed(LoginErrorCode errorCode, string errorMessage)
	{
		DoFailure(errorCode, errorMessage);
	}

	/// <summary>
	/// Shared by a fresh login, reached from the account success handler, and by Refresh. It ends
	/// the account stage, so later timeouts report RefreshFailure.
	/// </summary>
	private static void SuccessfulLogin()
	{	
		timeoutErrorCode = LoginErrorCode.RefreshFailure;
		lastLoginType = nextLoginType;
		lastRegistering = nextRegistering;
		lastUpdatedPlayerData = nextUpdatedPlayerData;
		lastInitializationData = nextInitializationData;
		// Registrations do not update the remembered account type here; CheckForAllThreadsComplete
		// writes it on full success regardless.
		if (!lastRegistering) {
			LastAccountType = lastLoginType;
		}
		
		isThread1Done_A = false;
		isThread1Done_B = false;
		isThread3Done = false;
		isThread2Done_A = false;
		isThread2Done_B = false;
		
		// Only when the debug option is enabled, both instances exist and the build is not a
		// release build is the multiplayer client pointed at the configured development endpoint.
		if((null != GlobalDebugOptions.instance) && GlobalDebugOptions.instance.DEBUG_USE_DEVELOPMENT_SERVER_ON_BUILDS && (null != GeneratedBuildData.instance) && (GeneratedBuildData.instance.type != BuildMode.release))
		{
			GeneratedPlugin.DebugLog("Connecting to DEV server.");
			BaseGame.MyClient.Multiplayer.DevelopmentServer = new PlayerIOClient.ServerEndpoint(GlobalDebugOptions.instance.DEBUG_DEVELOPMENT_SERVER_IP, 8184);
		}
		
		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Login_Status_Syncing);
		if (nextLoginType == LoginType.Yahoo)
		{
		}
		else if(LoginType.Anonymous == nextLoginType) // Anonymous doesn't have a myPlayerObject, or profileData, so special cased
		{
			// Anonymous users have no player object, so branch 1 counts as done and initialization
			// starts at once. For other types, initialization waits for
			// LoadMyPlayerObjectSuccessful.
			isThread1Done_A = true;
			isThread1Done_B = true;
			BaseGame.MyUserName = string.Empty;
			BaseGame.MySecureProfileData = null;
			
			InitializationManager.Connect(nextInitializationData);
		}
		else
			SplitThread1();
		
		// The tuning-data branch starts for every login type and leads to RemoteSync, which sets
		// isThread3Done.
		TuningDataManager.GetTuningData();
	}

	private static void SplitThread1 ()
	{
		MyPlayerObjectManager.GetMyPlayerObject(nextUpdatedPlayerData);
		if (nextLoginType == LoginType.Yahoo)
		{
		}
		else
		{
			// Flag 1B is marked done immediately after the player object request is issued, so
			// only the player object load is awaited in branch 1.
			isThread1Done_B = true;
			CheckForAllThreadsComplete();
		}
	}
	
	private static void LoadMyPlayerObjectSuccessful()
	{
		GeneratedPlugin.DebugLog("got MyPlayerObject");
		isThread1Done_A = true;
		CheckForAllThreadsComplete();
		
		// Initialization is chained after the player object load for non-anonymous logins.
		InitializationManager.Connect(nextInitializationData);
	}
	
	private static void LoadMyPlayerObjectFailed(string error)
	{
		DoFailure(LoginErrorCode.RefreshFailure, "failed to load myPlayerObject: " + error);
	}
	
	private static void GameRequestsRefreshSuccessful()
	{
		GeneratedPlugin.DebugLog("got GameRequests");
		isThread1Done_B = true;
		CheckForAllThreadsComplete();
	}
	
	private static void GameRequestsRefreshFailed(string error)
	{
		DoFailure(LoginErrorCode.RefreshFailure, "failed to refresh GameRequests: " + error);
	}

	private static void LoadTuningDataSuccessful()
	{
		GeneratedPlugin.DebugLog("got TuningData");
		// Remote sync only starts once tuning data has loaded.
		RemoteSyncManager.Sync();
	}

	private static void LoadTuningDataFailed(string error)
	{
		DoFailure(LoginErrorCode.RefreshFailure, "failed to load tuning data: " + error);
	}

	private static void RemoteSyncReady ()
	{
		RemoteSyncManager.ApplyChanges();

		GeneratedPlugin.DebugLog("got RemoteSync");
		isThread3Done = true;
		CheckForAllThreadsComplete();
	}

	private static void RemoteSyncFailed (string error)
	{
		DoFailure(LoginErrorCode.RefreshFailure, "failed to load remoteSync: " + error);
	}
	
	private static void InitializationSuccess()
	{
		GeneratedPlugin.DebugLog("got Initialized");
		// Non-anonymous logins finish branch 2 through two independent results: inventory sets 2A
		// and the secure profile sets 2B.
		if (nextLoginType == LoginType.Yahoo)
		{
			InventoryManager.Refresh();
		}
		else if(LoginType.Anonymous == nextLoginType) // Anonymous doesn't have a secureProfileData, so special cased
		{
			isThread2Done_A = true;
			isThread2Done_B = true;
			CheckForAllThreadsComplete();
		}
		else // Non-Anonymous logins are our standard/generic path ; they have secureProfileData
		{
			InventoryManager.Refresh();

			// A fresh token per request; CancelLogin nulls the token, so a stale reply is
			// discarded.
			object currentOperationIdentity = new object();
			secureProfileDataOperationIdentity = currentOperationIdentity;
			SecureProfileDataManager.GetSecureProfileData(
				delegate(string id, SharedGameData.SecureProfileData secureProfileData)
				{
					if (currentOperationIdentity != secureProfileDataOperationIdentity)
						return;

					secureProfileDataOperationIdentity = null;
					DoneSecureProfileSuccess();
				},
				delegate(string error)
				{
					if (currentOperationIdentity != secureProfileDataOperationIdentity)
						return;

					secureProfileDataOperationIdentity = null;
					DoFailure(LoginErrorCode.RefreshFailure, "failed to load secure profile data: " + error);
				});
		}
	}

	private static void InitializationFailed(string error)
	{
		DoFailure(LoginErrorCode.RefreshFailure, "failed to connect to Initialization server: " + error);
	}
	
	private static void InventoryRefreshSuccessful()
	{
		GeneratedPlugin.DebugLog("got PayVault");
		isThread2Done_A = true;
		CheckForAllThreadsComplete();
	}
	
	private static void InventoryRefreshFailed(string error)
	{
		DoFailure(LoginErrorCode.RefreshFailure, "failed to refresh Inventory: " + error);
	}
	
	private static void DoneSecureProfileSuccess()
	{
		GeneratedPlugin.DebugLog("secure profile load success for user: " + BaseGame.MyUserName);
		
		isThread2Done_B = true;
		CheckForAllThreadsComplete();
	}
	
	private static void CheckForAllThreadsComplete()
	{
		GeneratedPlugin.DebugLog("CheckForAllThreads: 1A:" + isThread1Done_A +
			" 1B:" + isThread1Done_B + " 2A:"+ isThread2Done_A +
			" 2B:" + isThread2Done_B + " 3:" + isThread3Done);
		// Reached after each stage completes; only the call that sees all five flags true performs
		// cleanup and raises LoginSuccess.
		if(isThread1Done_A && isThread1Done_B && isThread2Done_A && isThread2Done_B && isThread3Done == true)
		{
			GeneratedPlugin.DebugLog("Cleanup Callbacks");
			CleanupCallbacks();

			BaseScreenProgressIndicator.Hide();
			LastAccountType = lastLoginType;
			// New credentials are saved and isActive is cleared only once every stage has
			// succeeded.
			DALVEROAccountManager.SaveNewCredentials();
			isActive = false;

			if (null != LoginSuccess)
				LoginSuccess(nextLoginType);
		}
	}
}
