/*
 * Adapts a PlayerIO VaultItem to IPlayerIODataInterface as a read-only source for the reflection
 * loader in PlayerIOExtensions. Name-keyed getters read from the item and substitute a fixed
 * default when a field is absent. Every Set overload and every index-keyed getter only logs a
 * debug message. Saving through this adapter therefore walks an object's fields but changes
 * nothing on the item.
 */
using System;
using PlayerIOClient;

public class VaultItemIFC : IPlayerIODataInterface
{
    /// <summary>
    /// Source item, read only by the name-keyed getters.
    /// </summary>
    VaultItem vaultItem;

    public VaultItemIFC(VaultItem vaultItem)
    {
        this.vaultItem = vaultItem;
    }

    /// <summary>
    /// Common body for the unsupported members. It logs and returns without throwing, so callers
    /// receive no error and no data is written.
    /// </summary>
    private void NotImplemented()
    {
        GeneratedPlugin.DebugLog("VaultItemIFC: this function is not implemented => You cannot set data on a VaultItem as VaultItems are read-only.");
    }

    /// <summary>
    /// The name-keyed and index-keyed Set overloads all route here, so the item stays unchanged
    /// even when SaveToDatabaseObject is called on a VaultItem.
    /// </summary>
    public void Set(string fieldName, int val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, float val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, string val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, bool val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, byte[] val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, double val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, long val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, uint val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, DateTime val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, DatabaseObject val)
    {
        NotImplemented();
    }

    public void Set(string fieldName, DatabaseArray val)
    {
        NotImplemented();
    }

    public void Set(int index, int val)
    {
        NotImplemented();
    }

    public void Set(int index, float val)
    {
        NotImplemented();
    }

    public void Set(int index, string val)
    {
        NotImplemented();
    }

    public void Set(int index, bool val)
    {
        NotImplemented();
    }

    public void Set(int index, byte[] val)
    {
        NotImplemented();
    }

    public void Set(int index, double val)
    {
        NotImplemented();
    }

    public void Set(int index, long val)
    {
        NotImplemented();
    }

    public void Set(int index, uint val)
    {
        NotImplemented();
    }

    public void Set(int index, DateTime val)
    {
        NotImplemented();
    }

    public void Set(int index, DatabaseObject val)
    {
        NotImplemented();
    }

    public void Set(int index, DatabaseArray val)
    {
        NotImplemented();
    }



    /// <summary>
    /// A missing field reads as the default passed here. For example, a loaded int field with no
    /// stored value becomes 0, and a string field becomes string.Empty.
    /// </summary>
    public int GetInt(string fieldName)
    {
        return vaultItem.GetInt(fieldName, 0);
    }

    public float GetFloat(string fieldName)
    {
        return vaultItem.GetFloat(fieldName, 0f);
    }

    public string GetString(string fieldName)
    {
        // An absent string reads as string.Empty rather than null, so an AssetManagerRef loaded
        // from a missing field is cast from an empty string.
        return vaultItem.GetString(fieldName, string.Empty);
    }

    public bool GetBool(string fieldName)
    {
        return vaultItem.GetBool(fieldName, false);
    }

    public byte[] GetBytes(string fieldName)
    {
        return vaultItem.GetBytes(fieldName, null);
    }

    public double GetDouble(string fieldName)
    {
        return vaultItem.GetDouble(fieldName, 0.0);
    }

    public long GetLong(string fieldName)
    {
        return vaultItem.GetLong(fieldName, 0);
    }

    public uint GetUInt(string fieldName)
    {
        return vaultItem.GetUInt(fieldName, 0u);
    }

    /// <summary>
    /// An absent date reads as DateTime.MinValue.
    /// </summary>
    public DateTime GetDateTime(string fieldName)
    {
        return vaultItem.GetDateTime(fieldName, DateTime.MinValue);
    }

    /// <summary>
    /// Contains is checked first because these getters take no default. A missing nested object or
    /// array returns null, and the loader stores that null into the target field.
    /// </summary>
    public DatabaseObject GetObject(string fieldName)
    {
        if (vaultItem.Contains(fieldName))
            return vaultItem.GetObject(fieldName);
        return null;
    }

    public DatabaseArray GetArray(string fieldName)
    {
        if (vaultItem.Contains(fieldName))
            return vaultItem.GetArray(fieldName);
        return null;
    }

    /// <summary>
    /// Items are read by field name only. The index-keyed getters log and return 0, 0f,
    /// string.Empty, false, null or DateTime.MinValue without touching the item.
    /// </summary>
    public int GetInt(int index)
    {
        NotImplemented();
        return 0;
    }

    public float GetFloat(int index)
    {
        NotImplemented();
        return 0f;
    }

    public string GetString(int index)
    {
        NotImplemented();
        return string.Empty;
    }

    public bool GetBool(int index)
    {
        NotImplemented();
        return false;
    }

    public byte[] GetBytes(int index)
    {
        NotImplemented();
        return null;
    }

    public double GetDouble(int index)
    {
        NotImplemented();
        return 0.0;
    }

    public long GetLong(int index)
    {
        NotImplemented();
        return 0;
    }

    public uint GetUInt(int index)
    {
        NotImplemented();
        return 0u;
    }

    public DateTime GetDateTime(int index)
    {
        NotImplemented();
        return DateTime.MinValue;
    }

    public DatabaseObject GetObject(int index)
    {
        NotImplemented();
        return null;
    }

    public DatabaseArray GetArray(int index)
    {
        NotImplemented();
        return null;
    }
}
