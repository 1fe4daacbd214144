using System;
using System.Collections.Generic;
using System.Globalization;

namespace PlayerIOClient
{
	/// <summary>
	/// A BigDB array: values by index. Setting past the end grows the array, leaving empty places between
	/// (Contains is false there). An index may also be given as a string, or as the start of a dotted path.
	/// </summary>
	public class DatabaseArray : IDatabaseContainer
	{
		internal readonly List<object> values = new List<object>();

		public int Count { get { return values.Count; } }

		public bool Contains(int index) { return Contains(index.ToString(CultureInfo.InvariantCulture)); }
		public bool Contains(string path) { return DatabaseObject.Find(this, path) != null; }

		public void Add(int value) { values.Add(value); }
		public void Add(string value) { values.Add(value); }

		public void Set(int index, int value) { SetAt(index, value); }
		public void Set(int index, uint value) { SetAt(index, value); }
		public void Set(int index, long value) { SetAt(index, value); }
		public void Set(int index, float value) { SetAt(index, value); }
		public void Set(int index, double value) { SetAt(index, value); }
		public void Set(int index, bool value) { SetAt(index, value); }
		public void Set(int index, string value) { SetAt(index, value); }
		public void Set(int index, byte[] value) { SetAt(index, value); }
		public void Set(int index, DateTime value) { SetAt(index, value); }
		public void Set(int index, DatabaseObject value) { SetAt(index, value); }
		public void Set(int index, DatabaseArray value) { SetAt(index, value); }

		public void Set(string path, int value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, uint value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, long value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, float value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, double value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, bool value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, string value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, byte[] value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, DateTime value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, DatabaseObject value) { DatabaseObject.Put(this, path, value); }
		public void Set(string path, DatabaseArray value) { DatabaseObject.Put(this, path, value); }

		public int GetInt(int index) { return GetInt(index, 0); }
		public int GetInt(int index, int defaultValue) { return GetAt(index, defaultValue); }
		public uint GetUInt(int index) { return GetUInt(index, 0u); }
		public uint GetUInt(int index, uint defaultValue) { return GetAt(index, defaultValue); }
		public long GetLong(int index) { return GetLong(index, 0L); }
		public long GetLong(int index, long defaultValue) { return GetAt(index, defaultValue); }
		public float GetFloat(int index) { return GetFloat(index, 0f); }
		public float GetFloat(int index, float defaultValue) { return GetAt(index, defaultValue); }
		public double GetDouble(int index) { return GetDouble(index, 0d); }
		public double GetDouble(int index, double defaultValue) { return GetAt(index, defaultValue); }
		public bool GetBool(int index) { return GetBool(index, false); }
		public bool GetBool(int index, bool defaultValue) { return GetAt(index, defaultValue); }
		public string GetString(int index) { return GetString(index, null); }
		public string GetString(int index, string defaultValue) { return GetAt(index, defaultValue); }
		public byte[] GetBytes(int index) { return GetBytes(index, null); }
		public byte[] GetBytes(int index, byte[] defaultValue) { return GetAt(index, defaultValue); }
		public DateTime GetDateTime(int index) { return GetDateTime(index, DateTime.MinValue); }
		public DateTime GetDateTime(int index, DateTime defaultValue) { return GetAt(index, defaultValue); }
		public DatabaseObject GetObject(int index) { return GetAt<DatabaseObject>(index, null); }
		public DatabaseArray GetArray(int index) { return GetAt<DatabaseArray>(index, null); }

		public int GetInt(string path, int defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public uint GetUInt(string path, uint defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public long GetLong(string path, long defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public float GetFloat(string path, float defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public double GetDouble(string path, double defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public bool GetBool(string path, bool defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public string GetString(string path, string defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public byte[] GetBytes(string path, byte[] defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public DateTime GetDateTime(string path, DateTime defaultValue) { return DatabaseObject.Get(this, path, defaultValue); }
		public DatabaseObject GetObject(string path) { return DatabaseObject.Get<DatabaseObject>(this, path, null); }
		public DatabaseArray GetArray(string path) { return DatabaseObject.Get<DatabaseArray>(this, path, null); }

		void SetAt(int index, object value)
		{
			((IDatabaseContainer)this).SetChild(index.ToString(CultureInfo.InvariantCulture), value);
		}

		T GetAt<T>(int index, T defaultValue)
		{
			return DatabaseObject.Get(this, index.ToString(CultureInfo.InvariantCulture), defaultValue);
		}

		object IDatabaseContainer.GetChild(string name)
		{
			int index;
			if (!int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out index) || index >= values.Count)
				return null;
			return values[index];
		}

		void IDatabaseContainer.SetChild(string name, object value)
		{
			int index = int.Parse(name, NumberStyles.None, CultureInfo.InvariantCulture);
			while (values.Count <= index)
				values.Add(null);
			values[index] = value;
		}
	}
}
