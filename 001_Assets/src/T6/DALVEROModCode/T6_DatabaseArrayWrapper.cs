/*
 * Adapts a PlayerIO DatabaseArray to IPlayerIODataInterface by forwarding typed Set and Get calls,
 * keyed by index or by field name, to the wrapped array. Each typed getter passes a fallback value
 * to the array: zero, empty string, false, null or DateTime.MinValue. Object and array getters
 * check Contains first and return null for an absent key. Field-name setters for objects and
 * arrays skip null values, while the index-keyed ones pass them through.
 */
using UnityEngine;
using PlayerIOClient;
using System;

public class DatabaseArrayIFC : IPlayerIODataInterface
{
	/// <summary>
	/// The only state; every call reads or writes this array.
	/// </summary>
	private PlayerIOClient.DatabaseArray dbArray;

	public DatabaseArrayIFC(PlayerIOClient.DatabaseArray dbArray)
	{
		// Stores the reference, so writes made here show up in the caller's array.
		this.dbArray = dbArray;
	}

	//--- SETTERS ---
	#region Setters
	public void Set(int index, int val) { dbArray.Set(index, val); }
	/// <summary>
	/// Index setters forward every value unchanged, including null objects, arrays and byte arrays.
	/// </summary>
	public void Set(int index, float val) { dbArray.Set(index, val); }
	public void Set(int index, string val) { dbArray.Set(index, val); }
	public void Set(int index, bool val) { dbArray.Set(index, val); }
	public void Set(int index, byte[] val) { dbArray.Set(index, val); }
	public void Set(int index, double val) { dbArray.Set(index, val); }
	public void Set(int index, long val) { dbArray.Set(index, val); }
	public void Set(int index, uint val) { dbArray.Set(index, val); }
	public void Set(int index, DateTime val) { dbArray.Set(index, val); }
	public void Set(int index, PlayerIOClient.DatabaseObject val) { dbArray.Set(index, val); }
	public void Set(int index, PlayerIOClient.DatabaseArray val) { dbArray.Set(index, val); }

	/// <summary>
	/// Field-name overloads exist to satisfy the interface and forward the name straight to the
	/// array.
	/// </summary>
	public void Set(string fieldName, int val) { dbArray.Set(fieldName, val); }
	public void Set(string fieldName, float val) { dbArray.Set(fieldName, val); }
	public void Set(string fieldName, string val) { dbArray.Set(fieldName, val); }
	public void Set(string fieldName, bool val) { dbArray.Set(fieldName, val); }
	public void Set(string fieldName, byte[] val) { dbArray.Set(fieldName, val); }
	public void Set(string fieldName, double val) { dbArray.Set(fieldName, val); }
	public void Set(string fieldName, long val) { dbArray.Set(fieldName, val); }
	public void Set(string fieldName, uint val) { dbArray.Set(fieldName, val); }
	public void Set(string fieldName, DateTime val) { dbArray.Set(fieldName, val); }
	/// <summary>
	/// A null object or array is ignored, so any value already stored under that name remains.
	/// </summary>
	public void Set(string fieldName, PlayerIOClient.DatabaseObject val) { if (val != null) dbArray.Set(fieldName, val); }
	public void Set(string fieldName, PlayerIOClient.DatabaseArray val) { if (val != null) dbArray.Set(fieldName, val); }
	#endregion

	//--- GETTERS ---
	#region Getters
	public int GetInt(int index) { return dbArray.GetInt(index, 0); }
	/// <summary>
	/// Typed index getters hand the array a fallback value rather than checking Contains.
	/// </summary>
	public float GetFloat(int index) { return dbArray.GetFloat(index, 0f); }
	public string GetString(int index) { return dbArray.GetString(index, string.Empty); }
	public bool GetBool(int index) { return dbArray.GetBool(index, false); }
	/// <summary>
	/// Byte arrays fall back to null, so callers must handle a missing value.
	/// </summary>
	public byte[] GetBytes(int index) { return dbArray.GetBytes(index, null); }
	public double GetDouble(int index) { return dbArray.GetDouble(index, 0d); }
	public long GetLong(int index) { return dbArray.GetLong(index, 0); }
	public uint GetUInt(int index) { return dbArray.GetUInt(index, 0); }
	/// <summary>
	/// DateTime.MinValue marks a missing date; callers cannot tell it from a stored MinValue.
	/// </summary>
	public DateTime GetDateTime(int index) { return dbArray.GetDateTime(index, DateTime.MinValue); }

	public PlayerIOClient.DatabaseObject GetObject(int index)
	{ 
		// Contains is checked first because GetObject and GetArray take no fallback argument; an
		// absent index yields null.
		if (dbArray.Contains(index))
		{
			return dbArray.GetObject(index);
		}
		
		return null;
	}

	public PlayerIOClient.DatabaseArray GetArray(int index) 
	{ 
		if (dbArray.Contains(index))
		{
			return dbArray.GetArray(index);
		}
		
		return null;
	}
	
	/// <summary>
	/// Field-name getters use the same fallbacks as the index getters.
	/// </summary>
	public int GetInt(string fieldName) { return dbArray.GetInt(fieldName, 0); }
	public float GetFloat(string fieldName) { return dbArray.GetFloat(fieldName, 0f); }
	public string GetString(string fieldName) { return dbArray.GetString(fieldName, string.Empty); }
	public bool GetBool(string fieldName) { return dbArray.GetBool(fieldName, false); }
	public byte[] GetBytes(string fieldName) { return dbArray.GetBytes(fieldName, null); }
	public double GetDouble(string fieldName) { return dbArray.GetDouble(fieldName, 0d); }
	public long GetLong(string fieldName) { return dbArray.GetLong(fieldName, 0); }
	public uint GetUInt(string fieldName) { return dbArray.GetUInt(fieldName, 0); }
	public DateTime GetDateTime(string fieldName) { return dbArray.GetDateTime(fieldName, DateTime.MinValue); }
	
	public PlayerIOClient.DatabaseObject GetObject(string fieldName)
	{ 
		// Same Contains guard as the index form; an absent name yields null.
		if (dbArray.Contains(fieldName))
		{
			return dbArray.GetObject(fieldName);
		}
		
		return null;
	}

	public PlayerIOClient.DatabaseArray GetArray(string fieldName) 
	{ 
		// Same guard for nested arrays: an absent name yields null instead of calling GetArray.
		if (dbArray.Contains(fieldName))
		{
			return dbArray.GetArray(fieldName);
		}
		
		return null;
	}
	#endregion
}
