/*
 * Holds one challenge's configuration and pushes it onto a Challenge component. It has the same
 * shape as an achievement entry plus an accrueWhileLocked flag. Every spawn and stub overload
 * resolves the prefab through GetPrefabName and calls the base class's name-based version.
 * PopulatePrefab then copies each field, configured and runtime, onto the spawned object.
 */
using System;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class ChallengeEntry : JsonToMonoEntry
{
	public const string prefabName = "Challenge";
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

	[RequireType(typeof(ChallengeEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef inheritsFrom = 0;

	[RequireType(typeof(ChallengeEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef unlockedBy = 0;

	[RequireType(typeof(ItemEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef[] payVaultRewardIDs;

	/// <summary>
	/// Set to true when the entry is constructed; PopulatePrefab hands it to the Challenge
	/// component unchanged.
	/// </summary>
	[JsonDataField(true)]
	public bool accrueWhileLocked = true;

	/// <summary>
	/// Runtime progress counters that are not marked as JSON data fields, yet PopulatePrefab still
	/// forwards them to the component.
	/// </summary>
	internal int currentScore;

	internal int otherScore;

	public override string GetPrefabName()
	{
		return prefabName;
	}

	public override PoolRef SpawnPrefab()
	{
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
		// Requires a Challenge component on the object; a missing one makes the cast null and the
		// next line throw. Adding a field means adding its copy here as well.
		Challenge challenge = (Challenge)go.GetComponent(typeof(Challenge));
		challenge.icon = icon;
		challenge.title = title;
		challenge.incompleteDescription = incompleteDescription;
		challenge.completeDescription = completeDescription;
		challenge.targetScore = targetScore;
		challenge.coinsReward = coinsReward;
		challenge.xpReward = xpReward;
		challenge.payVaultRewardIDs = payVaultRewardIDs;
		challenge.inheritsFrom = inheritsFrom;
		challenge.unlockedBy = unlockedBy;
		challenge.accrueWhileLocked = accrueWhileLocked;
		challenge.currentScore = currentScore;
		challenge.otherScore = otherScore;
	}
}
