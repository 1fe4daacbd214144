using UnityEngine;
using SharedGameData;

#region GameMode

[System.Serializable]
public class GameModeEntry : JsonToMonoEntry
{
	public const string prefabName = "GameMode";

	public const int GeneratedHashCode = -1266062532;

	[JsonDataField(true)]
	public SharedGameData.RoomType roomType = (SharedGameData.RoomType) default;

	[JsonDataField(true)]
	public bool allowDisconnectedUsersToReconnect = (bool) default;

	[JsonDataField(true)]
	public bool allowRematches = (bool) default;

	[JsonDataField(true)]
	public bool allowTournamentChat = (bool) default;

	[JsonDataField(true)]
	public bool isPickupGame = (bool) default;

	[JsonDataField(true)]
	public bool usesGameRequests = (bool) default;

	[JsonDataField(true)]
	public bool sendTourneyCompleteNotification = (bool) default;

	[JsonDataField(true)]
	public bool sendTourneyYourTurnNotification = (bool) default;

	[JsonDataField(true)]
	public bool sendYourTurnNotification = (bool) default;

	[JsonDataField(true)]
	public int xpReward_wonTournament = (int) default;

	[DefaultNameField]
	[JsonDataField(true)]
    [RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef modeName = 0;
	
	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef icon = string.Empty;

	[JsonDataField(true)]
	public int numberOfRounds = 1;

	[JsonDataField(true)]
	public int playersPerGame = 2;

	[JsonDataField(true)]
	public bool saveGamesToDatabase = true;

	[JsonDataField(true)]
	public bool deleteGamesUponCompletion = true;

	[JsonDataField(true)]
	public bool startGamesIndependently = true;

	[JsonDataField(true)]
	public int disconnectedUserTimeoutTimeInMS = 60000;

	[JsonDataField(true)]
	public int mergingBrackets_numberOfBrackets = 3;

	[JsonDataField(true)]
	public bool isAsyncGame = true;

	[JsonDataField(true)]
	public bool allowGameChat = true;

	[JsonDataField(true)]
	public int xpReward_wonGame = 35;

	[JsonDataField(true)]
	public int xpReward_lostGame = 15;

	public GameModeEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		GameMode entry = (GameMode)go.GetComponent(typeof(GameMode));
		entry.modeName = this.modeName;
		entry.icon = this.icon;
		entry.numberOfRounds = this.numberOfRounds;
		entry.playersPerGame = this.playersPerGame;
		entry.roomType = this.roomType;
		entry.saveGamesToDatabase = this.saveGamesToDatabase;
		entry.deleteGamesUponCompletion = this.deleteGamesUponCompletion;
		entry.startGamesIndependently = this.startGamesIndependently;
		entry.allowDisconnectedUsersToReconnect = this.allowDisconnectedUsersToReconnect;
		entry.disconnectedUserTimeoutTimeInMS = this.disconnectedUserTimeoutTimeInMS;
		entry.mergingBrackets_numberOfBrackets = this.mergingBrackets_numberOfBrackets;
		entry.isAsyncGame = this.isAsyncGame;
		entry.allowGameChat = this.allowGameChat;
		entry.allowRematches = this.allowRematches;
		entry.allowTournamentChat = this.allowTournamentChat;
		entry.isPickupGame = this.isPickupGame;
		entry.usesGameRequests = this.usesGameRequests;
		entry.sendTourneyCompleteNotification = this.sendTourneyCompleteNotification;
		entry.sendTourneyYourTurnNotification = this.sendTourneyYourTurnNotification;
		entry.sendYourTurnNotification = this.sendYourTurnNotification;
		entry.xpReward_wonGame = this.xpReward_wonGame;
		entry.xpReward_lostGame = this.xpReward_lostGame;
		entry.xpReward_wonTournament = this.xpReward_wonTournament;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class GameModeEntries
{
	public GameModeEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);

				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}

				return (result);
			});
		}
	}

}

#endregion

#region GameSettings

[System.Serializable]
public class GameSettingsEntry : JsonToMonoEntry
{
	public const string prefabName = "GameSettings";

	public const int GeneratedHashCode = -1394756011;

	[JsonDataField(true)]
	public SharedGameData.CollectibleScoringAndGenerationRules collectibleRules = (SharedGameData.CollectibleScoringAndGenerationRules) default;

	[JsonDataField(true)]
	public SharedGameData.PushNotification genericRewardNotification = (SharedGameData.PushNotification) default;

	[JsonDataField(true)]
	public SharedGameData.PushNotification topScoreRewardNotification = (SharedGameData.PushNotification) default;

	[JsonDataField(true)]
	public int[] experienceToLevel = (int[]) default;

	[JsonDataField(true)]
	public int[] baseExperience = (int[]) default;

	[JsonDataField(true)]
	public int[] baseCash = (int[]) default;

	[JsonDataField(true)]
	public int[] trickSlotUnlockLevels = (int[]) default;

	[JsonDataField(true)]
	public int[] buffSlotUnlockLevels = (int[]) default;

	[JsonDataField(true)]
	public int[] proDiamonds = (int[]) default;

	[JsonDataField(true)]
	public float[] defaultLeagueBoundaries = (float[]) default;

	[JsonDataField(true)]
	public int[] bracketRankingBaseCash = (int[]) default;

	[JsonDataField(true)]
	public float[] leagueCashMultiplier = (float[]) default;

	[JsonDataField(true)]
	public int[] bracketDiamondReward = (int[]) default;

	[JsonDataField(true)]
	public float[] bracketCashMultiplier = (float[]) default;

	[JsonDataField(true)]
	public float[] highScoreCashMultiplier = (float[]) default;

	[JsonDataField(true)]
	public int initialNativeStatValue = 1;

	[JsonDataField(true)]
	public int initialTrickSlotCount = 1;

	[JsonDataField(true)]
	public int maxTrickSlotCount = 6;

	[JsonDataField(true)]
	public int initialBuffSlotCount = 1;

	[JsonDataField(true)]
	public int maxBuffSlotCount = 3;

	[JsonDataField(true)]
	public int statPointsPerLevel = 3;

	[JsonDataField(true)]
	public int maxTricksPerRun = 5;

	[JsonDataField(true)]
	public float trickMultiplier = 0.002f;

	[JsonDataField(true)]
	public float collectibleMultiplier = 0.002f;

	[JsonDataField(true)]
	public double startingElo = 1000;

	[JsonDataField(true)]
	public double minimumElo = 100;

	[JsonDataField(true)]
	public double maximumElo = 10000;

	[JsonDataField(true)]
	public double eloSortVariance = 5;

	[JsonDataField(true)]
	public int competitorsPerBracket = 50;

	[JsonDataField(true)]
	public int friendLimit = 250;

	[JsonDataField(true)]
	public int maxFriendsPerBracket = 10;

	[JsonDataField(true)]
	public double maxCompetitorEloDifference = 100;

	[JsonDataField(true)]
	public double maxFriendEloDifference = 50;

	[JsonDataField(true)]
	public int maxDaysToComputeRewards = 7;

	[JsonDataField(true)]
	public int freeDailyTickets = 2;

	[JsonDataField(true)]
	public string currentVersionId = null;

	[JsonDataField(true)]
	public string androidVersionId = "1.0";
	
	[JsonDataField(true)]
	public int startingCoins = 2000;

	[JsonDataField(true)]
	public int maxGamesUserCanCreate = -1;

	[JsonDataField(true)]
	public int dailyRewardsTimeoutSeconds = 86400;

	[JsonDataField(true)]
	public int matchMakingKeepAliveTime = 300000;

	[JsonDataField(true)]
	public int friendsGameKeepAliveTime = 300000;

	[JsonDataField(true)]
	public int gameOverListSize = 10;

	[JsonDataField(true)]
	public int gameOverLifeTimeInDays = -1;

	[JsonDataField(true)]
	public int maxConcurrentGames = -1;

	[JsonDataField(true)]
	public int maxGamesPerOpponent = -1;

	[JsonDataField(true)]
	public float totalTimeForThinkingInDays = 30;

	[RequireType(typeof(ItemEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef[] defaultItems = (ManagedEntryRef[]) default;

	public GameSettingsEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		GameSettings entry = (GameSettings)go.GetComponent(typeof(GameSettings));
		entry.collectibleRules = this.collectibleRules;
		entry.genericRewardNotification = this.genericRewardNotification;
		entry.topScoreRewardNotification = this.topScoreRewardNotification;
		entry.initialNativeStatValue = this.initialNativeStatValue;
		entry.initialTrickSlotCount = this.initialTrickSlotCount;
		entry.maxTrickSlotCount = this.maxTrickSlotCount;
		entry.initialBuffSlotCount = this.initialBuffSlotCount;
		entry.maxBuffSlotCount = this.maxBuffSlotCount;
		entry.statPointsPerLevel = this.statPointsPerLevel;
		entry.experienceToLevel = this.experienceToLevel;
		entry.baseExperience = this.baseExperience;
		entry.baseCash = this.baseCash;
		entry.maxTricksPerRun = this.maxTricksPerRun;
		entry.trickMultiplier = this.trickMultiplier;
		entry.trickSlotUnlockLevels = this.trickSlotUnlockLevels;
		entry.buffSlotUnlockLevels = this.buffSlotUnlockLevels;
		entry.collectibleMultiplier = this.collectibleMultiplier;
		entry.proDiamonds = this.proDiamonds;
		entry.startingElo = this.startingElo;
		entry.minimumElo = this.minimumElo;
		entry.maximumElo = this.maximumElo;
		entry.eloSortVariance = this.eloSortVariance;
		entry.competitorsPerBracket = this.competitorsPerBracket;
		entry.friendLimit = this.friendLimit;
		entry.maxFriendsPerBracket = this.maxFriendsPerBracket;
		entry.maxCompetitorEloDifference = this.maxCompetitorEloDifference;
		entry.maxFriendEloDifference = this.maxFriendEloDifference;
		entry.defaultLeagueBoundaries = this.defaultLeagueBoundaries;
		entry.bracketRankingBaseCash = this.bracketRankingBaseCash;
		entry.leagueCashMultiplier = this.leagueCashMultiplier;
		entry.bracketDiamondReward = this.bracketDiamondReward;
		entry.bracketCashMultiplier = this.bracketCashMultiplier;
		entry.highScoreCashMultiplier = this.highScoreCashMultiplier;
		entry.maxDaysToComputeRewards = this.maxDaysToComputeRewards;
		entry.freeDailyTickets = this.freeDailyTickets;
		entry.currentVersionId = this.currentVersionId;
		entry.androidVersionId = this.androidVersionId;
		entry.startingCoins = this.startingCoins;
		entry.maxGamesUserCanCreate = this.maxGamesUserCanCreate;
		entry.dailyRewardsTimeoutSeconds = this.dailyRewardsTimeoutSeconds;
		entry.matchMakingKeepAliveTime = this.matchMakingKeepAliveTime;
		entry.friendsGameKeepAliveTime = this.friendsGameKeepAliveTime;
		entry.gameOverListSize = this.gameOverListSize;
		entry.gameOverLifeTimeInDays = this.gameOverLifeTimeInDays;
		entry.maxConcurrentGames = this.maxConcurrentGames;
		entry.maxGamesPerOpponent = this.maxGamesPerOpponent;
		entry.totalTimeForThinkingInDays = this.totalTimeForThinkingInDays;
		entry.defaultItems = this.defaultItems;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class GameSettingsEntries
{
	public GameSettingsEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);
				
				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}
				
				return (result);
			});
		}
	}

}

#endregion

#region Item

[System.Serializable]
public class ItemEntry : JsonToMonoEntry
{
	public const string prefabName = "Item";
	
	public const int GeneratedHashCode = 1675270643;
	
	[JsonDataField(true)]
	public SharedGameData.StatBoost[] stats = (SharedGameData.StatBoost[]) default;

	[RequireType(typeof(ElementTrickEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef trick = 0;

	[RequireType(typeof(EquippableSkinEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef skin = 0;


	[JsonDataField(true)]
	public SharedGameData.SkinSlot skinSlot = (SharedGameData.SkinSlot) default;

	[JsonDataField(true)]
	public int levelUnlock = 1;

	[JsonDataField(true)]
	public SharedGameData.BuildType modelType = (SharedGameData.BuildType) default;

	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef icon = string.Empty;

	[JsonDataField(true)]
	public SharedGameData.DefaultItemType defaultItemType = (SharedGameData.DefaultItemType) default;

	[JsonDataField(true)]
	public int PriceGameCash = (int) default;

	[JsonDataField(true)]
	public int numTicketsAwarded = (int) default;

	[DefaultNameField]
	[RequireType(typeof(LocalizedStringEntry))]
    [JsonDataField(true)]
	public ManagedEntryRef itemName = 0;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef description = 0;

	[JsonDataField(true)]
	public int PriceCoins = (int) default;

	[JsonDataField(true)]
	public int PriceUSD = (int) default;

	[JsonDataField(true)]
	public int coinCredit = (int) default;

    [RequireType(typeof(ItemSlotEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef slot = 0;

	[RequireType(typeof(ManagedEntry))]
	public ManagedEntryRef itemDataEntry = 0;
		
	[RequireType(typeof(ItemEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef[] bundleItems = (ManagedEntryRef[]) default;
	
	public ItemEntry() : base()
	{
	}
	
	public override string GetPrefabName()
	{
		return (prefabName);
	}
	
	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}
	
	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}
	
	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}
	
	override public void PopulatePrefab(GameObject go)
	{
		Item entry = (Item)go.GetComponent(typeof(Item));
		entry.stats = this.stats;
		entry.trick = this.trick;
		entry.skinSlot = this.skinSlot;
		entry.skin = this.skin;
		entry.levelUnlock = this.levelUnlock;
		entry.modelType = this.modelType;
		entry.defaultItemType = this.defaultItemType;
		entry.PriceGameCash = this.PriceGameCash;
		entry.numTicketsAwarded = this.numTicketsAwarded;
		entry.icon = this.icon;
		entry.itemName = this.itemName;
		entry.description = this.description;
		entry.PriceCoins = this.PriceCoins;
		entry.PriceUSD = this.PriceUSD;
		entry.coinCredit = this.coinCredit;
		entry.slot = this.slot;
		entry.itemDataEntry = this.itemDataEntry;
		entry.bundleItems = this.bundleItems;
	}
	
}

[System.Serializable]
[JsonDataWrapper]
public class ItemEntries
{
	public ItemEntry[] entries;
	
	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);
				
				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}
				
				return (result);
			});
		}
	}
	
}

#endregion

#region ItemSlot

[System.Serializable]
public class ItemSlotEntry : JsonToMonoEntry
{
	public const string prefabName = "ItemSlot";

	public const int GeneratedHashCode = -881549935;

	[DefaultNameField]
	public string slotName = (string) default;

	public ItemSlotEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		ItemSlot entry = (ItemSlot)go.GetComponent(typeof(ItemSlot));
		entry.slotName = this.slotName;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class ItemSlotEntries
{
	public ItemSlotEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);

				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}

				return (result);
			});
		}
	}

}

#endregion

#region Mountain

[System.Serializable]
public class MountainEntry : JsonToMonoEntry
{
	public const string prefabName = "Mountain";

	public const int GeneratedHashCode = -179589074;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef mountainName = 0;

	public string rawLevelName;

	[RequireType(typeof(ProfessionalEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef[] professionals;

	public MountainEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		Mountain entry = (Mountain)go.GetComponent(typeof(Mountain));
		entry.mountainName = this.mountainName;
		entry.rawLevelName = this.rawLevelName;
		entry.professionals = this.professionals;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class MountainEntries
{
	public MountainEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);

				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}

				return (result);
			});
		}
	}

}

#endregion

#region MountainRotation

[System.Serializable]
public class MountainRotationEntry : JsonToMonoEntry
{
	public const string prefabName = "MountainRotation";

	public const int GeneratedHashCode = 740627406;

	[DateTimeField(dateOnly = true)]
	[JsonDataField(true)]
	public string startDate = null;

	[JsonDataField(true)]
	[RequireType(typeof(MountainEntry))]
	public ManagedEntryRef[] mountains = (ManagedEntryRef[]) default;

	[JsonDataField(true)]
	public bool live = (bool) default;

	public MountainRotationEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		MountainRotation entry = (MountainRotation)go.GetComponent(typeof(MountainRotation));
		entry.startDate = this.startDate;
		entry.mountains = this.mountains;
		entry.live = this.live;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class MountainRotationEntries
{
	public MountainRotationEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);

				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}

				return (result);
			});
		}
	}

}

#endregion

#region Professional

[System.Serializable]
public class ProfessionalEntry : JsonToMonoEntry
{
	public const string prefabName = "Professional";

	public const int GeneratedHashCode = 1205743701;

	[JsonDataField(true)]
	public float raceTimeSeconds = (float) default;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef characterName = 0;

	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef portrait = string.Empty;

	public SharedGameData.Country countryId;

	public bool isSkier;

	[RequireType(typeof(EquippableSkinEntry))]
	public ManagedEntryRef[] skinIds = (ManagedEntryRef[]) default;

	[RequireType(typeof(ReplayAsset))]
	public AssetManagerRef replay = string.Empty;

	public ProfessionalEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		Professional entry = (Professional)go.GetComponent(typeof(Professional));
		entry.characterName = this.characterName;
		entry.portrait = this.portrait;
		entry.countryId = this.countryId;
		entry.isSkier = this.isSkier;
		entry.skinIds = this.skinIds;
		entry.replay = this.replay;
		entry.raceTimeSeconds = this.raceTimeSeconds;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class ProfessionalEntries
{
	public ProfessionalEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);

				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}

				return (result);
			});
		}
	}

}

#endregion

#region ProfessionalPortrait

[System.Serializable]
public class ProfessionalPortraitEntry : JsonToMonoEntry
{
	public const string prefabName = "ProfessionalPortrait";

	public const int GeneratedHashCode = -881549935;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef firstName = 0;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef lastName = 0;

	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef portrait = string.Empty;

	public ProfessionalPortraitEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		ProfessionalPortrait entry = (ProfessionalPortrait)go.GetComponent(typeof(ProfessionalPortrait));
		entry.firstName = this.firstName;
		entry.lastName = this.lastName;
		entry.portrait = this.portrait;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class ProfessionalPortraitEntries
{
	public ProfessionalPortraitEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);

				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}

				return (result);
			});
		}
	}

}

#endregion

#region Rank

[System.Serializable]
public class RankEntry : JsonToMonoEntry
{
	public const string prefabName = "Rank";

	public const int GeneratedHashCode = -881549935;

	public int rankLevel;

	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef icon = string.Empty;

	[RequireType(typeof(LocalizedStringEntry))]
	[DefaultNameField]
	public ManagedEntryRef title = 0;

	public RankEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		Rank entry = (Rank)go.GetComponent(typeof(Rank));
		entry.icon = this.icon;
		entry.title = this.title;
		entry.rankLevel = this.rankLevel;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class RankEntries
{
	public RankEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);

				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}

				return (result);
			});
		}
	}

}

#endregion

#region SchedulerJob

[System.Serializable]
public class SchedulerJobEntry : JsonToMonoEntry
{
	public const string prefabName = "SchedulerJob";

	public const int GeneratedHashCode = -1824588963;

	[DefaultNameField]
	[JsonDataField(true)]
	public string job = (string) default;

	[DateTimeField]
	[JsonDataField(true)]
	public string startDate = null;

	[JsonDataField(true)]
	public bool repeating = (bool) default;

	[JsonDataField(true)]
	public int repeatAfterDays = 1;

	public SchedulerJobEntry() : base()
	{
	}

	public override string GetPrefabName()
	{
		return (prefabName);
	}

	override public PoolRef SpawnPrefab()
	{
		return (SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), (Transform) null));
	}

	override public PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return (SpawnPrefab(GetPrefabName(), position, rotation, parent));
	}

	override public PoolRef StubPrefab()
	{
		return (StubPrefab(GetPrefabName()));
	}

	override public void PopulatePrefab(GameObject go)
	{
		SchedulerJob entry = (SchedulerJob)go.GetComponent(typeof(SchedulerJob));
		entry.job = this.job;
		entry.startDate = this.startDate;
		entry.repeating = this.repeating;
		entry.repeatAfterDays = this.repeatAfterDays;
	}

}

[System.Serializable]
[JsonDataWrapper]
public class SchedulerJobEntries
{
	public SchedulerJobEntry[] entries;

	public void OnSave()
	{
		if(entries != null)
		{
			// sort entries by name/id
			System.Array.Sort(entries, (a, b) =>
			{
				int result = string.Compare(a.displayName, b.displayName);

				if(result == 0)
				{
					result = a.id.CompareTo(b.id);
				}

				return (result);
			});
		}
	}

}
#endregion
