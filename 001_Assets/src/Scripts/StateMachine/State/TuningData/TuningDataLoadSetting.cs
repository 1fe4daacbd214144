using System;

/// <summary>
/// Used to notate loading requirements for a tuning data class at start of the session.
/// This is typically set statically on start up.
/// </summary>
public class TuningDataLoadSetting
{
    public System.Type type;        // the type of the entry referenced
    public string key;              // key used to retrieve entry internally
    public bool isList;             // whether this comes from a list file or single file.
    public RemoteSyncFolderRef folderRef;    // sync folder, for syncing objects from remote source
    
    // a method to set the value on a property, imposing type safety is encouraged.
    public Action< object > setter;
    
    public TuningDataLoadSetting ( System.Type type, string key, bool isList, RemoteSyncFolderRef folderRef, Action< object > setter )
    {
        this.type = type;
        this.key = key;
        this.isList = isList;
        this.folderRef = folderRef;
        this.setter = setter;
    }
}
