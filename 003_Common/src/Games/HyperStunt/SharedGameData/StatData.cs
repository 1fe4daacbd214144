using System;
using System.IO;
using System.Collections.Generic;
using PlayerIOClient;

namespace SharedGameData
{
	[Serializable]
	public class StatData : BaseData
	{
		//Cap constant for a stat if it's not due to a bonus
		public const float NormalCap = 100f;
		
		//The list of stats
		public readonly List<Stat> nativeStats = new List<Stat> { Stat.Acceleration, Stat.Edging, Stat.Speed, Stat.Spin, Stat.Tricks, Stat.Reflexes };
		
		//Lookups from a stat to its native value and to its aggregated boosts
		//All the methods for calculating stats do error checking before operating on any of these, so bad boosts and stat checks are
		//not a problem
		private Dictionary<Stat, float> native = new Dictionary<Stat, float>();
		private Dictionary<Stat, float> maximums = new Dictionary<Stat, float>();
		private Dictionary<Stat, float> sums = new Dictionary<Stat, float>();
		private Dictionary<Stat, float> products = new Dictionary<Stat, float>();
		
		//This maps item ids to the list of bonuses they grant
		private Dictionary<int, List<StatBoost>> itemDatabase = new Dictionary<int, List<StatBoost>>();
		
		//These are the items that are currently around to affect bonuses, and affected bonuses
		//Keeping track of this lets us remember which items are equipped
		private List<int> lastLoadedItems = new List<int>();

		public StatData()
		{
			for (int i = 0; i < nativeStats.Count; i++)
			{
				native[nativeStats[i]] = 0f;
			}
		}

		//Is this a native stat?
		public bool IsNativeStat(Stat stat)
		{
			return native.ContainsKey(stat);
		}

		//Gets the native value of a stat
		public float GetNative(Stat stat)
		{
			if (IsNativeStat(stat))
				return native[stat];

			Print.LogWarning("Attempt to get a native value for non-native stat " + stat);
			return 0f;
		}

		//Gets the capped native value of a stat, affected by normal cap. Negative values are changed to 0
		public float GetCappedNative(Stat stat)
		{
			return Math.Min(Math.Max(GetNative(stat), 0), NormalCap); 
		}

		//Sets the native value of the stat
		public void SetNative(Stat stat, float value)
		{
			if (IsNativeStat(stat))
				native[stat] = value;
			else
				Print.LogWarning("Attempt to set a native value for a non-native stat " + stat);
		}

		//Is there any boost for this stat?
		public bool GetBoostPresence(Stat stat)
		{
			return maximums.ContainsKey(stat);
		}

		//Gets the maximum stat from the native value and a boost value, assuming negative is bad
		public float GetMaximum(Stat stat)
		{
			float value = 0f;

			if (IsNativeStat(stat))
				value = Math.Max(value, native[stat]);

			if (GetBoostPresence(stat))
				value = Math.Max(value, maximums[stat]);

			return value;
		}

		//Gets the sum of a stat
		public float GetSum(Stat stat)
		{
			float value = 0f;

			if (IsNativeStat(stat))
				value += native[stat];

			if (GetBoostPresence(stat))
				value += sums[stat];

			return value;
		}

		//Gets the capped sum of a stat, not allowing negative values to be there
		public float GetCappedSum(Stat stat)
		{
			return Math.Min(Math.Max(GetSum(stat), 0f), NormalCap);
		}

		//Gets the product of a stat from multiplying all the present values together, multiplying 1 in ase no stuff is there
		public float GetProduct(Stat stat)
		{
			float value = 1f;

			if (IsNativeStat(stat))
				value *= native[stat];

			if (GetBoostPresence(stat))
				value *= products[stat];

			return value;
		}
		
		//This registers a single item into the stat database
		public void LoadItem(int item, IEnumerable<StatBoost> itemStatBonuses)
		{
			//Copy the stat database we were given, or make it a blank so we get rid of any previous stat's in an existing slot
			List<StatBoost> castedStatBonuses = null;
			if (itemStatBonuses != null)
				castedStatBonuses = new List<StatBoost>(itemStatBonuses);
			
			//Add this item to the database
			itemDatabase[item] = castedStatBonuses;
		}
		
		//Loads the whole item database from a PlayerIO Pay Vault, usually the client thing. This packs up the item id and stat boosts for each thing
		//You may have to reload the items that are equipped for this to work right after this has been called in order to prevent weirdness if
		//you bought a new item before it was loaded
		public void RefreshPayVault(PayVault vault)
		{
			bool refreshedBoosts = false;
			for (int i = 0; i < vault.Items.Length; i++)
			{
				VaultItem vaultItem = vault.Items[i];

				//We need to extract the stats out of the vault and store them into a stat bonus array
				StatBoost[] boosts = null;
				if (vaultItem.Contains("stats"))
				{
					DatabaseArray databaseArray = vaultItem.GetArray("stats");
					boosts = new StatBoost[databaseArray.Count];
					for (int j = 0; j < databaseArray.Count; j++)
					{
						if (databaseArray.Contains(j))
						{
							DatabaseObject currentBoost = databaseArray.GetObject(j);

							boosts[j] = new StatBoost();
							boosts[j].stat = (Stat)currentBoost.GetInt("stat", 0);
							boosts[j].value = currentBoost.GetFloat("value", 0);
						}
						else
						{
							boosts[j] = null;
						}
					}
				}

				//The item key is expected to be the integer item id
				int itemId;
				if (int.TryParse(vaultItem.ItemKey, out itemId))
				{
					if (boosts != null && boosts.Length > 0)
					{
						LoadItem(itemId, boosts);
					}
					else
					{
						LoadItem(itemId, null);
					}
					refreshedBoosts = true;
				}
				else
				{
					Print.LogError("Item has non-integer key: " + vaultItem.ItemKey);
				}
				
			}
			
			//Refresh all our current boost values if we got any items off that vault
			if (refreshedBoosts)
				RefreshBoosts();
		}
		
		//This loads a bunch of item database objects to load up stats
		public void LoadDBItems(IList<int> items, IList<DatabaseObject> objs)
		{
			if (items.Count != objs.Count)
			{
				Print.LogError("Received different amount of database items and objects to load to StatData.");
				return;
			}
			
			for (int i = 0; i < items.Count; i++)
			{
				ItemServerData itemData = new ItemServerData();
				itemData.LoadFromDatabaseObject(objs[i]);
				LoadItem(items[i], itemData.stats);
			}
			RefreshBoosts();
		}
		
		//Refactored version of LoadDBItems for quick copying
		public void LoadDBItems(Dictionary<int, ItemServerData> items)
		{
			foreach (KeyValuePair<int, ItemServerData> kvp in items)
				LoadItem(kvp.Key, kvp.Value.stats);

			RefreshBoosts();
		}
		
		//Checks through all the items you have loaded into the database, refigures out all the boosts, and sets up the stat
		//lookups for maximum, sum, and product
		public void RefreshBoosts()
		{
			RefreshBoosts(lastLoadedItems);
		}

		//Check through all the items you have loaded into the database, refigures out all the boosts, based on which items are equipped
		//this algorithm more or less works for all maximum, sum, and products as aggregation methods
		public void RefreshBoosts(IEnumerable<int> equippedItems)
		{
			//Copy out all the equipped items to our last loaded items field, so we remember what we had
			lastLoadedItems = new List<int>(equippedItems);

			//It is possible of this method to be called with items that aren't in the StatData database. These items have no stat
			//bonuses, but we're starting to pass around nonexistent item ids so it's best to strip them out
			for (int i = lastLoadedItems.Count - 1; i >= 0; i--)
			{
				//There is no item with id 0, so it's a way to spot an empty slot
				if (lastLoadedItems[i] == 0)
					lastLoadedItems.RemoveAt(i);
			}

			//Clear out all the boost data, because we want to start from afresh
			maximums.Clear();
			sums.Clear();
			products.Clear();

			//Iterate through all *loaded* items (if a constructed player equips an unloaded item, say if we forgot to refresh the
			//database items) and look at their boosts. If the boosts has length 0 let it fall through, or else iterate through each
			//one adding the boost into account
			for (int i = 0; i < lastLoadedItems.Count; i++)
			{
				if (itemDatabase.ContainsKey(lastLoadedItems[i]) && itemDatabase[lastLoadedItems[i]] != null)
				{
					foreach (StatBoost statBoost in itemDatabase[lastLoadedItems[i]])
					{
						if (statBoost != null)
							AddBoost(statBoost.stat, statBoost.value);
					}
				}
			}
		}
		
		//Adds a single boost value into the maximum, sum, and product lookups
		private void AddBoost(Stat stat, float value)
		{
			//Add the stat boost into the maximum, sum, and product areas
			if (maximums.ContainsKey(stat))
				maximums[stat] = Math.Max(maximums[stat], value);
			else
				maximums[stat] = value;

			if (sums.ContainsKey(stat))
				sums[stat] += value;
			else
				sums[stat] = value;

			if (products.ContainsKey(stat))
				products[stat] *= value;
			else
				products[stat] = value;
		}

		//Saves a stat record down into a database
		public override void Save(DatabaseObject dbObj)
		{
			//Save down all the native stats
			int i;
			for (i = 0; i < nativeStats.Count; i++)
			{
				string statKey = "native" + nativeStats[i];
				dbObj.Set(statKey, native[nativeStats[i]]);
			}

			//Save all the items
			DatabaseArray itemLoads = new DatabaseArray();
			for (i = 0; i < lastLoadedItems.Count; i++)
			{
				itemLoads.Add(lastLoadedItems[i]);
			}
			dbObj.Set("itemsLoaded", itemLoads);
		}
		
		//Loads up all the native stuff out of a database and recalculates the boosts with the items present
		public override void Load(DatabaseObject dbObj)
		{			
			//Go through each native stat and see if it's present in the stat record, then set it if it is
			int i;
			for (i = 0; i < nativeStats.Count; i++)
			{
				string statKey = "native" + nativeStats[i];
				if (dbObj.Contains(statKey))
				{
					native[nativeStats[i]] = dbObj.GetFloat(statKey);
				}
			}

			//Clear out items loaded and read them out of the database
			lastLoadedItems.Clear();
			if (dbObj.Contains("itemsLoaded"))
			{
				DatabaseArray itemsLoaded = dbObj.GetArray("itemsLoaded");
				for (i = 0; i < itemsLoaded.Count; i++)
				{
					lastLoadedItems.Add(itemsLoaded.GetInt(i));
				}
			}
			
			//Refresh the boosts we have based on our current items
			RefreshBoosts();
		}

		protected override void WriteToBytes(BinaryWriter bw)
		{
			for (int i = 0; i < nativeStats.Count; i++)
			{
				bw.Write(native[nativeStats[i]]);
			}
			bw.Write(lastLoadedItems.Count);
			for (int i = 0; i < lastLoadedItems.Count; i++)
			{
				bw.Write(lastLoadedItems[i]);
			}
		}

		protected override void ReadFromBytes(BinaryReader br)
		{
			for (int i = 0; i < nativeStats.Count; i++)
			{
				native[nativeStats[i]] = br.ReadSingle();
			}
			lastLoadedItems.Clear();
			int numItems = br.ReadInt32();
			for (int i = 0; i < numItems; i++)
			{
				lastLoadedItems.Add(br.ReadInt32());
			}
			
			RefreshBoosts();
		}
	}
}
