using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;
using WireObject = PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject;
using WireProperty = PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty;
using WireValue = PlayerIOClient.Internal.PlayerIOChannel.ValueObject;
using WireType = PlayerIOClient.Internal.PlayerIOChannel.ValueType;

namespace PlayerIOClient
{
	/// <summary>The BigDB database: objects by table and key, loaded, created and saved over the web API.</summary>
	public class BigDB
	{
		const string PlayerObjectsTable = "PlayerObjects";
		static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		readonly PlayerIOChannel channel;

		internal BigDB(PlayerIOChannel channel)
		{
			this.channel = channel;
		}

		/// <summary>Loads the objects with the given keys; a key with no object gives null at its place.</summary>
		public void LoadKeys(string table, string[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			List<PlayerIOChannel.ObjectID> ids = new List<PlayerIOChannel.ObjectID> { new PlayerIOChannel.ObjectID { Table = table, Keys = new List<string>(keys) } };
			channel.LoadObjects(ids, loaded =>
			{
				DatabaseObject[] result = new DatabaseObject[keys.Length];
				if (loaded != null)
					foreach (WireObject o in loaded)
						result[Array.IndexOf(keys, o.Key)] = FromWire(table, o);
				successCallback(result);
			}, errorCallback);
		}

		public void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			LoadKeys(table, new[] { key }, objects => successCallback(objects[0]), errorCallback);
		}

		public void LoadOrCreate(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			Create(table, key, new DatabaseObject(), true, successCallback, errorCallback);
		}

		/// <summary>Creates an object under a key that is not taken yet.</summary>
		public void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			Create(table, key, obj, false, successCallback, errorCallback);
		}

		public void LoadMyPlayerObject(Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.LoadMyPlayerObject(o => successCallback(FromWire(PlayerObjectsTable, o)), errorCallback);
		}

		void Create(string table, string key, DatabaseObject obj, bool loadExisting, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOChannel.NewDatabaseObject created = new PlayerIOChannel.NewDatabaseObject { Table = table, Key = key, Properties = ToWire(obj.properties) };
			channel.CreateObjects(new List<PlayerIOChannel.NewDatabaseObject> { created }, loadExisting,
				loaded => successCallback(FromWire(table, loaded[0])), errorCallback);
		}

		/// <summary>Writes the whole object over the stored one.</summary>
		internal void Save(DatabaseObject obj, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOChannel.ObjectChangeset changes = new PlayerIOChannel.ObjectChangeset { Table = obj.Table, Key = obj.Key, Changes = ToWire(obj.properties), FullOverwrite = true };
			channel.SaveObjectChanges(PlayerIOChannel.LoadLockType.NoLocks, new List<PlayerIOChannel.ObjectChangeset> { changes }, false, versions =>
			{
				if (successCallback != null)
					successCallback();
			}, errorCallback);
		}

		DatabaseObject FromWire(string table, WireObject o)
		{
			DatabaseObject obj = new DatabaseObject { Table = table, Key = o.Key, owner = this };
			Fill(obj, o.Properties);
			return obj;
		}

		internal static void Fill(DatabaseObject obj, List<WireProperty> properties)
		{
			if (properties != null)
				foreach (WireProperty p in properties)
					obj.properties[p.Name] = FromWire(p.Value);
		}

		static object FromWire(WireValue v)
		{
			switch (v.ValueType)
			{
				case WireType.Int: return v.Int;
				case WireType.UInt: return v.UInt;
				case WireType.Long: return v.Long;
				case WireType.Bool: return v.Bool;
				case WireType.Float: return v.Float;
				case WireType.Double: return v.Double;
				case WireType.ByteArray: return v.ByteArray ?? new byte[0];
				case WireType.DateTime: return epoch.AddMilliseconds(v.DateTime);
				case WireType.Obj:
					DatabaseObject obj = new DatabaseObject();
					Fill(obj, v.ObjectProperties);
					return obj;
				case WireType.Array:
					DatabaseArray array = new DatabaseArray();
					if (v.ArrayProperties != null)
						foreach (PlayerIOChannel.PropertyBagItem item in v.ArrayProperties)
						{
							while (array.values.Count <= item.Index)
								array.values.Add(null);
							array.values[item.Index] = FromWire(item.Value);
						}
					return array;
				default: return v.String ?? "";
			}
		}

		internal static List<WireProperty> ToWire(Dictionary<string, object> properties)
		{
			List<WireProperty> list = new List<WireProperty>();
			foreach (KeyValuePair<string, object> p in properties)
				list.Add(new WireProperty { Name = p.Key, Value = ToWire(p.Value) });
			return list;
		}

		static WireValue ToWire(object value)
		{
			if (value is int) return new WireValue { ValueType = WireType.Int, Int = (int)value };
			if (value is uint) return new WireValue { ValueType = WireType.UInt, UInt = (uint)value };
			if (value is long) return new WireValue { ValueType = WireType.Long, Long = (long)value };
			if (value is bool) return new WireValue { ValueType = WireType.Bool, Bool = (bool)value };
			if (value is float) return new WireValue { ValueType = WireType.Float, Float = (float)value };
			if (value is double) return new WireValue { ValueType = WireType.Double, Double = (double)value };
			if (value is byte[]) return new WireValue { ValueType = WireType.ByteArray, ByteArray = (byte[])value };
			if (value is DateTime) return new WireValue { ValueType = WireType.DateTime, DateTime = (long)(((DateTime)value).ToUniversalTime() - epoch).TotalMilliseconds };
			if (value is DatabaseObject) return new WireValue { ValueType = WireType.Obj, ObjectProperties = ToWire(((DatabaseObject)value).properties) };
			DatabaseArray array = value as DatabaseArray;
			if (array != null)
			{
				List<PlayerIOChannel.PropertyBagItem> items = new List<PlayerIOChannel.PropertyBagItem>();
				for (int i = 0; i < array.values.Count; i++)
					if (array.values[i] != null)
						items.Add(new PlayerIOChannel.PropertyBagItem { Index = i, Value = ToWire(array.values[i]) });
				return new WireValue { ValueType = WireType.Array, ArrayProperties = items };
			}
			return new WireValue { ValueType = WireType.String, String = (string)value };
		}
	}
}
