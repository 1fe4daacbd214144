// Stand-in for the Player.IO room server: the "Admin14" room of the game's AdminManager - mutes users (the flag
// "muted" on their player objects, which the game rooms' chat reads), clears tables and fields, and saves the game
// data that the admin screen uploads (bytes of a SharedGameData type, kept as BigDB objects).
using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

namespace PlayerIOServer.Rooms
{
	public class AdminRoom : Room
	{
		// The entries of each dictionary being saved, by "table/key", until DoneSavingDictionary
		private readonly Dictionary<string, DatabaseObject> dictionaries = new Dictionary<string, DatabaseObject>();

		public override void GotMessage(RoomPlayer player, Message message)
		{
			DatabaseObject obj;
			switch (message.Type)
			{
				case "MuteUsers":
					for (uint i = 0; i < message.Count; i++)
					{
						string userId = message.GetString(i);
						obj = Store.Load("PlayerObjects", userId) ?? new DatabaseObject();
						obj.Set("muted", true);
						Store.Save("PlayerObjects", userId, obj);
					}
					player.Send("OperationComplete");
					break;
				case "NukeDatabaseTables":
					for (uint i = 0; i < message.Count; i++)
					{
						Store.DeleteTable(message.GetString(i));
					}
					player.Send("OperationComplete");
					break;
				case "NukeFieldsFromDatabaseTable":
					foreach (KeyValuePair<string, DatabaseObject> stored in Store.All(message.GetString(0)))
					{
						for (uint i = 1; i < message.Count; i++)
						{
							stored.Value.Set(message.GetString(i), (string)null);
						}
						Store.Save(message.GetString(0), stored.Key, stored.Value);
					}
					player.Send("OperationComplete");
					break;
				case "NukeMyGames":
					obj = Store.Load("PlayerObjects", player.ConnectUserId);
					if (obj != null)
					{
						obj.Set("SingleElimTournaments", (string)null);
						Store.Save("PlayerObjects", player.ConnectUserId, obj);
					}
					player.Send("OperationComplete");
					break;
				case "UpdateLastModifiedBy":
					obj = new DatabaseObject();
					obj.Set("lastModifiedBy", message.GetString(0));
					obj.Set("lastModified", DateTime.UtcNow);
					Store.Save("TuningData", "LastModified", obj);
					player.Send("OperationComplete");
					break;
				case "SaveObject":
					obj = ToDatabaseObject(message.GetString(3), message.GetByteArray(2));
					if (obj == null)
					{
						player.Send("Error", "Unknown data type " + message.GetString(3));
						return;
					}
					obj.Set("hashCode", message.GetInt(4));
					Store.Save(message.GetString(0), message.GetString(1), obj);
					player.Send("SavedItemObject");
					break;
				case "SaveDictionary":
					DatabaseObject entry = ToDatabaseObject(message.GetString(3), message.GetByteArray(2));
					if (entry == null)
					{
						player.Send("Error", "Unknown data type " + message.GetString(3));
						return;
					}
					string name = message.GetString(0) + "/" + message.GetString(1);
					if (!dictionaries.TryGetValue(name, out obj))
					{
						dictionaries[name] = obj = new DatabaseObject();
					}
					obj.Set(message.GetString(4), entry);
					break;
				case "DoneSavingDictionary":
					string done = message.GetString(0) + "/" + message.GetString(1);
					if (!dictionaries.TryGetValue(done, out obj))
					{
						player.Send("Error", "No entries were sent for " + done);
						return;
					}
					dictionaries.Remove(done);
					obj.Set("hashCode", message.GetInt(2));
					Store.Save(message.GetString(0), message.GetString(1), obj);
					player.Send("SavedDictionary");
					break;
				default:
					player.Send("Error", "Unknown request: " + message.Type);
					break;
			}
		}

		// The bytes of a SharedGameData type, named as the game names it (Type.Name), as a BigDB object
		private static DatabaseObject ToDatabaseObject(string typeName, byte[] bytes)
		{
			Type type = typeof(BaseData).Assembly.GetType("SharedGameData." + typeName);
			if (type == null || !typeof(BaseData).IsAssignableFrom(type) || type.IsAbstract)
			{
				return null;
			}
			BaseData data = (BaseData)Activator.CreateInstance(type);
			data.ReadFromBytes(bytes);
			DatabaseObject obj = new DatabaseObject();
			data.SaveToDatabaseObject(obj);
			return obj;
		}
	}
}
