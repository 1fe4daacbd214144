/*
 * Holds the running game's shared state behind static properties that forward to fields on the
 * single Game instance. That state covers the login client, profile, settings, content lists, and
 * the registered game and private-chat instances. Register and Unregister methods keep those lists
 * and the active pointers consistent and invoke change callbacks. Equipped items live in
 * PlayerPrefs under "EquippedItem_" plus the slot id; on a lookup miss, defaults are applied once.
 * On Start, an editor session without a Preloader is sent to the "Preloader" scene. Otherwise
 * Start sets display options and runs a coroutine that waits for PreseedManager and then calls
 * FinishPreseed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using PlayerIOClient;
using SharedGameData;

[RequireComponent(typeof(PreseedManager))]
public class BaseGame : MonoBehaviour
{
	public const int PLAYERIO_MAX_ITEMS_TO_LOAD = 1000;
	public const int PLAYERIO_CONNECTION_TIMEOUT_TIME = 30;
	
	public static Game instance { get { return Singleton<Game>.instance; } }
	
	/// <summary>
	/// Read from GlobalOptions on every access, not cached.
	/// </summary>
	public static int NetworkRetryAttempts { get { return GlobalOptions.instance.networkRetryAttempts; } }
	
	#region Properties
	
	public static Client MyClient
	{
		get { return instance.myClient; }
		set { instance.myClient = value; }
	}
	
	public static string MyUserId
	{
		get { return instance.myUserID; }
		set { instance.myUserID = value; }
	}
	
	public static bool IsAnonymousUser
	{
		get { return instance.isAnonymousUser; }
		set { instance.isAnonymousUser = value; }
	}
	
	public static bool AllowInvites
	{
		// Kept in PlayerPrefs rather than on the instance, so it persists between sessions. It
		// defaults to allowed (1) when never set.
		get { return PlayerPrefs.GetInt("AllowInvites", 1) != 0; }
		set { PlayerPrefs.SetInt("AllowInvites", value ? 1 : 0); }
	}
	
	public static string MyUserName
	{
		get { return instance.myUserName; }
		set { instance.myUserName = value; }
	}
	
	public static SecureProfileData MySecureProfileData
	{
		get { return instance.mySecureProfileData; }
		set { instance.mySecureProfileData = value; }
	}
	
	public static ManagedEntryRef MyStartingRankTitle
	{
		get { return instance.myRankTitle; }
		set { instance.myRankTitle = value; }
	}
	
	/// <summary>
	/// These derived values read MySecureProfileData or MyClient on every call, so they need login
	/// data to have been assigned first.
	/// </summary>
	public static int MyLevel { get { return MySecureProfileData.level; } }
	
	public static int MyXP { get { return MySecureProfileData.xp; } }
	
	public static float MyXPPercent { get { return MySecureProfileData.xpPercent; } }
	
	public static int MyCoins { get { return MyClient.PayVault.Coins; } }
	
	public static int MyRankValue { get { return MySecureProfileData.rankValue; } }
	
	/// <summary>
	/// The raw rank value is converted to a level, which MyRank then uses to look up the rank
	/// entry.
	/// </summary>
	public static int MyRankLevel { get { return Rank.ConvertValueToRank(MySecureProfileData.rankValue); } }
	
	public static RankEntry MyRank { get { return BaseRank.GetRankEntryFromRankLevel(MyRankLevel); } }
	
	public static DatabaseObject MyPlayerObject
	{
		get { return instance.myPlayerObject; }
		set { instance.myPlayerObject = value; }
	}
	
	public static GameSettingsEntry GameSettings
	{
		get { return instance.gameSettings; }
		set { instance.gameSettings = value; }
	}
	
	public static RemoteVersionEntry RemoteVersion
	{
		get { return instance.remoteVersion; }
		set { instance.remoteVersion = value; }
	}
	
	public static List<GameModeEntry> GameModes
	{
		get { return instance.gameModes; }
		set { instance.gameModes = value; }
	}
	
	public static List<AchievementEntry> Achievements
	{
		get { return instance.achievements; }
		set { instance.achievements = value; }
	}
	
	public static List<ChallengeEntry> Challenges
	{
		get { return instance.challenges; }
		set { instance.challenges = value; }
	}
	
	public static List<TournamentStatusData> MyTournamentStatusData
	{
		get { return instance.myTournamentStatusData; }
		set { instance.myTournamentStatusData = value; }
	}
	
	public static string GameID
	{
		get
		{
			string gameId = string.Empty;
			
			// The ID is chosen by build mode and trimmed; a mode not listed returns string.Empty.
			switch(GeneratedBuildData.instance.playerIOType)
			{
				case PlayerIOBuildMode.dev:
					GeneratedPlugin.DebugLog("Logging in to DEV PlayerIO App");
					gameId = GlobalOptions.instance.playerIOGameID_Dev.Trim();
					break;
				case PlayerIOBuildMode.live:
					GeneratedPlugin.DebugLog("Logging in to LIVE PlayerIO App");
					gameId = GlobalOptions.instance.playerIOGameID_Live.Trim();
					break;
				case PlayerIOBuildMode.qa:
					GeneratedPlugin.DebugLog("Logging in to QA PlayerIO App");
					gameId = GlobalOptions.instance.playerIOGameID_QA.Trim();
					break;
			}
			
			return gameId;
		}
	}
	
	public static GameInstance ActiveGameInstance
	{
		get
		{
			return instance.activeGameInstance;
		}
		set
		{
			// Null assignments are ignored, so this setter cannot clear the active game. The
			// callback fires on every non-null assignment, even for the same instance.
			if(value != null)
			{
				instance.activeGameInstance = value;
				
				if(ActiveGameInstanceChanged != null)
					ActiveGameInstanceChanged();
			}
		}
	}
	
	public static List<GameInstance> GameInstances
	{
		get { return instance.gameInstances; }
		set { instance.gameInstances = value; }
	}
	
	public static PrivateChatInstance ActivePrivateChatInstance
	{
		get { return instance.activePrivateChatInstance; }
	}
	
	static List<PrivateChatInstance> PrivateChatInstances
	{
		get { return instance.privateChatInstances; }
		set { instance.privateChatInstances = value; }
	}
	
	#endregion

	#region Events
	
	/// <summary>
	/// These are public static delegate fields, not events, so any code can invoke or replace them.
	/// Null checks guard every call here.
	/// </summary>
	public static Action ActiveGameInstanceChanged;
	public static Action ActivePrivateChatInstanceChanged;
	public static Action EquippedItem;
	public static Action LoggingOut;
	
	#endregion
	
	List<GameModeEntry> gameModes = new List<GameModeEntry>();
	
	#region Fields
	
	Client myClient;
	string myUserID;
	bool isAnonymousUser;
	DatabaseObject myPlayerObject;
	string myUserName;
	SecureProfileData mySecureProfileData;
	ManagedEntryRef myRankTitle;
	GameSettingsEntry gameSettings;
	RemoteVersionEntry remoteVersion;
	List<TournamentStatusData> myTournamentStatusData = new List<TournamentStatusData>();
	List<AchievementEntry> achievements;
	List<ChallengeEntry> challenges;
	List<PrivateChatInstance> privateChatInstances = new List<PrivateChatInstance>();
	PrivateChatInstance activePrivateChatInstance;
	List<GameInstance> gameInstances = new List<GameInstance>();
	GameInstance activeGameInstance;
	/// <summary>
	/// Makes SetupDefaultItems run at most once per Game instance.
	/// </summary>
	bool hasSetupDefaultItems;
	
	#endregion
	
	public static List<string> GetGameRequestsToIgnore() { return instance.GetGameRequestIgnoreList(); }
	
	/// <summary>
	/// Virtual, so subclasses can add or remove game request types to ignore; a new list is built
	/// on every call.
	/// </summary>
	protected virtual List<string> GetGameRequestIgnoreList()
	{
		List<string> list = new List<string>();
		list.Add("decline");
		list.Add("tournamentyourturn");
		list.Add("yourturn");
		list.Add("tournamentcomplete");
		list.Add("forfeit");
		list.Add("requestdraw");
		return list;
	}
	
	#region Game Instance handling
	
	public static void RegisterGameInstance(BaseGameInstance baseGame)
	{
		// The `as` cast gives null for anything that is not a GameInstance, and the next line
		// would then throw. Callers must pass a GameInstance.
		GameInstance game = (baseGame as GameInstance);
		
		// Set it as a child of it's parent instance
		if(game.parentInstance != null)
			game.transform.parent = game.parentInstance.transform;
		else
			game.transform.parent = instance.transform;
		
		GameInstances.Add(game);
		
		// Only the first registered game becomes active automatically; later registrations do not
		// replace it.
		if(ActiveGameInstance == null)
		{
			instance.activeGameInstance = game;
			
			if(ActiveGameInstanceChanged != null)
				ActiveGameInstanceChanged();
		}
	}
	
	public static void UnregisterGameInstance(BaseGameInstance baseGame)
	{
		GameInstance game = (baseGame as GameInstance);
		// Captured before removal, because the check is no longer possible once the game is gone
		// from the list.
		bool wasActive = game == ActiveGameInstance;
		
		GameInstances.Remove(game);
		
		if(wasActive)
		{
			// Fallback order: the parent if still registered, then the first remaining game, then
			// null. For example, removing an active child of A while A and B remain makes A
			// active.
			if(game.parentInstance != null && GameInstances.Contains(game.parentInstance))
				instance.activeGameInstance = game.parentInstance;
			else
			{
				if(GameInstances.Count > 0)
					instance.activeGameInstance = GameInstances[0];
				else
					instance.activeGameInstance = null;
			}
			if(ActiveGameInstanceChanged != null)
				ActiveGameInstanceChanged();
		}
	}
	
	#endregion
	
	#region Private Chat Instance handling
	
	public static void RegisterPrivateChatInstance(PrivateChatInstance chatInstance, bool makeActiveInstance = true)
	{
		GeneratedPlugin.DebugLog("registering private chat instance...");
		
		// Chats are parented under the Game object.
		chatInstance.transform.parent = instance.transform;
		PrivateChatInstances.Add(chatInstance);
		
		if(makeActiveInstance)
		{
			instance.activePrivateChatInstance = chatInstance;
			
			if(ActivePrivateChatInstanceChanged != null)
				ActivePrivateChatInstanceChanged();
		}
	}
	
	public static void UnregisterPrivateChatInstance(PrivateChatInstance chatInstance)
	{
		bool wasActive = chatInstance == ActivePrivateChatInstance;
		
		PrivateChatInstances.Remove(chatInstance);
		
		if(wasActive)
		{
			// When other chats remain, the first one becomes active; the callback fires either
			// way.
			if(PrivateChatInstances.Count > 0)
				instance.activePrivateChatInstance = PrivateChatInstances[0];
			
			if(ActivePrivateChatInstanceChanged != null)
				ActivePrivateChatInstanceChanged();
		}
	}
	
	#endregion
	
	#region Equipped Items
	
	public static ItemEntry GetEquippedItem(ManagedEntryRef slotRef)
	{
		// An unset slot reads -1. Unlike the generic overload, this returns the ItemEntry itself
		// and applies no defaults.
		int itemId = PlayerPrefs.GetInt("EquippedItem_"+slotRef.id, -1);
		
		// Get item
		return JsonManager.GetEntry<ItemEntry>(itemId);
	}
	
	public static T GetEquippedItem<T>(ManagedEntryRef slotRef) where T : ManagedEntry
	{
		return GetEquippedItem<T>(slotRef, false);
	}
	
	static T GetEquippedItem<T>(ManagedEntryRef slotRef, bool isSecondTry) where T : ManagedEntry
	{
		int itemId = PlayerPrefs.GetInt("EquippedItem_"+slotRef.id, -1);
		
		// Get item
		ItemEntry item = JsonManager.GetEntry<ItemEntry>(itemId);
		
		// On a miss, defaults are applied and the lookup runs once more; isSecondTry stops the
		// recursion after that single retry.
		if(item == null)
		{
			if(!isSecondTry)
			{
				SetupDefaultItems();
				return GetEquippedItem<T>(slotRef, true);
			}
			else
				return null;
		}
		
		// Get actual item instance from JSON
		T instance = JsonManager.GetEntry<T>((int)item.itemDataEntry);
		
		return instance;
	}
	
	public static void EquipItem(ManagedEntryRef itemRef)
	{
		// Ids of zero or below are treated as no item.
		if((int)itemRef > 0)
			EquipItem(JsonManager.GetEntry<ItemEntry>((int)itemRef));
	}
	
	public static void EquipItem(ItemEntry itemEntry)
	{
		// Only entries with a positive slot are saved, but EquippedItem fires even when nothing
		// was stored.
		if(itemEntry != null && (int)itemEntry.slot > 0)
			PlayerPrefs.SetInt("EquippedItem_"+itemEntry.slot.id, itemEntry.id);
		
		if(EquippedItem != null)
			EquippedItem();
	}
	
	public static void SetupDefaultItems()
	{
		if(instance.hasSetupDefaultItems)
			return;
		
		// Missing default entries are skipped. EquippedItem fires once for each default equipped.
		for(int i = 0; i < GameSettings.defaultItems.Length; i++)
		{
			ItemEntry item = JsonManager.GetEntry<ItemEntry>((int)GameSettings.defaultItems[i]);
			
			if(item != null)
				EquipItem(item);
		}
		
		instance.hasSetupDefaultItems = true;
	}
	
	#endregion
	
	public static void Logout()
	{
		// Listeners are told first, while MyClient is still set. The client is then cleared, the
		// pool killed, a persistent preloader screen spawned, and the Preloader scene loaded.
		if(LoggingOut != null)
			LoggingOut();
		
		MyClient = null;
		Pool.instance.Kill();
		instance.SpawnPreloaderScreenForUnload();
		Util.LoadLevel("Preloader");
	}
	
	protected virtual void SpawnPreloaderScreenForUnload()
	{
		ScreenStack.SpawnPersistentScreen<ScreenPreloader>();
	}
	
	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}
	
	protected virtual void Startup()
	{
	}
	
	protected virtual void FinishPreseed()
	{
		// Keeps the PlayerIO interop object alive across scene loads once preseeding is done.
		__PlayerIO_UnityInterop interop = FindObjectOfType(typeof(__PlayerIO_UnityInterop)) as __PlayerIO_UnityInterop;
		
		if(interop != null)
			DontDestroyOnLoad(interop);
	}
	
	public void Start()
	{
		// Editor-only case of a scene started without the Preloader. Objects are collected before
		// the load, then destroyed, and the normal startup is skipped.
		if(Preloader.instance == null && Application.isEditor)
		{
			GameObject[] onScreenObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
			
			Util.LoadLevel("Preloader");
			
			foreach(GameObject go in onScreenObjects)
			{
				if(go != null)
					Destroy(go);
			}
			return;
		}
		
		Application.targetFrameRate = 60;
		// Targets 60 frames per second and stops the screen from sleeping while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Startup();
		StartCoroutine(Preseed());
	}
	
	IEnumerator Preseed()
	{
		PreseedManager pm = GetComponent<PreseedManager>();
		
		pm.Preseed();
		while(!pm.IsPreseeded()) yield return 0;
		FinishPreseed();
	}
	
	public void OnApplicationFocus(bool isFocused)
	{
		if(isFocused && MyClient != null)
		{
		}
	}
	
	public void OnApplicationPause(bool isPaused)
	{
		if(!isPaused && MyClient != null)
		{
		}
	}
}
