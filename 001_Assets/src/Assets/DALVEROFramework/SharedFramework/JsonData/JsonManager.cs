/*
 * Loads JSON-backed assets from the "NonSync" and "RemoteSync" Resources bundles into a static
 * path-to-data dictionary, and indexes every ManagedEntry found in their "entries" arrays by type
 * and id. Load runs once, reading the non-synced collection before the remote-sync one, so a
 * remote-sync asset with the same path replaces the earlier value. The JsonData and
 * ManagedEntriesDictionary accessors call Load first, so any lookup triggers loading. Ids are
 * checked against the ManagedEntry table, which holds every catalogued entry, so an id is unique
 * across all entry types. Clear empties both tables so the next access reloads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

public class JsonManager
{
	/// <summary>
	/// Set only by Load and reset by Clear; it makes Load a no-op after the first successful run.
	/// </summary>
	private static bool isLoaded = false;
	/// <summary>
	/// Cached by GetRemoteSyncData and not reset by Clear, so a reload after Clear reuses the same
	/// asset list.
	/// </summary>
	public static List<UnityEngine.Object> RemoteSyncData = null;

	public static Dictionary<string, System.Object> _JsonData = new Dictionary<string, System.Object>();
	/// <summary>
	/// Maps each entry type, and each of its base types up to ManagedEntry, to an id-to-entry
	/// table; the ManagedEntry key therefore covers all entries.
	/// </summary>
	public static Dictionary<Type, Dictionary<int, ManagedEntry>> _ManagedEntriesDictionary = new Dictionary<Type, Dictionary<int, ManagedEntry>>();

	public delegate void OnLoadCallback();
	public static event OnLoadCallback OnLoadEvent;

	private static List<UnityEngine.Object> GetJsonDataList(System.Object obj)
	{
		if (obj != null) {
			JsonFolderCollection jCollection = obj as JsonFolderCollection;
			return jCollection.GetAssets();
		}

		return null;
	}

	public static List<UnityEngine.Object> GetRemoteSyncData()
	{
		// A null result is not cached, so a later call tries the resource load again.
		if (RemoteSyncData == null) {
			AssetManagerResource assetMgr = Resources.Load("RemoteSync") as AssetManagerResource;

			RemoteSyncData = GetJsonDataList(assetMgr.obj);
			if (RemoteSyncData == null) {
				GeneratedPlugin.DebugLogError("failed to get build in remote sync?");
			}
		}
		return RemoteSyncData;
	}

	public static void Load()
	{
		if (isLoaded) {
			return;
		}

		// nonsync first, then remote-sync second.

		// thus remote-sync can modify what nonsync holds.

		AssetManagerResource assetMgr = Resources.Load("NonSync") as AssetManagerResource;
		JsonFolderCollection nonsyncJsonAssets = assetMgr.obj as JsonFolderCollection;

		PutAssetListInJsonDictionary(nonsyncJsonAssets.GetAssets());

		var remoteSyncAssets = GetRemoteSyncData();
		PutAssetListInJsonDictionary(remoteSyncAssets);

		// Set only after both collections are added, and before subscribers are notified, so
		// handlers that read JsonData do not start a second load.
		isLoaded = true;

		if (OnLoadEvent != null) {
			OnLoadEvent();
		}
	}

	public static void PutAssetListInJsonDictionary(List<UnityEngine.Object> jsonAssetList)
	{
		for (int i = 0; i < jsonAssetList.Count; i++) {
			if (jsonAssetList[i] == null) {
				GeneratedPlugin.DebugLogWarning("Null asset in Json Manager (remote-sync #" + i + ")");
				continue;
			}
			PutJsonAssetInDictionary(jsonAssetList[i], false);
		}
	}

	public static void Clear()
	{
		_JsonData.Clear();
		_ManagedEntriesDictionary.Clear();
		isLoaded = false;
	}

	public static Dictionary<string, System.Object> JsonData
	{
		get
		{ 
			Load ();
			return _JsonData;
		}
	}

	public static System.Object GetJsonData(Type type)
	{
		// Matches the exact runtime type only, so a subclass instance is not returned; the first
		// match in dictionary enumeration order wins.
		foreach (var entry in JsonData.Values) {
			if (entry.GetType() == type)
				return entry;
		}

		return null;
	}

	public static System.Object GetJsonData(Type type, out string path)
	{
		foreach (var entry in JsonData) {
			if (entry.Value.GetType() == type) {
				path = entry.Key;
				return entry.Value;
			}
		}

		path = string.Empty;
		return null;
	}

	public static void GetJsonData(Type type, out List<System.Object> data, out List<string> paths)
	{
		data = new List<System.Object>();
		paths = new List<string>();

		foreach (var entry in JsonData) {
			if (entry.Value.GetType() == type) {
				data.Add (entry.Value);
				paths.Add (entry.Key);
			}
		}
	}

	public static Dictionary<Type, Dictionary<int, ManagedEntry>> ManagedEntriesDictionary
	{
		get
		{ 
			Load ();
			return _ManagedEntriesDictionary;
		}
	}


	/// <summary>
	/// Because entries are catalogued under every base type as well, asking for a base type finds
	/// derived entries too; a missing type or id yields null.
	/// </summary>
	public static T GetEntry<T>(int id) where T : ManagedEntry
	{
		var type = typeof(T);
		
		Dictionary<int, ManagedEntry> entryDictionary = null;
		if (ManagedEntriesDictionary.TryGetValue(type, out entryDictionary))
		{
			ManagedEntry entry = null;
			if (entryDictionary.TryGetValue(id, out entry))
			{
				return entry as T; //already checked;
			}
		}

		return default(T);
	}

	public static void PutJsonAssetInDictionary(UnityEngine.Object asset, bool generateIds = false)
	{
		// Accepts JsonWrapper itself or any subclass; anything else is logged and skipped.
		if (asset.GetType() != typeof(JsonWrapper) && !asset.GetType().IsSubclassOf(typeof(JsonWrapper))) {
			GeneratedPlugin.DebugLogError("unexpected type in json system! " + asset.name + " " + asset.GetType().ToString());
			return;
		}

		var jsonData = asset as JsonWrapper;
		var jsonType = jsonData.GetType();
		// Read by reflection, so a wrapper class without a public "data" field is silently left
		// out of JsonData.
		var jsonField = jsonType.GetField("data");

		if (jsonField == null)
			return;

		var jsonData2 = jsonField.GetValue(jsonData);

		// Keyed by asset path; a later asset with the same path overwrites the earlier value.
		_JsonData[jsonData.path] = jsonData2;
		
		var jsonData2Type = jsonData2.GetType();
		var jsonData2Field = jsonData2Type.GetField("entries");

		// Only an array field named "entries" whose element type strictly derives from
		// ManagedEntry gets catalogued.
		if (jsonData2Field != null && jsonData2Field.FieldType.BaseType == typeof(System.Array)) {
			Type entryType = jsonData2Field.FieldType.GetElementType();
			if (entryType.IsSubclassOf(typeof(ManagedEntry))) {
				Array thingArray = (Array)jsonData2Field.GetValue(jsonData2);
				if (thingArray != null) {
					for (int i = 0; i < thingArray.Length; ++i) {
						var entry = (ManagedEntry)thingArray.GetValue(i);
						bool isValidId = IsValidId(entry.id);
						bool isIdInUse = IsIdInUse(entry.id);
						
						// For example, an entry with id 0 is invalid, and one with id 42 that an
						// earlier asset or an earlier element of this array already used is in
						// use; either one is given a random new id, which changes the entry object
						// itself.
						if (!isValidId || isIdInUse) {
							if (!generateIds) { // We expect newly imported assets with generateIds = true, so don't flag those
								GeneratedPlugin.DebugLogError("Bad ID found (" + entry.id + " " + (isValidId ? "id in use" : "invalid id") + ") when loading element " + i + " from path \"" + jsonData.path + "\", generating new id...");
							}
							
							entry.id = GetNewId();
						}
						_CatalogEntry(entryType, entry);
					}
				}
			}
		}
	}

	public static void CatalogEntry(Type type, ManagedEntry e)
	{
		// Goes through Load so the tables are filled before a manual entry is added.
		Load(); //just assume the dictionary will be created by this.
		_CatalogEntry (type, e);
	}

	private static void _CatalogEntry(Type type, ManagedEntry e)
	{
		// Walks up the inheritance chain, so an entry of type C deriving from B deriving from
		// ManagedEntry is stored under C, B and ManagedEntry; a repeated id overwrites.
		while (type.IsSubclassOf (typeof(ManagedEntry))
		       || type == typeof(ManagedEntry)) {


			Dictionary<int, ManagedEntry> dict = null;

			if (!_ManagedEntriesDictionary.TryGetValue(type, out dict)) {
				dict = new Dictionary<int, ManagedEntry>();
				_ManagedEntriesDictionary.Add(type, dict);
			}

			dict[e.id] = e;

			type = type.BaseType;
		}
	}

	public static bool IsValidId(int id)
	{
		return id >= 1;
	}

	private static bool IsIdInUse(int id)
	{
		if (id < 1) return true;

		Dictionary<int, ManagedEntry> entries = null;
		if (_ManagedEntriesDictionary.TryGetValue(typeof(ManagedEntry), out entries))
		{
			return entries.ContainsKey(id);
		}
		return false;
	}

	public static int GetNewId()
	{
		// Draws values until one is at least 1 and absent from the ManagedEntry table; Random.Next
		// can return 0, which is rejected as invalid.
		var r = new System.Random();
		while (true) {
			var thing = r.Next();
			if (IsValidId(thing) && !IsIdInUse(thing)) {
				return thing;
			}
		}
	}

	/// <summary>
	/// Resolves each folder ref's path through JsonData, which loads if needed, and returns the ids
	/// of its "entries" array as strings in order.
	/// </summary>
	public static string[] GetKeysFromAssetRefs(RemoteSyncFolderRef[] jsonFolderRefs)
	{
		List<string> keys = new List<string>();

		for (int i = 0; i < jsonFolderRefs.Length; ++i) {
			var jsonInstance = JsonData[jsonFolderRefs[i].path];
			Type jsonInstanceType = jsonInstance.GetType();
			FieldInfo jsonInstanceEntriesField = jsonInstanceType.GetField ("entries");

			var entryArray = (JsonToMonoEntry[])jsonInstanceEntriesField.GetValue (jsonInstance);

			for (int j = 0; j < entryArray.Length; ++j) {
				keys.Add (entryArray[j].id.ToString());
			}
		}

		return keys.ToArray();
	}

	public static string[] GetKeysFromListRefs(RemoteSyncFolderRef[] jsonFolderRefs)
	{
		List<string> keys = new List<string>();

		for (int i = 0; i < jsonFolderRefs.Length; ++i) {
			var jsonInstance = JsonData[jsonFolderRefs[i].path];
			Type jsonInstanceType = jsonInstance.GetType();
			FieldInfo jsonInstanceEntriesField = jsonInstanceType.GetField ("entries");

			// Tests whether the element type's direct base type is JsonToMonoEntry; any other
			// element type is treated as a ManagedEntryRef array.
			if (jsonInstanceEntriesField.GetValue(jsonInstance).GetType().GetElementType().BaseType == typeof(JsonToMonoEntry)) {
				var entryArray = (JsonToMonoEntry[])jsonInstanceEntriesField.GetValue (jsonInstance);
				for (int j = 0; j < entryArray.Length; ++j) {
					keys.Add (entryArray[j].id.ToString());
				}
			} else {
				var entryArray = (ManagedEntryRef[])jsonInstanceEntriesField.GetValue (jsonInstance);
				
				for (int j = 0; j < entryArray.Length; ++j) {
					keys.Add (entryArray[j].id.ToString());
				}
			}
		}

		return keys.ToArray();
	}


	public static Dictionary<int, T> GetManagedEntries<T>() where T : ManagedEntry
	{
		var retDict = new Dictionary<int, T>();

		Dictionary<int, ManagedEntry> entryDictionary = null;
		
		// Tables exist only for types that have had an entry catalogued, so a type with none
		// returns null rather than an empty dictionary.
		if (ManagedEntriesDictionary.TryGetValue(typeof(T), out entryDictionary))
		{
			foreach (var elem in entryDictionary)
			{
				retDict.Add(elem.Key, (T)elem.Value);
			}
		}
		else
		{
			return null;
		}
		
		return retDict;
	}
}
