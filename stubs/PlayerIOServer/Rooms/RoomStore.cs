// Stand-in for the Player.IO room server: the backend's stored data (the web API's Store) as the room handlers reach
// it - BigDB objects by table and key as the client's DatabaseObjects, each player's PayVault coins and items, and the
// simple accounts.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal;
using PlayerIOServer.WebApi;
using SharedGameData;

namespace PlayerIOServer.Rooms
{
	public class RoomStore
	{
		public class StoredItem
		{
			public string ItemKey;
			public DatabaseObject Properties;
		}

		public readonly Store Store;

		public RoomStore(Store store)
		{
			Store = store;
		}

		/// <summary>A copy of the object at key in table, or null when there is none</summary>
		public DatabaseObject Load(string table, string key)
		{
			lock (Store.Sync)
			{
				Store.StoredObject stored = key == null ? null : Store.Find(table, key);
				return stored == null ? null : ToObject(stored.Properties);
			}
		}

		public void Save(string table, string key, DatabaseObject obj)
		{
			lock (Store.Sync)
			{
				Store.StoredObject stored = Store.Find(table, key);
				if (stored == null)
				{
					Store.Add(table, key, BigDB.ToWire(obj.properties));
					return;
				}
				stored.Properties = BigDB.ToWire(obj.properties);
				stored.Version++;
			}
		}

		/// <summary>A copy of every object of table with its key</summary>
		public List<KeyValuePair<string, DatabaseObject>> All(string table)
		{
			List<KeyValuePair<string, DatabaseObject>> all = new List<KeyValuePair<string, DatabaseObject>>();
			lock (Store.Sync)
			{
				foreach (KeyValuePair<string, Store.StoredObject> stored in Store.All(table))
				{
					all.Add(new KeyValuePair<string, DatabaseObject>(stored.Key, ToObject(stored.Value.Properties)));
				}
			}
			return all;
		}

		public void DeleteTable(string table)
		{
			lock (Store.Sync)
			{
				Store.DeleteTable(table);
			}
		}

		public int Coins(string userId)
		{
			lock (Store.Sync)
			{
				return Store.VaultOf(userId).Coins;
			}
		}

		public void SetCoins(string userId, int count)
		{
			lock (Store.Sync)
			{
				Store.Vault vault = Store.VaultOf(userId);
				vault.Coins = count;
				vault.Version++;
			}
		}

		/// <summary>The items in the user's PayVault</summary>
		public List<StoredItem> Items(string userId)
		{
			List<StoredItem> items = new List<StoredItem>();
			lock (Store.Sync)
			{
				foreach (PlayerIOChannel.VaultItem item in Store.VaultOf(userId).Items)
				{
					items.Add(new StoredItem { ItemKey = item.ItemKey, Properties = ToObject(item.Properties) });
				}
			}
			return items;
		}

		/// <summary>Gives the user an item, with the properties of its PayVault item data (table "PayVaultItems")</summary>
		public void GiveItem(string userId, string itemKey)
		{
			lock (Store.Sync)
			{
				Store.StoredObject data = Store.Find(Store.PayVaultItemsTable, itemKey);
				Store.Vault vault = Store.VaultOf(userId);
				vault.Items.Add(new PlayerIOChannel.VaultItem
				{
					Id = Guid.NewGuid().ToString("N"), ItemKey = itemKey, PurchaseDate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
					Properties = data == null ? new List<PlayerIOChannel.ObjectProperty>() : data.Properties,
				});
				vault.Version++;
			}
		}

		/// <summary>The simple account that has the user id, or null</summary>
		public Store.Account AccountOf(string userId)
		{
			lock (Store.Sync)
			{
				Store.Account account = userId.StartsWith("simple") ? Store.FindAccount(userId.Substring("simple".Length)) : null;
				return account != null && account.UserId == userId ? account : null;
			}
		}

		/// <summary>The user's profile (table "SecureProfileData"), a new one when the user has none yet</summary>
		public SecureProfileData LoadProfile(string userId)
		{
			SecureProfileData profile = new SecureProfileData();
			DatabaseObject stored = Load("SecureProfileData", userId);
			if (stored != null)
			{
				profile.LoadFromDatabaseObject(stored);
			}
			return profile;
		}

		public void SaveProfile(string userId, SecureProfileData profile)
		{
			DatabaseObject obj = new DatabaseObject();
			profile.SaveToDatabaseObject(obj);
			Save("SecureProfileData", userId, obj);
		}

		/// <summary>
		/// The game settings that the game's TuningDataManager keeps in TuningData "GameSettings" (the one entry, under
		/// its id), or their defaults
		/// </summary>
		public GameSettingsServerData GameSettings()
		{
			GameSettingsServerData settings = new GameSettingsServerData();
			DatabaseObject stored = Load("TuningData", "GameSettings");
			if (stored != null)
			{
				foreach (object entry in stored.properties.Values)
				{
					if (entry is DatabaseObject)
					{
						settings.LoadFromDatabaseObject((DatabaseObject)entry);
						break;
					}
				}
			}
			return settings;
		}

		/// <summary>A game mode's settings from TuningData "GameModes" (entries under their ids), or their defaults</summary>
		public GameModeServerData GameMode(string gameModeId)
		{
			GameModeServerData mode = new GameModeServerData();
			DatabaseObject stored = Load("TuningData", "GameModes");
			if (stored != null && gameModeId != null && stored.GetObject(gameModeId) != null)
			{
				mode.LoadFromDatabaseObject(stored.GetObject(gameModeId));
			}
			return mode;
		}

		private static DatabaseObject ToObject(List<PlayerIOChannel.ObjectProperty> properties)
		{
			DatabaseObject obj = new DatabaseObject();
			BigDB.Fill(obj, properties);
			return obj;
		}
	}
}
