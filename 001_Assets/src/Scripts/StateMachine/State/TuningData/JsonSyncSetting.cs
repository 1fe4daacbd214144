using System;

/// <summary>
/// Used to notate syncing requirements for a tuning data class at start of the session.
/// This is typically set statically on start up.
/// </summary>
public class JsonSyncSetting
{
    public System.Type type;       // the type of the entry referenced
    public string table;           // internal json table name
    public string key;             // key in table, corresponds to JSON object's root node name
    public RemoteSyncFolderRef folderRef; // folder containing JSON list files.
	public int hashCode;           // hash code from editor	
    
    public JsonSyncSetting ( System.Type type, string table, string key, RemoteSyncFolderRef folderRef, int hashCode )
    {
        this.type = type;
        this.table = table;
        this.key = key;
        this.folderRef = folderRef;
		this.hashCode = hashCode;
    }
}
