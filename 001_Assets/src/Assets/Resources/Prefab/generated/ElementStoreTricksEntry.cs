/*
 * Describes one store trick item: prices, rewards, stat boosts, unlock level, and references to
 * the trick, skin, slot, name and other entries. Spawn and stub calls pass prefabName to the base
 * class, and PopulatePrefab then copies every field onto the ElementStoreTricks component
 * unchanged.
 */
using System;
using UnityEngine;
using co.uk.MonkeyUIToolkit.JsonToMono;

[Serializable]
public class ElementStoreTricksEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementStoreTricks";
	
	public const Int32 GeneratedHashCode = 1261864761;
	
	[JsonDataField(true)]
	public SharedGameData.StatBoost[] stats;
	[JsonDataField(true)]
	public SharedGameData.SkinSlot skinSlot;
	[JsonDataField(true)]
	public SharedGameData.BuildType modelType;
	[JsonDataField(true)]
	public SharedGameData.DefaultItemType defaultItemType;
	[JsonDataField(true)]
	public System.Int32 PriceGameCash;
	[JsonDataField(true)]
	public System.Int32 numTicketsAwarded;
	[JsonDataField(true)]
	public System.Int32 PriceCoins;
	[JsonDataField(true)]
	public System.Int32 PriceUSD;
	[JsonDataField(true)]
	public System.Int32 coinCredit;
	/// <summary>
	/// Tagged with ItemEntry as the required type; the array is given to the component as the same
	/// instance, so later changes to it are seen by both.
	/// </summary>
	[RequireType(typeof(ItemEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef[] bundleItems;
	[JsonDataField(true)]
	[RequireType(typeof(ElementTrickEntry))]
	public ManagedEntryRef trick = (ManagedEntryRef)0;
	[RequireType(typeof(EquippableSkinEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef skin = (ManagedEntryRef)0;
	/// <summary>
	/// Starts at 1 rather than 0 for new entries.
	/// </summary>
	[JsonDataField(true)]
	public Int32 levelUnlock = 1;
	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef icon = (AssetManagerRef)string.Empty;
	/// <summary>
	/// Marked as the default name field; it is passed on as an entry reference, not turned into
	/// text the way the trick list entry handles its name.
	/// </summary>
	[DefaultNameField]
	[RequireType(typeof(LocalizedStringEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef itemName = (ManagedEntryRef)0;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef description = (ManagedEntryRef)0;
	[JsonDataField(true)]
	[RequireType(typeof(ItemSlotEntry))]
	public ManagedEntryRef slot = (ManagedEntryRef)0;
	[RequireType(typeof(ManagedEntry))]
	public ManagedEntryRef itemDataEntry = (ManagedEntryRef)0;
	
	public override String GetPrefabName()
	{
		return prefabName;
	}

	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), null);
	}

	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}
	
	/// <summary>
	/// Requires an ElementStoreTricks component on go, since a failed as cast leaves editor null
	/// before the first assignment.
	/// </summary>
	public override void PopulatePrefab(GameObject go)
	{var editor = go.GetComponent(typeof(ElementStoreTricks)) as ElementStoreTricks;
editor.stats = stats;
editor.trick = trick;
editor.skinSlot = skinSlot;
editor.skin = skin;
editor.levelUnlock = levelUnlock;
editor.modelType = modelType;
editor.defaultItemType = defaultItemType;
editor.PriceGameCash = PriceGameCash;
editor.numTicketsAwarded = numTicketsAwarded;
editor.icon = icon;
editor.itemName = itemName;
editor.description = description;
editor.PriceCoins = PriceCoins;
editor.PriceUSD = PriceUSD;
editor.coinCredit = coinCredit;
editor.slot = slot;
editor.itemDataEntry = itemDataEntry;
editor.bundleItems = bundleItems;

	}
}
