/*
 * Turns three JSON collections of green, blue and black collectible entries into per-type groups,
 * ranks them by height and, when game settings exist, lets the collectible rules pick which groups
 * appear. Each play-mode Update re-initializes if needed, sorts groups by squared distance to the
 * Skater, spawns groups in range and not too high above it, despawns the rest and triggers gates
 * inside the magnet range. Entries already collected, in the saved profile for the current
 * mountain date or in this run's collectibleData, are skipped on spawn. The remaining methods
 * convert between JSON entries and collectible objects placed under this transform.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public class CollectibleManager : MonoBehaviour
{
	/// <summary>
	/// One group of collectibles of a single type; only the entry array its constructor receives is
	/// non-null, and spawnedEntries and collectibleId values use the same indices as that array.
	/// </summary>
	public class CollectibleGroup
	{
		public int groupId;
		public SharedGameData.CollectibleType collectibleType;
		public int collectibleCount;

		/// <summary>
		/// Squared distance from the group center to the Skater, rewritten by
		/// CollectibleManager.Update each frame and used only for sorting and the range test.
		/// </summary>
		public float distance;

		private Vector3 center;
		private bool isSpawned;
		private CollectibleGreenEntry[] greenEntries;
		private CollectibleBlueEntry[] blueEntries;
		private CollectibleBlackEntry[] blackEntries;
		private PoolRef[] spawnedEntries;

		/// <summary>
		/// Holds indices of entries that must not spawn; null means none are disabled, and
		/// UpdateDisabledEntries replaces it wholesale.
		/// </summary>
		public List<int> disabledEntries = new List<int>();

		public CollectibleGroup(int groupId, CollectibleGreenEntry[] greenEntries, Vector3 center)
		{
			this.groupId = groupId;
			this.collectibleType = SharedGameData.CollectibleType.Green;
			this.collectibleCount = greenEntries.Length;
			this.disabledEntries = null;

			this.greenEntries = greenEntries;
			this.center = center;
			this.spawnedEntries = new PoolRef[greenEntries.Length];
		}

		public CollectibleGroup(int groupId, CollectibleBlueEntry[] blueEntries, Vector3 center)
		{
			this.groupId = groupId;
			this.collectibleType = SharedGameData.CollectibleType.Blue;
			this.collectibleCount = blueEntries.Length;
			this.disabledEntries = null;

			this.blueEntries = blueEntries;
			this.center = center;
			this.spawnedEntries = new PoolRef[blueEntries.Length];
		}

		public CollectibleGroup(int groupId, CollectibleBlackEntry[] blackEntries, Vector3 center)
		{
			this.groupId = groupId;
			this.collectibleType = SharedGameData.CollectibleType.Black;
			this.collectibleCount = blackEntries.Length;
			this.disabledEntries = null;

			this.blackEntries = blackEntries;
			this.center = center;
			this.spawnedEntries = new PoolRef[blackEntries.Length];
		}

		public SharedGameData.UniqueCollectibleGroupIdentifier GetIdentifier()
		{
			return new SharedGameData.UniqueCollectibleGroupIdentifier(this.groupId, this.collectibleType);
		}

		/// <summary>
		/// True when no entry of the group is disabled, whether the list is null or empty.
		/// </summary>
		public bool AllowAllInOne()
		{
			return disabledEntries == null || disabledEntries.Count == 0;
		}

		public Vector3 GetCenter()
		{
			return center;
		}

		public bool IsSpawned()
		{
			return isSpawned;
		}

		/// <summary>
		/// Does nothing while already spawned, so calling it every frame is cheap; disabledEntries
		/// changes therefore only take effect after a Despawn.
		/// </summary>
		public void Spawn()
		{	
			if (isSpawned) return;
			
			if (greenEntries != null)
			{
				for (int i = 0; i < greenEntries.Length; ++i)
				{
					if (this.disabledEntries == null || this.disabledEntries.Contains(i) == false)
					{
						this.spawnedEntries[i] = greenEntries[i].SpawnPrefab();
					}
				}
			}
			
			if (blueEntries != null)
			{
				for (int i = 0; i < blueEntries.Length; ++i)
				{
					if (this.disabledEntries == null || this.disabledEntries.Contains(i) == false)
					{
						this.spawnedEntries[i] = blueEntries[i].SpawnPrefab();
					}
				}
			}
			
			if (blackEntries != null)
			{
				for (int i = 0; i < blackEntries.Length; ++i)
				{
					if (this.disabledEntries == null || this.disabledEntries.Contains(i) == false)
					{
						this.spawnedEntries[i] = blackEntries[i].SpawnPrefab();
					}
				}
			}
			
			//came inside collectible, destroy collider so raycast does not catch the collectible
			if (CollectibleManager.DebugCollidersDisabled == true)
			{
				// Slots of disabled entries were never filled, so each slot is checked before use.
				for (int i = 0; i < spawnedEntries.Length; i++)
				{
					if (spawnedEntries[i].gameObject == null) continue;
					BoxCollider boxCollider = spawnedEntries[i].gameObject.GetComponent<BoxCollider>();
					if (boxCollider) GameObject.Destroy(boxCollider);
				}
			}
			
			//register the ids, used to send collect data to server and esnure that we do not collect twice if cought by raycast and then magnet
			for (int i = 0; i < spawnedEntries.Length; i++)
			{
				if (spawnedEntries[i].transform == null) continue;
				Gate gate = spawnedEntries[i].transform.GetComponentInChildren<Gate>();
				if (gate != null)
				{
					if (gate.objectToDisable != null)
						gate.objectToDisable.SetActive(true);
					gate.isTriggered = false;
					gate.group = this;
					gate.collectibleId = i;
				}
			}

			isSpawned = true;
		}

		/// <summary>
		/// Calls Despawn on every slot, including slots left unfilled for disabled entries.
		/// </summary>
		public void Despawn()
		{
			if (!isSpawned) return;

			for (int i = 0; i < spawnedEntries.Length; ++i)
			{
				spawnedEntries[i].Despawn();
			}

			isSpawned = false;
		}

		/// <summary>
		/// Triggers gates of spawned items within Skater.magnetRange, comparing squared distances:
		/// a range of 3 gives 9, so an item 2.5 units away (6.25) is triggered.
		/// </summary>
		public void Collect()
		{
			if (!isSpawned) return;

			Vector3 position = Skater.instance.transform.position;
			float magnetSqrDist = Skater.instance.magnetRange * Skater.instance.magnetRange;

			for (int i = 0; i < spawnedEntries.Length; i++)
			{
				if (spawnedEntries[i].transform == null) continue;
				if (Vector3.SqrMagnitude(spawnedEntries[i].transform.position - position) < magnetSqrDist)
				{
					Gate gate = spawnedEntries[i].transform.GetComponentInChildren<Gate>();
					if (gate != null)
					{
						gate.Trigger();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Editor-side record of a type's parent object and its group objects keyed by name, used while
	/// building the hierarchy.
	/// </summary>
	private class GateData
	{
		public GameObject parent;
		public Dictionary<string, GameObject> groups;
	}
	
	/// <summary>
	/// Type-independent copy of one JSON entry with the prefab to instantiate for it.
	/// </summary>
	private class EntryData
	{
		public string type;
		public int groupId;
		public Vector3 position;
		public Quaternion rotation;
		public GameObject prefab;
	}

	public static CollectibleManager instance
	{
		get
		{
			return Singleton<CollectibleManager>.instance;
		}
	}

	/// <summary>
	/// World units; Update squares it before comparing with group distances.
	/// </summary>
	public float collectibleSpawnDistance = 100;
	/// <summary>
	/// Groups whose center is at least this far above the Skater are despawned regardless of
	/// distance.
	/// </summary>
	public float relDisableHeight = 10;
	/// <summary>
	/// Suffix inserted into every JSON path, selecting which data set is loaded or written.
	/// </summary>
	public string setName;

	public GameObject greenCollectiblePrefab;
	public GameObject blueCollectiblePrefab;
	public GameObject blackCollectiblePrefab;

	/// <summary>
	/// Collections made during this run; PrimeGroups registers groups here and
	/// UpdateDisabledEntries reads collected ids back from it.
	/// </summary>
	internal SharedGameData.SingleRunCollectibleData collectibleData = new SharedGameData.SingleRunCollectibleData();
	
	internal List<CollectibleGroup> groups;
	
	public bool isInitialized = false;
	
	/// <summary>
	/// Whether BaseGame settings existed at the last Update; a change in either direction forces
	/// Initialize.
	/// </summary>
	private bool gotGame = false;

	/// <summary>
	/// Rebuilds all groups from JsonManager.JsonData; existing groups are despawned first so their
	/// spawned objects are released before the list is replaced.
	/// </summary>
	public void Initialize()
	{
		//despawn and clear out all collectibles
		if (this.groups != null)
		{
			foreach (var group in this.groups)
			{
				group.Despawn();
			}
		}

		var greenEntriesWrapper = (CollectibleGreenEntries)JsonManager.JsonData[GetGreenCollectiblesJsonPath()];
		var blueEntriesWrapper = (CollectibleBlueEntries)JsonManager.JsonData[GetBlueCollectiblesJsonPath()];
		var blackEntriesWrapper = (CollectibleBlackEntries)JsonManager.JsonData[GetBlackCollectiblesJsonPath()];
		
		var cleanUniqueGroups = new List<SharedGameData.UniqueCollectibleGroupIdentifier>();
		// A group's height is the posY of the first entry seen for it, not its average.
		var heights = new Dictionary<SharedGameData.UniqueCollectibleGroupIdentifier, float>();
		
		var greenDictionary = new Dictionary<int, List<CollectibleGreenEntry>>();
		
		// Entries with the same groupId are gathered in file order; the identifier and height are
		// recorded only when a group id first appears for this type.
		for (int i = 0; i < greenEntriesWrapper.entries.Length; i++)
		{
			var entry = greenEntriesWrapper.entries[i];
			List<CollectibleGreenEntry> list;
			var groupExists = greenDictionary.TryGetValue(entry.groupId, out list);
			
			if (!groupExists)
			{
				list = new List<CollectibleGreenEntry>();
				greenDictionary[entry.groupId] = list;
				
				cleanUniqueGroups.Add(new SharedGameData.UniqueCollectibleGroupIdentifier(entry.groupId, SharedGameData.CollectibleType.Green));
				heights.Add(cleanUniqueGroups[cleanUniqueGroups.Count - 1], entry.posY);
			}
			
			list.Add(entry);
		}
		
		var blueDictionary = new Dictionary<int, List<CollectibleBlueEntry>>();
		
		for (int i = 0; i < blueEntriesWrapper.entries.Length; i++)
		{
			var entry = blueEntriesWrapper.entries[i];
			List<CollectibleBlueEntry> list;
			var groupExists = blueDictionary.TryGetValue(entry.groupId, out list);
			
			if (!groupExists)
			{
				list = new List<CollectibleBlueEntry>();
				blueDictionary[entry.groupId] = list;
				
				cleanUniqueGroups.Add(new SharedGameData.UniqueCollectibleGroupIdentifier(entry.groupId, SharedGameData.CollectibleType.Blue));
				heights.Add(cleanUniqueGroups[cleanUniqueGroups.Count - 1], entry.posY);
			}
			
			list.Add(entry);
		}
		
		var blackDictionary = new Dictionary<int, List<CollectibleBlackEntry>>();
		
		for (int i = 0; i < blackEntriesWrapper.entries.Length; i++)
		{
			var entry = blackEntriesWrapper.entries[i];
			List<CollectibleBlackEntry> list;
			var groupExists = blackDictionary.TryGetValue(entry.groupId, out list);
			
			if (!groupExists)
			{
				list = new List<CollectibleBlackEntry>();
				blackDictionary[entry.groupId] = list;
				
				cleanUniqueGroups.Add(new SharedGameData.UniqueCollectibleGroupIdentifier(entry.groupId, SharedGameData.CollectibleType.Black));
				heights.Add(cleanUniqueGroups[cleanUniqueGroups.Count - 1], entry.posY);
			}
			
			list.Add(entry);
		}
		
		// uniqueGroups is the same list object as cleanUniqueGroups, so the sort reorders it in
		// place.
		List<SharedGameData.UniqueCollectibleGroupIdentifier> uniqueGroups = cleanUniqueGroups; 
		// Negating CompareTo sorts highest first: heights 50, 80 and 20 become 80, 50, 20.
		uniqueGroups.Sort((SharedGameData.UniqueCollectibleGroupIdentifier a, SharedGameData.UniqueCollectibleGroupIdentifier b) => -heights[a].CompareTo(heights[b]));
		
		// Without game settings every group is kept; with them, the rules return the groups to use
		// for the current mountain date.
		if (BaseGame.instance != null && BaseGame.GameSettings != null)
		{
			var rules = BaseGame.GameSettings.collectibleRules;
			uniqueGroups = rules.Generate(uniqueGroups, LevelManager.CurrentMountainDate);
		}
		
		// Set lookup decides which grouped entries become CollectibleGroup objects; groups absent
		// from the rules' result are skipped.
		var existingGroups = new HashSet<SharedGameData.UniqueCollectibleGroupIdentifier>(uniqueGroups);
		
		this.groups = new List<CollectibleGroup>();
		
		foreach (var kvp in greenDictionary)
		{
			var id = new SharedGameData.UniqueCollectibleGroupIdentifier(kvp.Key, SharedGameData.CollectibleType.Green);
			if (existingGroups.Contains(id) == false) continue;

			var array = new CollectibleGreenEntry[kvp.Value.Count];
			Vector3 center = Vector3.zero;
			for (int i = 0; i < kvp.Value.Count; i++)
			{
				array[i] = kvp.Value[i];
				// Center is the mean entry position, e.g. (0,0,0) and (2,4,6) give (1,2,3); each
				// list has at least one entry, so the division below never divides by zero.
				center += new Vector3(array[i].posX, array[i].posY, array[i].posZ);
			}
			center /= array.Length;
			
			var group = new CollectibleGroup(kvp.Key, array, center);
			this.groups.Add(group);
		}
		
		foreach (var kvp in blueDictionary)
		{
			var id = new SharedGameData.UniqueCollectibleGroupIdentifier(kvp.Key, SharedGameData.CollectibleType.Blue);
			if (existingGroups.Contains(id) == false) continue;

			var array = new CollectibleBlueEntry[kvp.Value.Count];
			Vector3 center = Vector3.zero;
			for (int i = 0; i < kvp.Value.Count; i++)
			{
				array[i] = kvp.Value[i];
				center += new Vector3(array[i].posX, array[i].posY, array[i].posZ);
			}
			center /= array.Length;
			
			var group = new CollectibleGroup(kvp.Key, array, center);
			this.groups.Add(group);
		}
		
		foreach (var kvp in blackDictionary)
		{
			var id = new SharedGameData.UniqueCollectibleGroupIdentifier(kvp.Key, SharedGameData.CollectibleType.Black);
			if (existingGroups.Contains(id) == false) continue;

			var array = new CollectibleBlackEntry[kvp.Value.Count];
			Vector3 center = Vector3.zero;
			for (int i = 0; i < kvp.Value.Count; i++)
			{
				array[i] = kvp.Value[i];
				center += new Vector3(array[i].posX, array[i].posY, array[i].posZ);
			}
			center /= array.Length;
			
			var group = new CollectibleGroup(kvp.Key, array, center);
			this.groups.Add(group);
		}
		
		// Disabled entries must be assigned before any group spawns; PrimeGroups then registers
		// each group's count with collectibleData.
		UpdateDisabledEntries();
		PrimeGroups();
		
		this.isInitialized = true;
	}
	
	/// <summary>
	/// Read by CollectibleGroup.Spawn to strip BoxColliders from spawned collectibles.
	/// </summary>
	public static bool DebugCollidersDisabled = false;

	public void PrimeGroups()
	{
		if (this.groups == null) return;
		
		for (int i = 0; i < groups.Count; i++)
		{
			this.collectibleData.AddEmptyGroup(groups[i].groupId, groups[i].collectibleType, groups[i].collectibleCount);
		}
	}

	public void DespawnAll()
	{
		if (this.groups == null) return;

		for (int i = 0; i < groups.Count; i++)
		{
			groups[i].Despawn();
		}
	}

	/// <summary>
	/// For each group, combines ids from the saved profile, used only when its collectibles start
	/// date equals the current mountain date, with ids collected this run; duplicates are not
	/// removed, which Contains tolerates.
	/// </summary>
	public void UpdateDisabledEntries()
	{
		if (this.groups == null) return;

		var currentStartDate = global::LevelManager.CurrentMountainDate;

		foreach (var group in this.groups)
		{
			List<int> disabledEntries = null;

			if (BaseGame.instance != null && BaseGame.MySecureProfileData != null && BaseGame.MySecureProfileData.collectibles.startDate == currentStartDate)
			{
				SharedGameData.CollectibleGroupState groupState = BaseGame.MySecureProfileData.collectibles.GetGroupState(group.GetIdentifier());
				if (groupState != null)
				{
					// Copies the saved ids so the AddRange below does not change the profile's own
					// list.
					disabledEntries = new List<int>(groupState.idsCollected);
				}
			}

			SharedGameData.CollectibleGroupState collectibleGroupState = this.collectibleData.GetGroupState(group.GetIdentifier());
			if (collectibleGroupState != null)
			{
				if (disabledEntries != null)
				{
					disabledEntries.AddRange(collectibleGroupState.idsCollected);
				}
				else
				{
					disabledEntries = new List<int>(collectibleGroupState.idsCollected);
				}
			} 

			// Stays null when neither source has state for the group, meaning all entries may
			// spawn.
			group.disabledEntries = disabledEntries;
		}
	}

	/// <summary>
	/// ExecuteInEditMode makes Unity call this in the editor too; the isPlaying test returns first
	/// there, so RaceManager is only touched in play mode.
	/// </summary>
	public void Update()
	{
		if (!Application.isPlaying || RaceManager.instance.IsResultsScreen() || RaceManager.instance.inCompetition) return;

		var nowGameIsSettled = BaseGame.instance != null &&  BaseGame.GameSettings != null;

		// Runs the first time and again whenever game settings appear or disappear, since the
		// rule-based selection in Initialize depends on them.
		if (this.isInitialized == false || nowGameIsSettled != this.gotGame)
		{
			this.Initialize();
		}

		this.gotGame = nowGameIsSettled;	
		
		// Without a Skater there is no position to measure from, so nothing is spawned or
		// despawned this frame.
		if (Skater.instance == null) return;

		var position = Skater.instance.transform.position;

		for (int i = 0; i < this.groups.Count; i++)
		{
			this.groups[i].distance = Vector3.SqrMagnitude(this.groups[i].GetCenter() - position);
		}

		// Nearest groups come first, so they spawn and collect before farther ones in the loop
		// below.
		this.groups.Sort((CollectibleGroup x, CollectibleGroup y) => {return x.distance.CompareTo(y.distance);});


		float collectibleSpawnSqrDistance = this.collectibleSpawnDistance * this.collectibleSpawnDistance;
		for (int i = 0; i < this.groups.Count; i++)
		{
			// The height test comes first: with the Skater at y 100 and relDisableHeight 10, a
			// center at 110 despawns even when close, while 109.9 goes on to the distance test.
			if (this.groups[i].GetCenter().y >= position.y + this.relDisableHeight)
			{
				this.groups[i].Despawn();
			}
			else if (this.groups[i].distance <= collectibleSpawnSqrDistance)
			{
				this.groups[i].Spawn();

				// Runs every frame while the group is in range, so items reaching the magnet range
				// are picked up as the Skater moves.
				this.groups[i].Collect();
			}
			else
			{
				this.groups[i].Despawn();
			}
		}
	}
	
	/// <summary>
	/// Builds entry arrays from collectible components under this transform, inactive ones
	/// included, and assigns each wrapper its JSON path and new data.
	/// </summary>
	public void PopulateEntriesFromInstantiatedCollectibles(CollectibleGreenEntriesWrapper greenEntriesWrapper, CollectibleBlueEntriesWrapper blueEntriesWrapper, CollectibleBlackEntriesWrapper blackEntriesWrapper)
	{
		var collectibles = this.transform.GetComponentsInChildren<CollectibleBase>(true);
		
		greenEntriesWrapper.path = GetGreenCollectiblesJsonPath();
		greenEntriesWrapper.data = new CollectibleGreenEntries();
		
		blueEntriesWrapper.path = GetBlueCollectiblesJsonPath();
		blueEntriesWrapper.data = new CollectibleBlueEntries();
		
		blackEntriesWrapper.path = GetBlackCollectiblesJsonPath();
		blackEntriesWrapper.data = new CollectibleBlackEntries();
		
		var greenEntries = new List<CollectibleGreenEntry>();
		var blueEntries = new List<CollectibleBlueEntry>();
		var blackEntries = new List<CollectibleBlackEntry>();
		
		int greenGroupCounter = 0;
		int blueGroupCounter = 0;
		int blackGroupCounter = 0;

		// Sorts by world z, largest first, so entries are written in that order.
		Array.Sort(collectibles, (CollectibleBase a, CollectibleBase b) => {Vector3 p = a.transform.position; return -p.z.CompareTo(b.transform.position.z);});
		
		for (int i = 0; i < collectibles.Length; i++)
		{
			// Group id comes from the parent name after its last underscore: "Green_7" gives 7,
			// while "Green", "Green_" or "Green_x" give -1; every collectible needs a parent.
			string parentName = collectibles[i].transform.parent.name;
			int groupId = -1;
			
			int lastIndexOfUnderscore = parentName.LastIndexOf('_');
			if (lastIndexOfUnderscore != -1 && lastIndexOfUnderscore + 1 < parentName.Length)
			{
				string groupIdAsString = parentName.Substring(lastIndexOfUnderscore + 1, parentName.Length - (lastIndexOfUnderscore + 1));
				if (int.TryParse(groupIdAsString, out groupId) == false)
				{
					groupId = -1;
				}
			}

			if (collectibles[i] is CollectibleGreen)
			{
				var entry = new CollectibleGreenEntry();
				entry.posX = collectibles[i].transform.position.x;
				entry.posY = collectibles[i].transform.position.y;
				entry.posZ = collectibles[i].transform.position.z;
				entry.rotationX = collectibles[i].transform.rotation.x;
				entry.rotationY = collectibles[i].transform.rotation.y;
				entry.rotationZ = collectibles[i].transform.rotation.z;
				entry.rotationW = collectibles[i].transform.rotation.w;
				entry.groupId = groupId;
				// The counter ends one past the largest id seen: ids 0 and 4 give 5, so unnamed
				// entries receive 5, 6 and so on without colliding.
				greenGroupCounter = Mathf.Max(greenGroupCounter, groupId+1);
				
				greenEntries.Add(entry);
			}
			else if (collectibles[i] is CollectibleBlue)
			{
				var entry = new CollectibleBlueEntry();
				entry.posX = collectibles[i].transform.position.x;
				entry.posY = collectibles[i].transform.position.y;
				entry.posZ = collectibles[i].transform.position.z;
				entry.rotationX = collectibles[i].transform.rotation.x;
				entry.rotationY = collectibles[i].transform.rotation.y;
				entry.rotationZ = collectibles[i].transform.rotation.z;
				entry.rotationW = collectibles[i].transform.rotation.w;
				entry.groupId = groupId;

				blueGroupCounter = Mathf.Max(blueGroupCounter, groupId+1);
				
				blueEntries.Add(entry);
			}
			else if (collectibles[i] is CollectibleBlack)
			{
				var entry = new CollectibleBlackEntry();
				entry.posX = collectibles[i].transform.position.x;
				entry.posY = collectibles[i].transform.position.y;
				entry.posZ = collectibles[i].transform.position.z;
				entry.rotationX = collectibles[i].transform.rotation.x;
				entry.rotationY = collectibles[i].transform.rotation.y;
				entry.rotationZ = collectibles[i].transform.rotation.z;
				entry.rotationW = collectibles[i].transform.rotation.w;
				entry.groupId = groupId;
				blackGroupCounter = Mathf.Max(blackGroupCounter, groupId+1);
				
				blackEntries.Add(entry);
			}
		}
		
		// Any negative id, failed parse or parsed, gets a fresh id, putting each such entry in its
		// own group.
		for (int i = 0; i < greenEntries.Count; i++)
		{
			if (greenEntries[i].groupId < 0)
			{
				greenEntries[i].groupId = greenGroupCounter++;
			}
		}
		
		for (int i = 0; i < blueEntries.Count; i++)
		{
			if (blueEntries[i].groupId < 0)
			{
				blueEntries[i].groupId = blueGroupCounter++;
			}
		}
		
		for (int i = 0; i < blackEntries.Count; i++)
		{
			if (blackEntries[i].groupId < 0)
			{
				blackEntries[i].groupId = blackGroupCounter++;
			}
		}
		
		greenEntriesWrapper.data.entries = greenEntries.ToArray();
		blueEntriesWrapper.data.entries = blueEntries.ToArray();
		blackEntriesWrapper.data.entries = blackEntries.ToArray();
	}

	/// <summary>
	/// Flattens all three entry sets into EntryData with the matching prefab, then CreateObjects
	/// builds the objects.
	/// </summary>
	public void InstantiateCollectiblesFromJsonEntries(CollectibleGreenEntries greenEntries, CollectibleBlueEntries blueEntries, CollectibleBlackEntries blackEntries)
	{
		var allEntires = new List<EntryData>();
		
		for (int i = 0; i < greenEntries.entries.Length; i++)
		{
			var entry = new EntryData();
			entry.type = "Green";
			entry.groupId = greenEntries.entries[i].groupId;
			entry.position = new Vector3(greenEntries.entries[i].posX, greenEntries.entries[i].posY, greenEntries.entries[i].posZ);
			entry.rotation = new Quaternion(greenEntries.entries[i].rotationX, greenEntries.entries[i].rotationY, greenEntries.entries[i].rotationZ, greenEntries.entries[i].rotationW);
			entry.prefab = this.greenCollectiblePrefab;
			
			allEntires.Add(entry);
		}
		
		for (int i = 0; i < blueEntries.entries.Length; i++)
		{
			var entry = new EntryData();
			entry.type = "Blue";
			entry.groupId = blueEntries.entries[i].groupId;
			entry.position = new Vector3(blueEntries.entries[i].posX, blueEntries.entries[i].posY, blueEntries.entries[i].posZ);
			entry.rotation = new Quaternion(blueEntries.entries[i].rotationX, blueEntries.entries[i].rotationY, blueEntries.entries[i].rotationZ, blueEntries.entries[i].rotationW);
			entry.prefab = this.blueCollectiblePrefab;
			
			allEntires.Add(entry);
		}
		
		for (int i = 0; i < blackEntries.entries.Length; i++)
		{
			var entry = new EntryData();
			entry.type = "Black";
			entry.groupId = blackEntries.entries[i].groupId;
			entry.position = new Vector3(blackEntries.entries[i].posX, blackEntries.entries[i].posY, blackEntries.entries[i].posZ);
			entry.rotation = new Quaternion(blackEntries.entries[i].rotationX, blackEntries.entries[i].rotationY, blackEntries.entries[i].rotationZ, blackEntries.entries[i].rotationW);
			entry.prefab = this.blackCollectiblePrefab;
			
			allEntires.Add(entry);
		}

		// Created fresh per call, so existing type parents are found by name but group objects
		// from earlier calls are not reused.
		var gateParents = new Dictionary<string, GateData>();
		CreateObjects(allEntires, gateParents);
	}
   
   /// <summary>
   /// Destroys grandchildren, such as group objects under each type parent, and keeps the direct
   /// children.
   /// </summary>
   public void ClearInstantiatedCollectibles()
   {
	   for(int i = 0; i < this.transform.childCount; i++)
	   {
		   Transform child = this.transform.GetChild(i);
		   
		   // Children are collected first because DestroyImmediate removes them at once, which
		   // would shift indices while iterating.
		   var list = new List<Transform>();
		   for(int j = 0; j < child.childCount; j++)
		   {
			   list.Add(child.GetChild(j));
		   }
		   
		   for (int j = 0; j < list.Count; j++)
		   {
			   GameObject.DestroyImmediate(list[j].gameObject);
		   }
	   }
	}

	/// <summary>
	/// Builds the hierarchy this transform, then "_&lt;type&gt;_Gates", then
	/// "&lt;type&gt;_&lt;groupId&gt;", then one prefab instance per entry.
	/// </summary>
	private void CreateObjects(List<EntryData> allEntires, Dictionary<string, GateData> gateParents)
	{
		for (int i = 0; i < allEntires.Count; i++)
		{
			var entryData = allEntires[i];
			
			GateData gateData;
			if (!gateParents.TryGetValue(entryData.type, out gateData))
			{
				string name = "_" + entryData.type + "_Gates";
				Transform tr = this.transform.FindChild(name);
				GameObject go;
				if (tr != null)
				{
					go = tr.gameObject;
				}
				else
				{
					go = new GameObject(name);
					go.transform.parent = this.transform;
				}
				gateData = new GateData();
				gateData.parent = go;
				gateData.groups = new Dictionary<string, GameObject>();
				gateParents[entryData.type] = gateData;
			}
			
			// Ends in "_" plus the id, the suffix PopulateEntriesFromInstantiatedCollectibles
			// parses, so a build and read-back keeps group ids.
			string groupName = entryData.type + "_" + entryData.groupId;
			GameObject groupGo = null;
			if (!gateData.groups.TryGetValue(groupName, out groupGo))
			{
				groupGo = new GameObject(groupName);
				groupGo.transform.parent = gateData.parent.transform;
				gateData.groups[groupName] = groupGo;
			}

			var gate = UnityEngine.GameObject.Instantiate(entryData.prefab) as GameObject;
			gate.transform.parent = groupGo.transform;
			// Position and rotation are set after parenting, so they are world values, matching
			// what PopulateEntriesFromInstantiatedCollectibles reads.
			gate.transform.position = entryData.position;
			gate.transform.rotation = entryData.rotation;
		}
	}

	/// <summary>
	/// With setName "A" this yields ".../Data_CollectibleGreenA.json.txt.asset"; the same string
	/// keys JsonManager.JsonData in Initialize.
	/// </summary>
	public string GetGreenCollectiblesJsonPath()
	{
		return "Assets/JsonData/RemoteSync/Data_CollectibleGreen"+setName+".json.txt.asset";
	}

	public string GetBlueCollectiblesJsonPath()
	{
		return "Assets/JsonData/RemoteSync/Data_CollectibleBlue" + setName + ".json.txt.asset";
	}

	public string GetBlackCollectiblesJsonPath()
	{
		return "Assets/JsonData/RemoteSync/Data_CollectibleBlack" + setName + ".json.txt.asset";
	}
}	
