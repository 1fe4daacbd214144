using System;
using System.Collections.Generic;
using System.Globalization;

namespace PlayerIOClient
{
	/// <summary>
	/// A BigDB object: named properties holding strings, numbers, booleans, bytes, dates, objects and arrays.
	/// A property path may go through nested objects and arrays with dots, e.g. "round1.bracket0" or "board.2.1".
	/// </summary>
	public class DatabaseObject : IDatabaseContainer
	{
		internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		/// <summary>The object's key in its table (set when it comes from or goes to BigDB).</summary>
		public string Key { get; internal set; }

		/// <summary>The BigDB table that holds the object.</summary>
		public string Table { get; internal set; }

		/// <summary>The database the object was loaded from or created in, which saves it.</summary>
		internal BigDB owner;

		public void Set(string path, int value) { Put(this, path, value); }
		public void Set(string path, uint value) { Put(this, path, value); }
		public void Set(string path, long value) { Put(this, path, value); }
		public void Set(string path, float value) { Put(this, path, value); }
		public void Set(string path, double value) { Put(this, path, value); }
		public void Set(string path, bool value) { Put(this, path, value); }
		public void Set(string path, string value) { Put(this, path, value); }
		public void Set(string path, byte[] value) { Put(this, path, value); }
		public void Set(string path, DateTime value) { Put(this, path, value); }
		public void Set(string path, DatabaseObject value) { Put(this, path, value); }
		public void Set(string path, DatabaseArray value) { Put(this, path, value); }

		public int GetInt(string path) { return GetInt(path, 0); }
		public int GetInt(string path, int defaultValue) { return Get(this, path, defaultValue); }
		public uint GetUInt(string path) { return GetUInt(path, 0u); }
		public uint GetUInt(string path, uint defaultValue) { return Get(this, path, defaultValue); }
		public long GetLong(string path) { return GetLong(path, 0L); }
		public long GetLong(string path, long defaultValue) { return Get(this, path, defaultValue); }
		public float GetFloat(string path) { return GetFloat(path, 0f); }
		public float GetFloat(string path, float defaultValue) { return Get(this, path, defaultValue); }
		public double GetDouble(string path) { return GetDouble(path, 0d); }
		public double GetDouble(string path, double defaultValue) { return Get(this, path, defaultValue); }
		public bool GetBool(string path) { return GetBool(path, false); }
		public bool GetBool(string path, bool defaultValue) { return Get(this, path, defaultValue); }
		public string GetString(string path) { return GetString(path, null); }
		public string GetString(string path, string defaultValue) { return Get(this, path, defaultValue); }
		public byte[] GetBytes(string path) { return GetBytes(path, null); }
		public byte[] GetBytes(string path, byte[] defaultValue) { return Get(this, path, defaultValue); }
		public DateTime GetDateTime(string path) { return GetDateTime(path, DateTime.MinValue); }
		public DateTime GetDateTime(string path, DateTime defaultValue) { return Get(this, path, defaultValue); }
		public DatabaseObject GetObject(string path) { return Get<DatabaseObject>(this, path, null); }
		public DatabaseArray GetArray(string path) { return Get<DatabaseArray>(this, path, null); }

		public bool Contains(string path)
		{
			return Find(this, path) != null;
		}

		/// <summary>Saves the object over its stored copy in BigDB.</summary>
		public void Save() { Save(null, null); }

		public void Save(Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			if (owner == null)
				throw new PlayerIOError(ErrorCode.GeneralError, "The object was not loaded from or created in BigDB");
			owner.Save(this, successCallback, errorCallback);
		}

		/// <summary>Removes every property.</summary>
		public void Clear()
		{
			properties.Clear();
		}

		object IDatabaseContainer.GetChild(string name)
		{
			object value;
			properties.TryGetValue(name, out value);
			return value;
		}

		void IDatabaseContainer.SetChild(string name, object value)
		{
			if (value == null)
				properties.Remove(name);
			else
				properties[name] = value;
		}

		// Path handling shared by objects and arrays

		internal static object Find(IDatabaseContainer container, string path)
		{
			string[] names = path.Split('.');
			for (int i = 0; i < names.Length - 1 && container != null; i++)
				container = container.GetChild(names[i]) as IDatabaseContainer;
			return container == null ? null : container.GetChild(names[names.Length - 1]);
		}

		// Setting null removes the property; missing objects on the way are created
		internal static void Put(IDatabaseContainer container, string path, object value)
		{
			string[] names = path.Split('.');
			for (int i = 0; i < names.Length - 1; i++)
			{
				IDatabaseContainer child = container.GetChild(names[i]) as IDatabaseContainer;
				if (child == null)
				{
					child = new DatabaseObject();
					container.SetChild(names[i], child);
				}
				container = child;
			}
			container.SetChild(names[names.Length - 1], value);
		}

		// A missing property gives the default; a number stored as another numeric type is converted
		internal static T Get<T>(IDatabaseContainer container, string path, T defaultValue)
		{
			object value = Find(container, path);
			if (value == null)
				return defaultValue;
			if (value is T)
				return (T)value;
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}

	/// <summary>What objects and arrays share: children reached by name (an array's names are its indexes).</summary>
	internal interface IDatabaseContainer
	{
		object GetChild(string name);
		void SetChild(string name, object value);
	}
}
