/*
 * Holds global tuning values loaded from JSON: slot counts, levelling, rewards, ranking ranges,
 * friend limits and version strings. Each field has a JsonDataField attribute. Most scalar fields
 * give a default as a string, such as "1000" for startingElo. The arrays, notifications and rules
 * fields give no default. The spawn and despawn hooks are empty, so this class only carries data.
 */
using UnityEngine;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class GameSettings : BaseGameSettings
{
    [JsonDataField(true)]
    public SharedGameData.CollectibleScoringAndGenerationRules collectibleRules;

    [JsonDataField(true)]
    public SharedGameData.PushNotification genericRewardNotification;

    [JsonDataField(true)]
    public SharedGameData.PushNotification topScoreRewardNotification;

    [JsonDataField("1", true)]
    public int initialNativeStatValue;

    /// <summary>
    /// Trick slots default to 1 at the start and to a cap of 6 in maxTrickSlotCount.
    /// </summary>
    [JsonDataField("1", true)]
    public int initialTrickSlotCount;

    [JsonDataField("6", true)]
    public int maxTrickSlotCount;

    /// <summary>
    /// Buff slots default to 1 at the start and to a cap of 3.
    /// </summary>
    [JsonDataField("1", true)]
    public int initialBuffSlotCount;

    [JsonDataField("3", true)]
    public int maxBuffSlotCount;

    [JsonDataField("3", true)]
    public int statPointsPerLevel;

    [JsonDataField(true)]
    public int[] experienceToLevel;

    [JsonDataField(true)]
    public int[] baseExperience;

    [JsonDataField(true)]
    public int[] baseCash;

    [JsonDataField("5", true)]
    public int maxTricksPerRun;

    /// <summary>
    /// This default string keeps the C# float suffix "f", unlike the other numeric defaults.
    /// </summary>
    [JsonDataField(".002f", true)]
    public float trickMultiplier;

    [JsonDataField(true)]
    public int[] trickSlotUnlockLevels;

    [JsonDataField(true)]
    public int[] buffSlotUnlockLevels;

    [JsonDataField(".002f", true)]
    public float collectibleMultiplier;

    [JsonDataField(true)]
    public int[] proDiamonds;

    /// <summary>
    /// The default start of 1000 lies inside the default range of 100 to 10000 set by the next two
    /// fields.
    /// </summary>
    [JsonDataField("1000", true)]
    public double startingElo;

    [JsonDataField("100", true)]
    public double minimumElo;

    [JsonDataField("10000", true)]
    public double maximumElo;

    [JsonDataField("5.0", true)]
    public double eloSortVariance;

    [JsonDataField("50", true)]
    public int competitorsPerBracket;

    [JsonDataField("250", true)]
    public int friendLimit;

    [JsonDataField("10", true)]
    public int maxFriendsPerBracket;

    /// <summary>
    /// By default friends are matched within 50, half the 100 allowed for other competitors.
    /// </summary>
    [JsonDataField("100.0", true)]
    public double maxCompetitorEloDifference;

    [JsonDataField("50.0", true)]
    public double maxFriendEloDifference;

    [JsonDataField(true)]
    public float[] defaultLeagueBoundaries;

    [JsonDataField(true)]
    public int[] bracketRankingBaseCash;

    [JsonDataField(true)]
    public float[] leagueCashMultiplier;

    [JsonDataField(true)]
    public int[] bracketDiamondReward;

    [JsonDataField(true)]
    public float[] bracketCashMultiplier;

    [JsonDataField(true)]
    public float[] highScoreCashMultiplier;

    [JsonDataField("7", true)]
    public int maxDaysToComputeRewards;

    [JsonDataField("2", true)]
    public int freeDailyTickets;

    /// <summary>
    /// Unlike androidVersionId, this string has no default.
    /// </summary>
    [JsonDataField(true)]
    public string currentVersionId;

    /// <summary>
    /// The default is written with escaped quotes around 1.0, while the numeric defaults have none.
    /// </summary>
    [JsonDataField("\"1.0\"", true)]
    public string androidVersionId;

    public override void OnJsonSpawn() {}

    public override void OnDespawn() {}
}
