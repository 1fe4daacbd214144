/*
 * Declares rank data and a static list of all RankEntry records. The list is built on first use
 * and sorted by rankLevel from highest to lowest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[AddComponentMenu("")]
public abstract class BaseRank : PoolJson {

  [RequireType(typeof(QUALARATextureAsset))]
  [JsonDataField]
  public AssetManagerRef icon;

  [DefaultNameField]
  [RequireType(typeof(LocalizedStringEntry))]
  [JsonDataField]
  public ManagedEntryRef title;

  [JsonDataField]
  public int rankLevel;

  protected static List<RankEntry> ranksList = null;

  public static RankEntry GetRankEntryFromRankLevel(int rankLevel) {
    InitRanksList();
    RankEntry entry = null;
    // Indexes the list by position, so any value outside 0 to Count-1 returns null.
    if (rankLevel >= 0 && rankLevel < ranksList.Count) {
      entry = ranksList[rankLevel];
    }

    return entry;
  }

  protected static void InitRanksList() {
    // Built only once, so entries added to JsonManager after that are not picked up.
    if (ranksList != null) {
      return;
    }

    var entries = JsonManager.ManagedEntriesDictionary[typeof(RankEntry)];
    var entriesDictionary = entries.ToDictionary(entry => entry.Key, entry => (RankEntry)entry.Value);

    ranksList = entriesDictionary.Values.OrderByDescending(managedEntry => managedEntry.rankLevel).ToList();
  }
}
