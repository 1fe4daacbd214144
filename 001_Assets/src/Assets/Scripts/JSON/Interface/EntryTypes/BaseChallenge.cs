/*
 * Declares the serialized fields shared by challenge entries: icon, texts, rewards, references,
 * scores and the accrueWhileLocked flag. It also provides static checks for completion, for
 * unlocking, and for whether a challenge ends its chain.
 */
using UnityEngine;

[AddComponentMenu("")]
[JsonDataClass(false, true, true)]
public class BaseChallenge : PoolJson {
  
  [RequireType(typeof(QUALARATextureAsset))]
  [HideInInspector]
  [JsonDataField]
  public AssetManagerRef icon;

  [DefaultNameField]
  [RequireType(typeof(LocalizedStringEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef title;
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
  
  [RequireType(typeof(ChallengeEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef inheritsFrom;

  [RequireType(typeof(ChallengeEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef unlockedBy;

  [HideInInspector]
  [JsonDataField("true", true)]
  public bool accrueWhileLocked = false;

  [HideInInspector]
  [JsonDataField(true)]
  public int targetScore = 1;

  [HideInJsonDataEditor]
  [JsonDataField]
  public int currentScore = 0;
  [HideInJsonDataEditor]
  [JsonDataField]
  public int otherScore = 0;
  
  /// <summary>
  /// Complete once currentScore reaches targetScore; for example, 3 of 3 is complete and 2 of 3 is
  /// not.
  /// </summary>
  public static bool IsChallengeComplete(ChallengeEntry entry) {
    return entry.currentScore >= entry.targetScore;
  }

  /// <summary>
  /// An id of zero or less means there is no prerequisite. Otherwise the prerequisite challenge,
  /// looked up through JsonManager, must itself be complete.
  /// </summary>
  public static bool IsChallengeUnlocked(ChallengeEntry entry) {
    if (entry.unlockedBy.id <= 0) {
      return true;
    }

    ChallengeEntry unlockedBy = JsonManager.GetEntry<ChallengeEntry>(entry.unlockedBy.id);
    return unlockedBy.currentScore >= unlockedBy.targetScore;
  }

  /// <summary>
  /// A challenge is final when no challenge in BaseGame.Challenges names it as its unlockedBy. Each
  /// call copies the collection to an array and scans it, stopping at the first match.
  /// </summary>
  public static bool IsChallengeFinal(ChallengeEntry entry) {
    ChallengeEntry[] entries = BaseGame.Challenges.ToArray();
    foreach (ChallengeEntry check in entries) {
      if (check.unlockedBy.id == entry.id) {
        return false;
      }
    }

    return true;
  }
}
