/*
 * FolderReferencer for JSON data assets, tagged with a sync type and a priority. It accepts only
 * ScriptableObjects that are not themselves JsonFolders.
 */
using UnityEngine;

public class JsonFolder : FolderReferencer
{

    public enum JsonFolderType
    {
        NonSync,
        RemoteSync,
        Editor
    }

    public JsonFolderType type = JsonFolderType.NonSync;
    
    public int priority;

    public override bool ObjectShouldBeAdded( Object o )
    {
        // Unity's overloaded == also treats destroyed objects as null.
        if( o == null )
        {
            return false;
        }
        
        // This check runs before the ScriptableObject one because JsonFolder is itself a
        // ScriptableObject. Without it, nested folders would pass.
        if( o.GetType() == typeof( JsonFolder ) || o.GetType().IsSubclassOf( typeof( JsonFolder ) ) )
        {
            return false;
        }
        
        if( o.GetType() == typeof( ScriptableObject ) || o.GetType().IsSubclassOf( typeof( ScriptableObject ) ) )
        {
            return true;
        }

        return false;
    }
}
