/*
 * Declares the serialized settings of a game mode: name and icon, round and player counts, room
 * type, storage, reconnection, chat, notification and XP-reward options. Each field's initializer
 * matches the string given in its JsonDataField attribute. Two static helpers find a GameModeEntry
 * by id and tell tournaments apart from single games.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class BaseGameMode : PoolJson {
  
  [RequireType(typeof(LocalizedStringEntry))]
  [DefaultNameField]
  [JsonDataField(true)]
  public ManagedEntryRef modeName;

  [RequireType(typeof(QUALARATextureAsset))]
  [HideInInspector]
  [JsonDataField]
  public AssetManagerRef icon;

  [JsonDataField("1", true)]
  public int numberOfRounds = 1;

  [JsonDataField("2", true)]
  public int playersPerGame = 2;

  [JsonDataField(true)]
  public SharedGameData.RoomType roomType;

  [JsonDataField("true", true)]
  public bool saveGamesToDatabase = true;

  [JsonDataField("true", true)]
  public bool deleteGamesUponCompletion = true;

  [JsonDataField("true", true)]
  public bool startGamesIndependently = true;

  [JsonDataField("false", true)]
  public bool allowDisconnectedUsersToReconnect = false;
  
  /// <summary>
  /// Measured in milliseconds, so the default of 60000 is one minute.
  /// </summary>
  [JsonDataField("60000", true)]
  public int disconnectedUserTimeoutTimeInMS = 60000;

  [JsonDataField("3", true)]
  public int mergingBrackets_numberOfBrackets = 3;

  [JsonDataField("true", true)]
  public bool isAsyncGame = true;
  
  [JsonDataField("true", true)]
  public bool allowGameChat = true;

  [JsonDataField("false", true)]
  public bool allowRematches = false;

  [JsonDataField("false", true)]
  public bool allowTournamentChat = false;

  [JsonDataField("false", true)]
  public bool isPickupGame = false;

  [JsonDataField("false", true)]
  public bool usesGameRequests = false;

  [JsonDataField("false", true)]
  public bool sendTourneyCompleteNotification = false;

  [JsonDataField("false", true)]
  public bool sendTourneyYourTurnNotification = false;

  [JsonDataField("false", true)]
  public bool sendYourTurnNotification = false;

  [JsonDataField("35", true)]
  public int xpReward_wonGame = 35;

  [JsonDataField("15", true)]
  public int xpReward_lostGame = 15;

  [JsonDataField("0", true)]
  public int xpReward_wonTournament = 0;

  /// <summary>
  /// Searches the entries from the game mode folder one by one and returns null when no id matches.
  /// </summary>
  public static GameModeEntry GetGameModeEntry(int key) {
    GameModeEntry[] entries = GlobalOptions.instance.gameModeFolderRef.GetEntries() as GameModeEntry[]; 
    for (int i = 0; i < entries.Length; i++) {
      if (entries[i].id == key) {
        return entries[i];
      }
    }
    return null;
  }

  /// <summary>
  /// A mode is a tournament when it has more than one round, so 1 round is a single game and 3
  /// rounds is a tournament.
  /// </summary>
  public static bool IsTournament(GameModeEntry entry) {
    return entry.numberOfRounds > 1;
  }

}
