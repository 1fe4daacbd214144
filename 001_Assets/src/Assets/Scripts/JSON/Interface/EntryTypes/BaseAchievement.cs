/*
 * Declares the serialized fields shared by achievement entries: icon, descriptions, rewards, score
 * target and progress. It also provides static checks on an AchievementEntry. An achievement is
 * complete when currentScore reaches targetScore. It is unlocked when it has no unlockedBy
 * reference or the referenced achievement is itself complete.
 */
using UnityEngine;

[AddComponentMenu("")]
[JsonDataClass(false, true, true)]
public abstract class BaseAchievement : PoolJson {
  
  [RequireType(typeof(QUALARATextureAsset))]
  [HideInInspector]
  [JsonDataField]
  public AssetManagerRef icon;
  
  [RequireType(typeof(LocalizedStringEntry))]
  [HideInInspector]
  [JsonDataField]
  public ManagedEntryRef incompleteDescription;
  
  [RequireType(typeof(LocalizedStringEntry))]
  [HideInInspector]
  [JsonDataField]
  public ManagedEntryRef completeDescription;

  [HideInInspector]
  [JsonDataField(true)]
  public int coinsReward = 0;

  [HideInInspector]
  [JsonDataField(true)]
  public int xpReward = 0;

  [RequireType(typeof(ItemEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef[] payVaultRewardIDs;
  
  [RequireType(typeof(AchievementEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef inheritsFrom;

  [RequireType(typeof(AchievementEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef unlockedBy;

  [DefaultNameField]
  [RequireType(typeof(LocalizedStringEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef title;
  
  /// <summary>
  /// Defaults to 1, so a new achievement completes at its first point of progress.
  /// </summary>
  [HideInInspector]
  [JsonDataField(true)]
  public int targetScore = 1;

  [HideInJsonDataEditor]
  [JsonDataField]
  public int currentScore = 0;
  [HideInJsonDataEditor]
  [JsonDataField]
  public int otherScore = 0;
  
  public static bool IsAchievementComplete(AchievementEntry entry) {
    return entry.currentScore >= entry.targetScore;
  }

  public static bool IsAchievementUnlocked(AchievementEntry entry) {
    // An id of zero or less means there is no prerequisite. A positive id is looked up through
    // JsonManager, and that entry must exist.
    if (entry.unlockedBy.id <= 0) {
      return true;
    }

    AchievementEntry unlockedBy = JsonManager.GetEntry<AchievementEntry>(entry.unlockedBy.id);
    return unlockedBy.currentScore >= unlockedBy.targetScore;
  }
}
