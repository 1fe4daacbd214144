/*
 * Asset gathering game-wide settings. These include per-environment identifiers and credentials,
 * remote sync folders for each category of entry data, startup, gameplay and tournament UI states,
 * default dialog and debug-menu prefabs, chat colors, a profanity filter text asset and a network
 * retry count. Each reference field carries a RequireType attribute naming the type its target
 * must have. The dialog, preloader and debug-menu references start from a reference cast from an
 * empty string.
 */
using UnityEngine;
using System;

public class GlobalCommonOptions : ScriptableObject
{
	/// <summary>
	/// There are three parallel fields, one each for Live, Dev and QA, and the same split repeats
	/// for the key and secret pairs further down.
	/// </summary>
	public string playerIOGameID_Live;
	public string playerIOGameID_Dev;
	public string playerIOGameID_QA;

	/// <summary>
	/// The consumable and non-consumable item folders both require ItemEntriesWrapper, so the
	/// RequireType type alone does not tell the two apart.
	/// </summary>
	[RequireType( typeof( ItemEntriesWrapper ) )]
    public RemoteSyncFolderRef itemConsumablesFolderRef;

	[RequireType( typeof( ItemEntriesWrapper ) )]
    public RemoteSyncFolderRef itemNonConsumablesFolderRef;

	[RequireType( typeof( JsonListInitializerDataWrapper ) )]
    public RemoteSyncFolderRef storeListFolderRef;

	[RequireType( typeof( GameModeEntriesWrapper ) )]
    public RemoteSyncFolderRef gameModeFolderRef;

	[RequireType( typeof( GameSettingsEntriesWrapper ) )]
    public RemoteSyncFolderRef gameSettingsFolderRef;

	[RequireType( typeof( RemoteVersionEntriesWrapper ) )]
    public RemoteSyncFolderRef remoteVersionFolderRef;

	[RequireType( typeof( ChallengeEntriesWrapper ) )]
	public RemoteSyncFolderRef challengeFolderRef;

	[RequireType( typeof( AchievementEntriesWrapper ) )]
	public RemoteSyncFolderRef achievementFolderRef;

	[RequireType( typeof( SchedulerJobEntriesWrapper ) )]
	public RemoteSyncFolderRef schedulerJobsFolderRef;

	[RequireType( typeof( UIStateEntry ) )]
	public ManagedEntryRef startupUIState;

	[RequireType( typeof( UnityEngine.GameObject ) )]
    public AssetManagerRef defaultStatusDialog = (AssetManagerRef)( string.Empty );

	[RequireType( typeof( UnityEngine.GameObject ) )]
	public AssetManagerRef defaultOneButtonDialog = (AssetManagerRef)( string.Empty );

	[RequireType( typeof( UnityEngine.GameObject ) )]
	public AssetManagerRef defaultTwoButtonDialog = (AssetManagerRef)( string.Empty );

	public QUALARAColor color_chatMine;
	public QUALARAColor color_chatTheirs;
	public QUALARAColor color_chatSystem;

    public string urbanAirshipKey_Live;
	public string urbanAirshipSecret_Live;

	public string urbanAirshipKey_Dev;
	public string urbanAirshipSecret_Dev;

	public string urbanAirshipKey_QA;
	public string urbanAirshipSecret_QA;

	/// <summary>
	/// The default is three attempts, and each asset can change it.
	/// </summary>
	public int networkRetryAttempts = 3;

	/// <summary>
	/// The account name and password pair has no Live, Dev or QA split, unlike the keys above.
	/// </summary>
	public string anonymousAccountName;
	public string anonymousAccountPassword;

	[RequireType( typeof( UnityEngine.TextAsset ) )]
	public AssetManagerRef profanityFilter;

	[RequireType( typeof( UnityEngine.GameObject  ) )]
	public AssetManagerRef preloaderPrefabRef = (AssetManagerRef) ( String.Empty );

	[RequireType( typeof( UIStateEntry ) )]
	public ManagedEntryRef gameplayUIState;

 	[RequireType( typeof( UIStateEntry ) )]
    public ManagedEntryRef tournamentUIState;

	[RequireType( typeof( UnityEngine.GameObject ) )]
	public AssetManagerRef defaultDebugMenu = (AssetManagerRef)( string.Empty );

	[RequireType( typeof( UnityEngine.GameObject ) )]
	public AssetManagerRef defaultDebugMenuInfoElement = (AssetManagerRef)( string.Empty );

	[RequireType( typeof( UnityEngine.GameObject ) )]
	public AssetManagerRef defaultDebugMenuOneButtonElement = (AssetManagerRef)( string.Empty );
}
