/*
 * Declares global game settings, with defaults for starting coins, game limits, timeouts and
 * default items.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class BaseGameSettings : PoolJson {

  [JsonDataField("2000", true)]
  public int startingCoins = 2000;
  
  [JsonDataField("-1", true)]
  public int maxGamesUserCanCreate = -1;

  /// <summary>
  /// 86400 seconds is one day.
  /// </summary>
  [JsonDataField("86400", true)]
  public int dailyRewardsTimeoutSeconds = 86400;
  
  [JsonDataField("300000", true)]
  public int matchMakingKeepAliveTime = 300000; // 5 minutes

  [JsonDataField("300000", true)]
  public int friendsGameKeepAliveTime = 300000; // 5 minutes

  [JsonDataField("10", true)]
  public int gameOverListSize = 10;

  [JsonDataField("-1", true)]
  public int gameOverLifeTimeInDays = -1;

  [JsonDataField("-1", true)]
  public int maxConcurrentGames = -1;

  [JsonDataField("-1", true)]
  public int maxGamesPerOpponent = -1;

  [JsonDataField("30f", true)]
  public float totalTimeForThinkingInDays = 30f;

  /// <summary>
  /// An array of references that RequireType restricts to ItemEntry records.
  /// </summary>
  [RequireType(typeof(ItemEntry))]
  [JsonDataField(true)]
  public ManagedEntryRef[] defaultItems;
}
