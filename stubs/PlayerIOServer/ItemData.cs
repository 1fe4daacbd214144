// Stand-in for the Player.IO backend: the PayVault item data (BigDB table "PayVaultItems", one object per item id),
// as the game's operator filled it from the game's own item data (RemoteSync/ItemNonConsumables and ItemConsumables
// of the game's Resources folder: UNITY_RESOURCES_DIR, else the first "001_Assets/Resources" above the program or the
// current folder). Each object holds the item's numbers (prices, tickets awarded, level lock), its slot, build and
// default type as numbers, and its stat boosts.
using System;
using System.IO;
using System.Text.Json;
using PlayerIOClient;
using PlayerIOServer.Rooms;
using SharedGameData;

namespace PlayerIOServer
{
	public static class ItemData
	{
		static readonly string[] files = { "RemoteSync/ItemNonConsumables.json", "RemoteSync/ItemConsumables.json" };

		public static void Seed(RoomStore store)
		{
			string folder = Environment.GetEnvironmentVariable("UNITY_RESOURCES_DIR") ?? Above(AppContext.BaseDirectory) ?? Above(Directory.GetCurrentDirectory());
			foreach (string file in files)
			{
				string path = folder == null ? null : Path.Combine(folder, file);
				if (path == null || !File.Exists(path))
					continue;
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
					foreach (JsonElement entry in doc.RootElement.GetProperty("data").GetProperty("entries").EnumerateArray())
						store.Save(WebApi.Store.PayVaultItemsTable, entry.GetProperty("id").GetInt32().ToString(), Item(entry));
			}
		}

		static DatabaseObject Item(JsonElement entry)
		{
			DatabaseObject item = new DatabaseObject();
			foreach (JsonProperty p in entry.EnumerateObject())
			{
				if (p.Value.ValueKind == JsonValueKind.Number && p.Name != "id")
					item.Set(p.Name, p.Value.GetInt32());
				else if (p.Name == "skinSlot")
					item.Set(p.Name, (int)Enum.Parse<SkinSlot>(p.Value.GetString()));
				else if (p.Name == "modelType")
					item.Set(p.Name, (int)Enum.Parse<BuildType>(p.Value.GetString()));
				else if (p.Name == "defaultItemType")
					item.Set(p.Name, (int)Enum.Parse<DefaultItemType>(p.Value.GetString()));
				else if (p.Name == "stats")
				{
					DatabaseArray stats = new DatabaseArray();
					foreach (JsonElement boost in p.Value.EnumerateArray())
					{
						DatabaseObject b = new DatabaseObject();
						b.Set("stat", (int)Enum.Parse<Stat>(boost.GetProperty("stat").GetString()));
						b.Set("value", boost.GetProperty("value").GetSingle());
						stats.Set(stats.Count, b);
					}
					item.Set(p.Name, stats);
				}
			}
			return item;
		}

		static string Above(string start)
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string candidate = Path.Combine(d.FullName, "001_Assets", "Resources");
				if (Directory.Exists(candidate))
					return candidate;
			}
			return null;
		}
	}
}
