/*
 * Serializable reference to JSON data, keyed by path and convertible implicitly to and from
 * string.
 */
using System;

[System.Serializable]
[UseDALVEROPropertyDrawer("RemoteSyncFolderRefDrawer")]
public class RemoteSyncFolderRef
{
    public string path = string.Empty;
    public string guidString = string.Empty;

    public RemoteSyncFolderRef()
    {

    }

    public RemoteSyncFolderRef( string pathIn ){
        path = pathIn;
    }

    public JsonToMonoEntry[] GetEntries()
    {
        // The object stored under path must expose a public field named entries of type
        // JsonToMonoEntry[]. It is read by reflection, so a missing field or another type fails at
        // run time.
        object jsonData = JsonManager.JsonData[path];
        
        Type type = jsonData.GetType();
        
        System.Reflection.FieldInfo field = type.GetField( "entries" );
        
        return (JsonToMonoEntry[])field.GetValue( jsonData );
    }

    public static implicit operator string( RemoteSyncFolderRef rsfr )
    {
        // Converting a null reference throws here instead of yielding null.
        return rsfr.path;
    }

    public static implicit operator RemoteSyncFolderRef( string path )
    {
        // Creates a new reference each time, with guidString left empty.
        return new RemoteSyncFolderRef( path );
    }
    
}
