// Stand-in for the Player.IO room server: the backend's stored data as the room handlers reach it - BigDB objects by
// table and key, and each player's PayVault coins and items - kept in memory.
using System.Collections.Generic;
using PlayerIOClient;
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

		/// <summary>The item key of the diamonds (ice) that a PayVault counts, as the game's GlobalOptions.diamondItemEntry names it</summary>
		public string DiamondItemKey = "701";

		private readonly Dictionary<string, Dictionary<string, DatabaseObject>> tables = new Dictionary<string, Dictionary<string, DatabaseObject>>();
		private readonly Dictionary<string, int> coins = new Dictionary<string, int>();
		private readonly Dictionary<string, List<StoredItem>> items = new Dictionary<string, List<StoredItem>>();

		/// <summary>The object at key in table, or null when there is none</summary>
		public DatabaseObject Load(string table, string key)
		{
			DatabaseObject found = null;
			Dictionary<string, DatabaseObject> objects;
			if (key != null && tables.TryGetValue(table, out objects))
			{
				objects.TryGetValue(key, out found);
			}
			return found;
		}

		public void Save(string table, string key, DatabaseObject obj)
		{
			Dictionary<string, DatabaseObject> objects;
			if (!tables.TryGetValue(table, out objects))
			{
				tables[table] = objects = new Dictionary<string, DatabaseObject>();
			}
			objects[key] = obj;
		}

		/// <summary>Every object of table with its key</summary>
		public IEnumerable<KeyValuePair<string, DatabaseObject>> All(string table)
		{
			Dictionary<string, DatabaseObject> objects;
			return tables.TryGetValue(table, out objects) ? new List<KeyValuePair<string, DatabaseObject>>(objects) : new List<KeyValuePair<string, DatabaseObject>>();
		}

		public void DeleteTable(string table)
		{
			tables.Remove(table);
		}

		public int Coins(string userId)
		{
			int count;
			coins.TryGetValue(userId, out count);
			return count;
		}

		public void SetCoins(string userId, int count)
		{
			coins[userId] = count;
		}

		public List<StoredItem> Items(string userId)
		{
			List<StoredItem> list;
			if (!items.TryGetValue(userId, out list))
			{
				items[userId] = list = new List<StoredItem>();
			}
			return list;
		}

		/// <summary>Gives the user an item, with the properties of its PayVault item data (table "PayVaultItems")</summary>
		public void GiveItem(string userId, string itemKey)
		{
			Items(userId).Add(new StoredItem { ItemKey = itemKey, Properties = Load("PayVaultItems", itemKey) ?? new DatabaseObject() });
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

		/// <summary>The game settings that the game keeps in TuningData under "GameSettings", or their defaults</summary>
		public GameSettingsServerData GameSettings()
		{
			GameSettingsServerData settings = new GameSettingsServerData();
			DatabaseObject stored = Load("TuningData", "GameSettings");
			if (stored != null)
			{
				settings.LoadFromDatabaseObject(stored);
			}
			return settings;
		}
	}
}
