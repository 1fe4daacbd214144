/*
 * Loads tuning data from the "TuningData" table with one key per TuningDataLoadSetting, and hands
 * each result to that setting's setter as a list or as a single entry. Keys missing from the
 * database are created from the local JsonManager entries and then loaded the same way. Each
 * loaded setting increments loadCount, and LoadSuccess fires when the count equals the number of
 * settings. GetTuningData refuses to start while isActive is set, and operationIdentity tokens
 * make callbacks from cancelled or replaced attempts return early. A network failure retries the
 * whole batch up to BaseGame.NetworkRetryAttempts times before LoadFailed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using PlayerIOClient;

public static class TuningDataManager {	
	public static event Action LoadSuccess;
	public static event Action<string> LoadFailed;
	
	private static int networkAttempts;
	private static object operationIdentity;
	private static int loadCount;
	private static bool isActive = false;
	
	public static bool IsActive() {
		return isActive;
	}
	
	private static List<TuningDataLoadSetting> _loadSettings;
	private static List<TuningDataLoadSetting> LoadSettings {
		get {
			if( _loadSettings == null ) {
				// Read once and cached; later changes in JsonOptions are not seen.
				_loadSettings = JsonOptions.instance.GetLoadSettingList();
			}
			return _loadSettings;
		}
	}

	public static void GetTuningData() {
		if (isActive == true) {
			GeneratedPlugin.DebugLogWarning("Attempted to GetTuningData() while previous attempt was in progress, ignoring duplicate request.");
			return;
		}

		// Counters reset per run, so networkAttempts is 1 on the first StartLoad.
		loadCount = 0;
		isActive = true;
		networkAttempts = 0;

		StartLoad();
	}

	/// <summary>
	/// Pending LoadKeys callbacks are ignored after this, but CreateObject callbacks from
	/// InitializeEntriesOfType carry no token and still load and count.
	/// </summary>
	public static void CancelOperation() {
		isActive = false;
		operationIdentity = null;
	}

	private static void StartLoad() {
		object currentOperationIdentity = new object();
		operationIdentity = currentOperationIdentity;

		networkAttempts++;

		List<string> keys = new List<string>();
		// Keys are built in settings order, so dbObjs[i] below belongs to LoadSettings[i].
		for( int i = 0; i < LoadSettings.Count; i++ ) {
			keys.Add( LoadSettings[i].key );
		}

		BaseGame.MyClient.BigDB.LoadKeys("TuningData", keys.ToArray(),
		                                 delegate(DatabaseObject[] dbObjs) {
			if (currentOperationIdentity != operationIdentity) return;
			operationIdentity = null;
			// isActive is cleared as soon as the batch returns, before any missing keys finish
			// being created.
			isActive = false;

			for( int i = 0; i < dbObjs.Length; i++ ) {
				if( dbObjs[i] == null ) {
					InitializeEntriesOfType( LoadSettings[i] ); continue; // a missing key is made from the local data, then counted when loaded
				}

				LoadDataFromDatabaseObject( dbObjs[i], LoadSettings[i] );
			}
		}, delegate(PlayerIOError error) {
			if (currentOperationIdentity != operationIdentity) return;
			operationIdentity = null;

			// With NetworkRetryAttempts of 3, failures on attempts 1 and 2 retry and a failure on
			// attempt 3 raises LoadFailed.
			if (networkAttempts < BaseGame.NetworkRetryAttempts) {
				GeneratedPlugin.DebugLog("Failed to load TuningData on attempt #" + networkAttempts + ", retrying... error: " + error);
				StartLoad();
			} else {
				GeneratedPlugin.DebugLog("Load TuningData: Failed to load after " + networkAttempts + " attempts!");
				isActive = false;
				if (LoadFailed != null) LoadFailed("Failed to load TuningData with error: " + error);
			}
		});
	}
	
	/// <summary>
	/// tries counts CreateObject attempts and each failure recurses with it. With
	/// NetworkRetryAttempts of 3, three creates are tried, and the fourth call, where tries is 4,
	/// gives up. A setting that gives up is never counted, so LoadSuccess does not fire for that
	/// run.
	/// </summary>
	static void InitializeEntriesOfType(TuningDataLoadSetting setting, int tries = 0) {
		tries++;
		
		if(tries > BaseGame.NetworkRetryAttempts) {
			if(LoadFailed != null) LoadFailed("Failed to initialize tuning data at key after " + tries + " tries.");
			return;
		}
		
		// Get entries from hash map
		if(!JsonManager.ManagedEntriesDictionary.ContainsKey(setting.type)) {
			if(LoadFailed != null) LoadFailed("Failed to find any tuning data for " + setting.type);
			return;
		}
		
		Dictionary<int, ManagedEntry> map = JsonManager.ManagedEntriesDictionary[setting.type];
		
		DatabaseObject outerObj = new DatabaseObject();
		foreach(KeyValuePair<int, ManagedEntry> pair in map) {
			DatabaseObject innerObj = new DatabaseObject();
			innerObj.SaveToDatabaseObject(pair.Value);
			outerObj.Set(pair.Key.ToString(), innerObj);
			
			// For a single-entry setting only the first entry in the dictionary's enumeration
			// order is written.
			if(!setting.isList) break;
		}
		
		BaseGame.MyClient.BigDB.CreateObject("TuningData", setting.key, outerObj,
		                                     delegate(DatabaseObject dbObj) {
			LoadDataFromDatabaseObject(dbObj, setting);
		}, delegate(PlayerIOError error) {
			GeneratedPlugin.DebugLogWarning("Load TuningData: Failed to initialize tuning data at key " + setting.key + " on attempt #" + tries + " with error: " + error);
			InitializeEntriesOfType(setting, tries); // Retry initializiation
		});
	}

	static void CheckIfDoneLoading() {
		// An equality test, so each setting must be counted exactly once per run.
		if (loadCount != LoadSettings.Count) return;

		isActive = false;

		if (LoadSuccess != null) LoadSuccess();
	}

	static void LoadDataFromDatabaseObject(PlayerIOClient.DatabaseObject dbObj, TuningDataLoadSetting setting) {
		if (setting.isList) {
			// The setter receives a List of setting.type for list settings and a single instance
			// otherwise.
			setting.setter(LoadEntriesOfType( dbObj, setting ));
		} else {
			setting.setter(LoadEntryOfType ( dbObj, setting ));
		}

		loadCount++;
		CheckIfDoneLoading();
	}

	static object LoadEntriesOfType(DatabaseObject databaseObject, TuningDataLoadSetting setting) {
		Type list = typeof(List<>).MakeGenericType( new Type[] { setting.type } );

		object loadedList = Activator.CreateInstance(list);

		MethodInfo Add = list.GetMethod("Add");

		// Check for local changes to save modified JSON instead of overwriting with outdated database
		string dataFileName          = Path.GetFileNameWithoutExtension(setting.folderRef.path);
		bool jsonFileModifiedLocally = false;

		if(jsonFileModifiedLocally) {
			GeneratedPlugin.DebugLogWarning("Not syncing json data type " + setting.type + " since local json file \"" + dataFileName + "\" has been modified locally");
		}

		// Iterate through tuning data
		Dictionary<int, ManagedEntry> hashMap = JsonManager.ManagedEntriesDictionary[setting.type];
		// Local managed entries are updated in place from the database, and only those whose key
		// is also in the database object join the list; database keys with no local entry are
		// ignored.
		foreach(KeyValuePair<int, ManagedEntry> pair in hashMap) {
			string keyString = pair.Key.ToString();
			if(databaseObject.Contains(keyString)) {
				if(!jsonFileModifiedLocally) {
					DatabaseObject innerObj = databaseObject.GetObject(keyString);
					innerObj.LoadFromDatabaseObject((ManagedEntry) pair.Value);	
				}

				Add.Invoke(loadedList, new object[] {pair.Value});
			}
		}

		return loadedList;
	}

	static object LoadEntryOfType(DatabaseObject databaseObject, TuningDataLoadSetting setting) {
		// A fresh instance, not the local managed entry, is filled from the first local key found
		// in the database object; if none match, it is returned with default values.
		object loadedEntry = Activator.CreateInstance(setting.type);

		// Check for local changes to save modified JSON instead of overwriting with outdated database
		string dataFileName = Path.GetFileNameWithoutExtension(setting.folderRef.path);
		bool jsonFileModifiedLocally = false;

		if(jsonFileModifiedLocally) {
			GeneratedPlugin.DebugLogWarning("Not syncing json data type " + setting.type + " since local json file \"" + dataFileName + "\" has been modified locally");
		}

		// Iterate through constants and find the one that matches
		Dictionary<int, ManagedEntry> map = JsonManager.ManagedEntriesDictionary[setting.type];
		foreach(KeyValuePair<int, ManagedEntry> pair in map) {
			string keyString = pair.Key.ToString();

			if(jsonFileModifiedLocally) {
				loadedEntry = pair.Value;
				break;
			}

			if(databaseObject.Contains(keyString)) {
				DatabaseObject innerObj = databaseObject.GetObject(keyString);
				innerObj.LoadFromDatabaseObject(loadedEntry);
				break; // Found the only constants of this type
			}
		}

		return loadedEntry;
	}
}
