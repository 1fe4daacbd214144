/*
 * Connects admin tools to the server's admin room and sends it named commands: muting users,
 * wiping game tables, saving data objects. Each static method goes through the self-creating
 * singleton's SendMessage. A static counter tracks pending operations. Server replies of
 * "OperationComplete" or "SavedDictionary" lower that counter, and OperationsComplete fires when
 * it reaches zero. Sync settings are read from JsonOptions on first use and then reused.
 */
using UnityEngine;
using PlayerIOClient;
using System.Collections.Generic;
using System;
using System.IO;
using SharedGameData;


public class AdminManager : BaseManager
{
	public static AdminManager instance
	{
		get { return SelfInstantiatingSingleton<AdminManager>.instance; }
	}
	
	/// <summary>
	/// Pending operations that are waiting for a server acknowledgement. NukeAllGames, NukeMyGames
	/// and UploadDirtyJsonToServer raise it; OperationComplete lowers it.
	/// </summary>
	static int operationCount = 0;
	static List<JsonSyncSetting> _jsonSyncSettings;
	
	public static List<JsonSyncSetting> JsonSyncSettings
	{
		get
		{
			// Loaded once on first access; later calls return the same list.
			if(_jsonSyncSettings == null)
				_jsonSyncSettings = JsonOptions.instance.GetSyncSettingsList();
			
			return _jsonSyncSettings;
		}
	}
	
	public static event Action ConnectSuccess;
	public static event Action<string> ConnectFailed;
	public static event Action OperationsComplete;
	
	/// <summary>
	/// Connect to the admin server.
	/// </summary>
	public static void Connect()
	{
		instance.DoConnect(null, null, null);
	}
	
	public static void Disconnect()
	{
		instance.DoDisconnect();
	}
	
	protected override RoomType GetRoomType ()
	{
		return RoomType.Admin;
	}
	
	protected override bool CanConnect()
	{
		return false;
	}
	
	protected override void OnConnectSuccess()
	{
		if(ConnectSuccess != null)
			ConnectSuccess();
	}
	
	protected override void OnConnectFailed(string error)
	{
		if(ConnectFailed != null)
			ConnectFailed(error);
	}
	
	protected override void OnMessage(object sender, Message message)
	{
		switch(message.Type)
		{
			// Both reply types count as one finished operation.
			case "OperationComplete":
			case "SavedDictionary":
				OperationComplete();
				break;
			case "SavedItemObject":
				GeneratedPlugin.DebugLog("Saved item object.");
				break;
			case "Error":
				GeneratedPlugin.DebugLogError("Error: "+message.GetString(0));
				break;
			default:
				GeneratedPlugin.DebugLog("Unhandled message from Admin server: " + message.Type);
				break;
		}
	}
	
	static void OperationComplete()
	{
		// A reply that arrives with nothing pending is ignored, so the counter never goes negative
		// and the event is not raised twice.
		if(operationCount <= 0) return;
		
		operationCount--;
		
		if(operationCount == 0 && OperationsComplete != null)
			OperationsComplete();
	}
	
	
	public static void MuteUsers(string[] usersToMute)
	{
		// The caller's array is changed in place: "bob" becomes "simplebob" before it is logged
		// and sent.
		for(int i = 0; i < usersToMute.Length; i++)
		{
			usersToMute[i] = "simple"+usersToMute[i];
			GeneratedPlugin.DebugLog("muting user: " + usersToMute[i]);
		}
		
		instance.SendMessage("MuteUsers", usersToMute); 
	}
	
	
	public static void NukeAllGames()
	{
		// Counted as one pending operation, although two messages are sent.
		operationCount++;
		
		instance.SendMessage("NukeDatabaseTables", "MatchMaking", "SingleElimGames", "SingleElimTournaments");
		instance.SendMessage("NukeFieldsFromDatabaseTable", "PlayerObjects", "SingleElimTournaments");
	}
	
	public static void NukeMyGames()
	{
		operationCount++;
		
		instance.SendMessage("NukeMyGames");
	}
	
	public static void UploadDirtyJsonToServer(bool forceSync = false)
	{
		for(int i = 0; i < JsonSyncSettings.Count; i++)
			CheckForDirtyJsonData(JsonSyncSettings[i], forceSync);
		
		instance.SendMessage("UpdateLastModifiedBy", BaseGame.MyUserName);
		
		// With nothing pending, the count goes from zero to one and straight back to zero, so
		// OperationsComplete still fires for anyone waiting on the upload.
		if(operationCount == 0)
		{
			operationCount++;
			OperationComplete();
		}
	}
	
	
	public static void CheckForDirtyJsonData(JsonSyncSetting setting, bool forceSync = false)
	{
	}
	
	private static void UpdateDBObject(Type type, DatabaseObject dbobject, JsonToMonoEntry entry, int hashCode)
	{
		// Clearing first means fields missing from the entry do not carry over from earlier
		// contents.
		dbobject.Clear();
		dbobject.SaveToDatabaseObject(entry);
		
		instance.SendMessage("SaveObject", dbobject.Table, dbobject.Key, SerializeDatabaseObject(type, dbobject), type.Name, hashCode);
	}
	
	/// <summary>
	/// Updates the DB object with multiple objects.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="dbobjects">Dbobjects.</param>
	/// <param name="entries">Use where each entry has the same corresponding index in the dbobject array: dbobjects[0] == entries[0]</param>
	private static void UpdateDBObject(Type type, DatabaseObject[] dbobjects, JsonToMonoEntry[] entries, int hashCode)
	{
		for(int i = 0; i < dbobjects.Length; i++)
		{
			// Pairs by index, so entries must be at least as long as dbobjects.
			UpdateDBObject(type, dbobjects[i], entries[i], hashCode);
		}
	}
	
	/// <summary>
	/// Updates the DB object with a dictionary (multiple) object(s).
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="dbobject">Dbobject.</param>
	/// <param name="entries">Entries.</param>
	private static void UpdateDBObject(Type type, DatabaseObject dbobject, JsonToMonoEntry[] entries, int hashCode)
	{
		// Each entry is sent as its own SaveDictionary message tagged with its id, under the
		// parent's table and key. A final DoneSavingDictionary carrying the hash closes the batch.
		foreach(JsonToMonoEntry entry in entries)
		{
			DatabaseObject dictObj = new DatabaseObject();
			dictObj.SaveToDatabaseObject(entry);
			
			instance.SendMessage("SaveDictionary", dbobject.Table, dbobject.Key, SerializeDatabaseObject(type, dictObj), type.Name, entry.id.ToString());
		}
		
		instance.SendMessage("DoneSavingDictionary", dbobject.Table, dbobject.Key, hashCode);
	}
	
	private static byte[] SerializeDatabaseObject(Type type, DatabaseObject dbobject)
	{
		// The type must derive from BaseData and have a parameterless constructor, or the creation
		// or the cast throws.
		BaseData data = (BaseData)Activator.CreateInstance(type);
		data.LoadFromDatabaseObject(dbobject);
		
		return data.WriteToBytes();
	}
	
	public static bool IsDirty(JsonSyncSetting setting)
	{
		return false;
	}
	
	public static string GetFileName(JsonSyncSetting setting)
	{
		// For example, a path of "Data/Items.json" gives "Items".
		return Path.GetFileNameWithoutExtension(setting.folderRef.path);
	}
}
