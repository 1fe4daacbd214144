using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

// The store's items as the server prices and rates them (BigDB "PayVaultItems", keyed by item id), the equipment
// of the logged-in player, and the lobby requests that buy and equip.
public static class EquipmentManager
{
	public static event Action RefreshItemsSuccess;
	public static event Action RefreshItemsFailure;

	public static Dictionary<int, ItemEntry> StoreEntries = new Dictionary<int, ItemEntry>();
	public static Dictionary<int, ItemServerData> StoreServerData = new Dictionary<int, ItemServerData>();
	public static bool ItemsLoadedFromServer { get; private set; }

	public static void RefreshItems()
	{
		Dictionary<int, ItemEntry> entries = JsonManager.GetManagedEntries<ItemEntry>();
		List<string> keys = new List<string>();
		foreach (int id in entries.Keys)
		{
			keys.Add(id.ToString());
		}
		BaseGame.MyClient.BigDB.LoadKeys("PayVaultItems", keys.ToArray(),
			delegate(DatabaseObject[] dbObjs) {
				StoreEntries = new Dictionary<int, ItemEntry>();
				StoreServerData = new Dictionary<int, ItemServerData>();
				for (int i = 0; i < dbObjs.Length; i++) {
					if (dbObjs[i] == null) continue;
					int id = int.Parse(keys[i]);
					ItemServerData serverData = new ItemServerData();
					serverData.LoadFromDatabaseObject(dbObjs[i]);
					StoreServerData[id] = serverData;
					StoreEntries[id] = entries[id];
				}
				ItemsLoadedFromServer = true;
				if (RefreshItemsSuccess != null) RefreshItemsSuccess();
			},
			delegate(PlayerIOError error) {
				GeneratedPlugin.DebugLogError("Failed to load store items: " + error);
				if (RefreshItemsFailure != null) RefreshItemsFailure();
			});
	}

	public static List<ManagedEntryRef> GetEquippedItems()
	{
		List<ManagedEntryRef> items = new List<ManagedEntryRef>();
		if (BaseGame.MySecureProfileData == null) return items;
		List<int> ids = new List<int>();
		for (SkinSlot slot = 0; slot < SkinSlot.count; slot++) // the profile keeps a slot for each value before count
		{
			int id = BaseGame.MySecureProfileData.GetEquipment(slot);
			if (id > 0 && !ids.Contains(id))
			{
				ids.Add(id);
				items.Add(new ManagedEntryRef(id));
			}
		}
		return items;
	}

	// Equips locally (BaseGame.EquipItem) what the player's profile has equipped.
	public static void SetEquipmentFromProfileData()
	{
		foreach (ManagedEntryRef itemRef in GetEquippedItems())
		{
			BaseGame.EquipItem(itemRef);
		}
	}

	public static void AttemptEquip(Action<Message> successCallback, Action failureCallback, string itemId)
	{
		LobbyManager.Send(successCallback, failureCallback, "AttemptEquip", itemId);
	}

	public static void AttemptBuffPurchase(Action<Message> successCallback, Action failureCallback, string itemId, bool useSecondaryCurrency)
	{
		LobbyManager.Send(successCallback, failureCallback, "AttemptBuffPurchase", itemId, useSecondaryCurrency);
	}

	public static void AttemptIcePurchase(Action<Message> successCallback, Action failureCallback, string itemId)
	{
		LobbyManager.Send(successCallback, failureCallback, "AttemptIcePurchase", itemId);
	}

	public static void AttemptSecondaryCurrencyPurchase(Action<Message> successCallback, Action failureCallback, string itemId)
	{
		LobbyManager.Send(successCallback, failureCallback, "AttemptSecondaryCurrencyPurchase", itemId);
	}

	public static void AttemptSlotIncrease(Action<Message> successCallback, Action failureCallback, string slotId)
	{
		LobbyManager.Send(successCallback, failureCallback, "AttemptSlotIncrease", slotId);
	}

	public static void AttemptToggleIsSkier(Action<Message> successCallback, Action failureCallback)
	{
		LobbyManager.Send(successCallback, failureCallback, "AttemptToggleIsSkier");
	}
}
