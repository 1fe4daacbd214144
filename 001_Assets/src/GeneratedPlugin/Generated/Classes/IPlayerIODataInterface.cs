using System;
using PlayerIOClient;

// What PlayerIOExtensions reads and writes through: a database object, a database array or a vault item, by field name.
public interface IPlayerIODataInterface
{
	void Set(string fieldName, int val);
	void Set(string fieldName, float val);
	void Set(string fieldName, string val);
	void Set(string fieldName, bool val);
	void Set(string fieldName, byte[] val);
	void Set(string fieldName, double val);
	void Set(string fieldName, long val);
	void Set(string fieldName, uint val);
	void Set(string fieldName, DateTime val);
	void Set(string fieldName, DatabaseObject val);
	void Set(string fieldName, DatabaseArray val);

	int GetInt(string fieldName);
	float GetFloat(string fieldName);
	string GetString(string fieldName);
	bool GetBool(string fieldName);
	byte[] GetBytes(string fieldName);
	double GetDouble(string fieldName);
	long GetLong(string fieldName);
	uint GetUInt(string fieldName);
	DateTime GetDateTime(string fieldName);
	DatabaseObject GetObject(string fieldName);
	DatabaseArray GetArray(string fieldName);
}
