// Stand-in for the Player.IO backend: the web-API methods that the game calls - sign-in (10, 13, 400, 403, 418),
// push endpoints (216), CreateJoinRoom (27), BigDB (82, 85, 88, 103) and PayVault (163, 169, 172, 175) - answered from the Store.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal;
using PlayerIOServer.Rooms;

namespace PlayerIOServer.WebApi
{
	public static class Methods
	{
		const string PlayerObjectsTable = "PlayerObjects";

		public static void Register(WebApiServer api, Store store, RoomServer rooms)
		{
			// Sign-in
			api.On<PlayerIOChannel.ConnectArgs>(10, false, (args, call) =>
			{
				SignIn(store, call, args.UserId);
				return new PlayerIOChannel.ConnectOutput { Token = call.NewToken, UserId = call.UserId };
			});
			api.On<PlayerIOChannel.AuthenticateArgs>(13, false, (args, call) =>
			{
				SignIn(store, call, DictionaryConverter.Convert(args.AuthenticationArguments).GetValueOrDefault("userId"));
				return new PlayerIOChannel.AuthenticateOutput { Token = call.NewToken, UserId = call.UserId };
			});
			api.On<PlayerIOChannel.PlayerLoginInput>(400, false, (args, call) =>
			{
				Store.Account account = store.FindAccount(args.UsernameOrEmail);
				if (account == null)
					throw new ApiError(ErrorCode.UnknownUser, "Unknown user: " + args.UsernameOrEmail);
				if (account.Password != args.Password)
					throw new ApiError(ErrorCode.InvalidPassword, "Wrong password");
				SignIn(store, call, account.UserId);
				return new PlayerIOChannel.PlayerLoginOutput { Token = call.NewToken, UserId = call.UserId };
			});
			api.On<PlayerIOChannel.RegisterArgs>(403, false, (args, call) =>
			{
				if (string.IsNullOrEmpty(args.Username) || store.FindAccount(args.Username) != null)
					throw new ApiError(ErrorCode.InvalidRegistrationData, string.IsNullOrEmpty(args.Username) ? "A username is needed" : "The username is taken");
				if (string.IsNullOrEmpty(args.Password))
					throw new ApiError(ErrorCode.InvalidRegistrationData, "A password is needed");
				SignIn(store, call, store.AddAccount(args.Username, args.Password, args.Email).UserId);
				return new PlayerIOChannel.RegisterOutput { Token = call.NewToken, UserId = call.UserId };
			});
			api.OnError(403, error => new PlayerIOChannel.RegistrationErrorOutput
			{
				ErrorCode = (int)error.Code, Message = error.Message,
				UsernameError = error.Message.Contains("username") ? error.Message : null,
				PasswordError = error.Message.Contains("password") ? error.Message : null,
			});
			api.On<PlayerIOChannel.FacebookOAuthConnectRequest>(418, false, (args, call) =>
			{
				throw new ApiError(ErrorCode.AccessDenied, "Facebook sign-in is not available");
			});

			// Push notifications: adds or updates the user's endpoints; the version counts the changes
			api.On<PlayerIOChannel.CommerceRefreshTransactionInput>(216, true, (args, call) =>
			{
				if (!store.PushEndpoints.TryGetValue(call.UserId, out List<PlayerIOChannel.TransactionEndpoint> endpoints))
					store.PushEndpoints[call.UserId] = endpoints = new List<PlayerIOChannel.TransactionEndpoint>();
				foreach (PlayerIOChannel.TransactionEndpoint endpoint in args.Endpoints)
				{
					endpoints.RemoveAll(old => old.Type == endpoint.Type && old.Identifier == endpoint.Identifier);
					endpoints.Add(endpoint);
				}
				return new PlayerIOChannel.CommerceRefreshTransactionOutput { Version = (int.TryParse(args.LastVersion, out int v) ? v + 1 : 1).ToString(), Endpoints = endpoints };
			});

			// Multiplayer
			api.On<PlayerIOChannel.JoinRoom>(27, true, (args, call) =>
			{
				string joinKey = rooms.CreateJoinKey(args.RoomId, args.RoomType, DictionaryConverter.Convert(args.RoomData), DictionaryConverter.Convert(args.JoinData), call.UserId);
				if (joinKey == null)
					throw new ApiError(ErrorCode.UnknownRoomType, "Unknown room type: " + args.RoomType);
				return new PlayerIOChannel.JoinResult
				{
					RoomId = args.RoomId, JoinKey = joinKey,
					Endpoints = new List<PlayerIOChannel.ServerEndpoint> { new PlayerIOChannel.ServerEndpoint { Address = "127.0.0.1", Port = rooms.Port } },
				};
			});

			// BigDB
			api.On<PlayerIOChannel.CreateObjectsInput>(82, true, (args, call) =>
			{
				List<PlayerIOChannel.DatabaseObject> created = new List<PlayerIOChannel.DatabaseObject>();
				foreach (PlayerIOChannel.NewDatabaseObject o in args.Objects)
				{
					string key = o.Key ?? Guid.NewGuid().ToString("N");
					Store.StoredObject stored = store.Find(o.Table, key);
					if (stored != null && !args.LoadExisting)
						throw new ApiError(ErrorCode.BigDBObjectAlreadyExists, "There is already an object in " + o.Table + " with the key " + key);
					created.Add(Store.ToMessage(key, stored ?? store.Add(o.Table, key, o.Properties)));
				}
				return new PlayerIOChannel.CreateObjectsOutput { Objects = created };
			});
			api.On<PlayerIOChannel.GetObjectsInput>(85, true, (args, call) =>
			{
				List<PlayerIOChannel.DatabaseObject> loaded = new List<PlayerIOChannel.DatabaseObject>();
				foreach (PlayerIOChannel.ObjectID ids in args.ObjectIds)
					foreach (string key in ids.Keys ?? new List<string>())
					{
						Store.StoredObject stored = store.Find(ids.Table, key);
						if (stored != null)
							loaded.Add(Store.ToMessage(key, stored));
					}
				return new PlayerIOChannel.GetObjectsOutput { Objects = loaded };
			});
			api.On<PlayerIOChannel.SaveObjectChangesArgs>(88, true, (args, call) =>
			{
				List<string> versions = new List<string>();
				foreach (PlayerIOChannel.ObjectChangeset change in args.Changesets)
				{
					Store.StoredObject stored = store.Find(change.Table, change.Key);
					if (stored == null && !args.CreateIfMissing)
						throw new ApiError(ErrorCode.BigDBObjectDoesNotExist, "There is no object in " + change.Table + " with the key " + change.Key);
					stored = stored ?? store.Add(change.Table, change.Key, null);
					if (change.OnlyIfVersion != null && change.OnlyIfVersion != stored.Version.ToString())
						throw new ApiError(ErrorCode.GeneralError, "The object has changed since it was loaded");
					if (change.FullOverwrite)
						stored.Properties = new List<PlayerIOChannel.ObjectProperty>();
					foreach (PlayerIOChannel.ObjectProperty p in change.Changes ?? new List<PlayerIOChannel.ObjectProperty>())
					{
						stored.Properties.RemoveAll(old => old.Name == p.Name);
						stored.Properties.Add(p);
					}
					stored.Version++;
					versions.Add(stored.Version.ToString());
				}
				return new PlayerIOChannel.SaveObjectChangesOutput { Versions = versions };
			});
			api.On<PlayerIOChannel.LoadMyPlayerObjectArgs>(103, true, (args, call) =>
			{
				Store.StoredObject stored = store.Find(PlayerObjectsTable, call.UserId) ?? store.Add(PlayerObjectsTable, call.UserId, null);
				return new PlayerIOChannel.LoadMyPlayerObjectOutput { PlayerObject = Store.ToMessage(call.UserId, stored) };
			});

			// PayVault
			api.On<PlayerIOChannel.getVaultVersionInput>(163, true, (args, call) =>
				new PlayerIOChannel.getVaultVersionOutput { VaultContents = Store.ToMessage(store.VaultOf(call.UserId)) });
			api.On<PlayerIOChannel.SpendCoinsInput>(169, true, (args, call) =>
				new PlayerIOChannel.SpendCoinsOutput { VaultContents = Store.ToMessage(ChangeCoins(store.VaultOf(call.UserId), (int)args.Amount)) });
			api.On<PlayerIOChannel.AwardCoinsInput>(172, true, (args, call) =>
				new PlayerIOChannel.AwardCoinsOutput { VaultContents = Store.ToMessage(ChangeCoins(store.VaultOf(call.UserId), -(int)args.Amount)) });
			api.On<PlayerIOChannel.PayVaultBuyInput>(175, true, (args, call) =>
			{
				Store.Vault vault = store.VaultOf(call.UserId);
				int price = 0;
				List<PlayerIOChannel.VaultItem> bought = new List<PlayerIOChannel.VaultItem>();
				foreach (PlayerIOChannel.PayVaultBuyItemInfo item in args.Items)
				{
					Store.StoredObject data = store.Find(Store.PayVaultItemsTable, item.ItemKey);
					PlayerIOChannel.ValueObject itemPrice = data == null ? null : Store.Property(data, "PriceCoins");
					if (itemPrice == null)
						throw new ApiError(ErrorCode.UnknownPayVaultItem, "The item " + item.ItemKey + " has no price in coins");
					price += itemPrice.Int;
					bought.Add(new PlayerIOChannel.VaultItem
					{
						Id = Guid.NewGuid().ToString("N"), ItemKey = item.ItemKey,
						PurchaseDate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), Properties = data.Properties,
					});
				}
				ChangeCoins(vault, -price);
				if (args.StoreItems)
					vault.Items.AddRange(bought);
				return new PlayerIOChannel.PayVaultBuyOutput { VaultContents = Store.ToMessage(vault) };
			});
		}

		static void SignIn(Store store, WebApiServer.Call call, string userId)
		{
			if (string.IsNullOrEmpty(userId))
				throw new ApiError(ErrorCode.InvalidArgument, "A user id is needed");
			call.UserId = userId;
			call.NewToken = store.StartSession(userId);
		}

		static Store.Vault ChangeCoins(Store.Vault vault, int amount)
		{
			if (vault.Coins + amount < 0)
				throw new ApiError(ErrorCode.NotEnoughCoins, "The vault holds " + vault.Coins + " coins, fewer than " + -amount);
			vault.Coins += amount;
			vault.Version++;
			return vault;
		}
	}
}
