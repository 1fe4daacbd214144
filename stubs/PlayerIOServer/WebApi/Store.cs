// Stand-in for the Player.IO backend: what the services keep, in memory - accounts and sessions, BigDB objects by
// table and key, and each player's PayVault (coins and items).
using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal;

namespace PlayerIOServer.WebApi
{
	public class Store
	{
		public class Account
		{
			public string UserId, Username, Password, Email;
		}

		public class StoredObject
		{
			public List<PlayerIOChannel.ObjectProperty> Properties = new List<PlayerIOChannel.ObjectProperty>();
			public int Version = 1;
		}

		public class Vault
		{
			public int Coins;
			public int Version = 1;
			public readonly List<PlayerIOChannel.VaultItem> Items = new List<PlayerIOChannel.VaultItem>();
		}

		/// <summary>The table whose object for an item key holds the item's price ("PriceCoins") and the properties a bought item gets</summary>
		public const string PayVaultItemsTable = "PayVaultItems";

		public readonly object Sync = new object();
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
		readonly Dictionary<string, Dictionary<string, StoredObject>> tables = new Dictionary<string, Dictionary<string, StoredObject>>();
		readonly Dictionary<string, Vault> vaults = new Dictionary<string, Vault>();
		/// <summary>Each user's push-notification endpoints, by type and identifier</summary>
		public readonly Dictionary<string, List<PlayerIOChannel.TransactionEndpoint>> PushEndpoints = new Dictionary<string, List<PlayerIOChannel.TransactionEndpoint>>();

		public Account FindAccount(string usernameOrEmail)
		{
			foreach (Account account in accounts.Values)
				if (account.Username == usernameOrEmail || (account.Email != null && account.Email == usernameOrEmail))
					return account;
			return null;
		}

		public Account AddAccount(string username, string password, string email)
		{
			Account account = new Account { UserId = "simple" + username, Username = username, Password = password, Email = email };
			accounts[username] = account;
			return account;
		}

		/// <summary>Starts a session for the user; the token names it in later calls.</summary>
		public string StartSession(string userId)
		{
			string token = Guid.NewGuid().ToString("N");
			sessions[token] = userId;
			return token;
		}

		public string SessionUser(string token)
		{
			string userId;
			return token != null && sessions.TryGetValue(token, out userId) ? userId : null;
		}

		public StoredObject Find(string table, string key)
		{
			Dictionary<string, StoredObject> objects;
			StoredObject found;
			return tables.TryGetValue(table, out objects) && objects.TryGetValue(key, out found) ? found : null;
		}

		public StoredObject Add(string table, string key, List<PlayerIOChannel.ObjectProperty> properties)
		{
			Dictionary<string, StoredObject> objects;
			if (!tables.TryGetValue(table, out objects))
				tables[table] = objects = new Dictionary<string, StoredObject>();
			StoredObject stored = new StoredObject { Properties = properties ?? new List<PlayerIOChannel.ObjectProperty>() };
			objects[key] = stored;
			return stored;
		}

		/// <summary>Every object of the table with its key</summary>
		public List<KeyValuePair<string, StoredObject>> All(string table)
		{
			Dictionary<string, StoredObject> objects;
			return tables.TryGetValue(table, out objects) ? new List<KeyValuePair<string, StoredObject>>(objects) : new List<KeyValuePair<string, StoredObject>>();
		}

		public void DeleteTable(string table)
		{
			tables.Remove(table);
		}

		public Vault VaultOf(string userId)
		{
			Vault vault;
			if (!vaults.TryGetValue(userId, out vault))
				vaults[userId] = vault = new Vault();
			return vault;
		}

		/// <summary>The message that carries an object to the client.</summary>
		public static PlayerIOChannel.DatabaseObject ToMessage(string key, StoredObject stored)
		{
			return new PlayerIOChannel.DatabaseObject { Key = key, Version = stored.Version.ToString(), Properties = stored.Properties };
		}

		public static PlayerIOChannel.VaultContents ToMessage(Vault vault)
		{
			return new PlayerIOChannel.VaultContents { Version = vault.Version.ToString(), Coins = vault.Coins, Items = vault.Items };
		}

		/// <summary>A property's value, or null when the object has no such property</summary>
		public static PlayerIOChannel.ValueObject Property(StoredObject stored, string name)
		{
			foreach (PlayerIOChannel.ObjectProperty p in stored.Properties)
				if (p.Name == name)
					return p.Value;
			return null;
		}
	}

	/// <summary>An error answer of the web API, in the client's own codes</summary>
	public class ApiError : Exception
	{
		public readonly ErrorCode Code;

		public ApiError(ErrorCode code, string message) : base(message)
		{
			Code = code;
		}
	}
}
