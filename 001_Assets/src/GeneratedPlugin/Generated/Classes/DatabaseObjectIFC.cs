/*
 * Adapts a PlayerIO DatabaseObject to IPlayerIODataInterface, so the reflection serializer in
 * PlayerIOExtensions can read and write it through the same interface it uses for VaultItemIFC.
 * Name-keyed Set and Get calls go straight to the wrapped object, and each getter supplies a fixed
 * default for an absent field. Index-keyed members only log a message and return a default value,
 * because a DatabaseObject is addressed by field name. Every Set writes into the DatabaseObject
 * passed to the constructor.
 */
using System;
using PlayerIOClient;

public class DatabaseObjectIFC : IPlayerIODataInterface
{
    /// <summary>
    /// Wrapped target. The constructor stores it without a null check, so if it is null, every
    /// name-keyed call throws a NullReferenceException.
    /// </summary>
    DatabaseObject dbObj;

    public DatabaseObjectIFC(DatabaseObject dbObj)
    {
        this.dbObj = dbObj;
    }

    /// <summary>
    /// Shared body for every index-keyed member. It only writes a debug log line, so those calls
    /// read and write no data.
    /// </summary>
    private void NotImplemented()
    {
        GeneratedPlugin.DebugLog("VaultItemIFC: this function is not implemented => DatabaseObjects do not use indices.");
    }

    public void Set(string fieldName, int val)
    {
        dbObj.Set(fieldName, val);
    }

    public void Set(string fieldName, float val)
    {
        dbObj.Set(fieldName, val);
    }

    public void Set(string fieldName, string val)
    {
        dbObj.Set(fieldName, val);
    }

    public void Set(string fieldName, bool val)
    {
        dbObj.Set(fieldName, val);
    }

    public void Set(string fieldName, byte[] val)
    {
        dbObj.Set(fieldName, val);
    }

    public void Set(string fieldName, double val)
    {
        dbObj.Set(fieldName, val);
    }

    public void Set(string fieldName, long val)
    {
        dbObj.Set(fieldName, val);
    }

    public void Set(string fieldName, uint val)
    {
        dbObj.Set(fieldName, val);
    }

    public void Set(string fieldName, DateTime val)
    {
        dbObj.Set(fieldName, val);
    }

    /// <summary>
    /// A null sub-object writes nothing. A field that was never set therefore stays absent, and
    /// GetObject returns null for it.
    /// </summary>
    public void Set(string fieldName, DatabaseObject val)
    {
        if (val != null)
            dbObj.Set(fieldName, val);
    }

    /// <summary>
    /// A null array is skipped in the same way, so GetArray later returns null for a field that was
    /// never stored.
    /// </summary>
    public void Set(string fieldName, DatabaseArray val)
    {
        if (val != null)
            dbObj.Set(fieldName, val);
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
    /// Each name-keyed getter passes a default to the wrapped object. A missing field reads as 0,
    /// 0f, string.Empty, false, null bytes, 0.0, 0, 0u or DateTime.MinValue instead of failing.
    /// Through this interface, a stored zero and an absent field therefore read the same.
    /// </summary>
    public int GetInt(string fieldName)
    {
        return dbObj.GetInt(fieldName, 0);
    }

    public float GetFloat(string fieldName)
    {
        return dbObj.GetFloat(fieldName, 0f);
    }

    public string GetString(string fieldName)
    {
        return dbObj.GetString(fieldName, string.Empty);
    }

    public bool GetBool(string fieldName)
    {
        return dbObj.GetBool(fieldName, false);
    }

    public byte[] GetBytes(string fieldName)
    {
        return dbObj.GetBytes(fieldName, null);
    }

    public double GetDouble(string fieldName)
    {
        return dbObj.GetDouble(fieldName, 0.0);
    }

    public long GetLong(string fieldName)
    {
        return dbObj.GetLong(fieldName, 0);
    }

    public uint GetUInt(string fieldName)
    {
        return dbObj.GetUInt(fieldName, 0u);
    }

    public DateTime GetDateTime(string fieldName)
    {
        return dbObj.GetDateTime(fieldName, DateTime.MinValue);
    }

    /// <summary>
    /// Contains is checked first because these two getters take no default. A missing field yields
    /// null, and the loader stores that null into the target field.
    /// </summary>
    public DatabaseObject GetObject(string fieldName)
    {
        if (dbObj.Contains(fieldName))
            return dbObj.GetObject(fieldName);
        return null;
    }

    public DatabaseArray GetArray(string fieldName)
    {
        if (dbObj.Contains(fieldName))
            return dbObj.GetArray(fieldName);
        return null;
    }

    


    /// <summary>
    /// The index-keyed getters log and return a fixed value without touching dbObj. The DateTime
    /// overload returns the current UTC time.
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
        return DateTime.UtcNow;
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
