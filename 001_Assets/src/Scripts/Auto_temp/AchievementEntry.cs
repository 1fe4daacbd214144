/*
 * Holds the data of one achievement: score target, coin and XP rewards, icon, localized title and
 * descriptions, links to other achievement entries and reward item references. Every spawn and
 * stub overload routes through GetPrefabName to the base class's name-based version.
 * PopulatePrefab copies each field onto the Achievement component of the spawned object, including
 * the two internal score counters.
 */
using System;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class AchievementEntry : JsonToMonoEntry
{
	public const string prefabName = "Achievement";
	public const int GeneratedHashCode = 1261864761;

	[JsonDataField(true)]
	public int targetScore;

	[JsonDataField(true)]
	public int coinsReward;

	[JsonDataField(true)]
	public int xpReward;

	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef icon = string.Empty;

	[RequireType(typeof(LocalizedStringEntry))]
	[JsonDataField(true)]
	[DefaultNameField]
	public ManagedEntryRef title = 0;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef incompleteDescription = 0;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef completeDescription = 0;

	[RequireType(typeof(AchievementEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef inheritsFrom = 0;

	[RequireType(typeof(AchievementEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef unlockedBy = 0;

	[RequireType(typeof(ItemEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef[] payVaultRewardIDs;

	/// <summary>
	/// Runtime progress with no JsonDataField attribute; PopulatePrefab still passes it to the
	/// component along with the configured data.
	/// </summary>
	internal int currentScore;

	internal int otherScore;

	public override string GetPrefabName()
	{
		return AchievementEntry.prefabName;
	}

	public override PoolRef SpawnPrefab()
	{
		// The parameterless overload places the prefab at the origin with no parent.
		return SpawnPrefab(GetPrefabName(), Vector3.zero, default(Quaternion), null);
	}

	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}

	public override void PopulatePrefab(GameObject go)
	{
		// The object must carry an Achievement component, or the cast yields null and the next
		// line throws. A new field needs its own copy line here to reach the component.
		Achievement achievement = (Achievement)go.GetComponent(typeof(Achievement));
		achievement.icon = icon;
		achievement.title = title;
		achievement.incompleteDescription = incompleteDescription;
		achievement.completeDescription = completeDescription;
		achievement.targetScore = targetScore;
		achievement.coinsReward = coinsReward;
		achievement.xpReward = xpReward;
		achievement.payVaultRewardIDs = payVaultRewardIDs;
		achievement.inheritsFrom = inheritsFrom;
		achievement.unlockedBy = unlockedBy;
		achievement.currentScore = currentScore;
		achievement.otherScore = otherScore;
	}
}
