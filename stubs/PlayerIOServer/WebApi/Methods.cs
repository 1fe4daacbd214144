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
			api.On<identifier136.identifier143>(10, false, (args, call) =>
			{
				SignIn(store, call, args.identifier146);
				return new identifier136.identifier155 { identifier156 = call.NewToken, identifier157 = call.UserId };
			});
			api.On<identifier136.AuthenticateArgs>(13, false, (args, call) =>
			{
				SignIn(store, call, identifier864.Convert(args.AuthenticationArguments).GetValueOrDefault("userId"));
				return new identifier136.AuthenticateOutput { Token = call.NewToken, UserId = call.UserId };
			});
			api.On<identifier136.PlayerLoginInput>(400, false, (args, call) =>
			{
				Store.Account account = store.FindAccount(args.UsernameOrEmail);
				if (account == null)
					throw new ApiError(ErrorCode.UnknownUser, "Unknown user: " + args.UsernameOrEmail);
				if (account.Password != args.Password)
					throw new ApiError(ErrorCode.InvalidPassword, "Wrong password");
				SignIn(store, call, account.UserId);
				return new identifier136.PlayerLoginOutput { Token = call.NewToken, UserId = call.UserId };
			});
			api.On<identifier136.RegisterArgs>(403, false, (args, call) =>
			{
				if (string.IsNullOrEmpty(args.Username) || store.FindAccount(args.Username) != null)
					throw new ApiError(ErrorCode.InvalidRegistrationData, string.IsNullOrEmpty(args.Username) ? "A username is needed" : "The username is taken");
				if (string.IsNullOrEmpty(args.Password))
					throw new ApiError(ErrorCode.InvalidRegistrationData, "A password is needed");
				SignIn(store, call, store.AddAccount(args.Username, args.Password, args.Email).UserId);
				return new identifier136.RegisterOutput { Token = call.NewToken, UserId = call.UserId };
			});
			api.OnError(403, error => new identifier136.RegistrationErrorOutput
			{
				ErrorCode = (int)error.Code, Message = error.Message,
				UsernameError = error.Message.Contains("username") ? error.Message : null,
				PasswordError = error.Message.Contains("password") ? error.Message : null,
			});
			api.On<identifier136.FacebookOAuthConnectRequest>(418, false, (args, call) =>
			{
				throw new ApiError(ErrorCode.AccessDenied, "Facebook sign-in is not available");
			});

			// Push notifications: adds or updates the user's endpoints; the version counts the changes
			api.On<identifier136.CommerceRefreshTransactionInput>(216, true, (args, call) =>
			{
				if (!store.PushEndpoints.TryGetValue(call.UserId, out List<identifier136.TransactionEndpoint> endpoints))
					store.PushEndpoints[call.UserId] = endpoints = new List<identifier136.TransactionEndpoint>();
				foreach (identifier136.TransactionEndpoint endpoint in args.Endpoints)
				{
					endpoints.RemoveAll(old => old.Type == endpoint.Type && old.Identifier == endpoint.Identifier);
					endpoints.Add(endpoint);
				}
				return new identifier136.CommerceRefreshTransactionOutput { Version = (int.TryParse(args.LastVersion, out int v) ? v + 1 : 1).ToString(), Endpoints = endpoints };
			});

			// Multiplayer
			api.On<identifier136.JoinRoom>(27, true, (args, call) =>
			{
				string joinKey = rooms.CreateJoinKey(args.RoomId, args.RoomType, identifier864.Convert(args.RoomData), identifier864.Convert(args.JoinData), call.UserId);
				if (joinKey == null)
					throw new ApiError(ErrorCode.UnknownRoomType, "Unknown room type: " + args.RoomType);
				return new identifier136.JoinResult
				{
					RoomId = args.RoomId, JoinKey = joinKey,
					Endpoints = new List<identifier136.identifier204> { new identifier136.identifier204 { identifier205 = "127.0.0.1", identifier206 = rooms.Port } },
				};
			});

			// BigDB
			api.On<identifier136.CreateObjectsInput>(82, true, (args, call) =>
			{
				List<identifier136.DatabaseObject> created = new List<identifier136.DatabaseObject>();
				foreach (identifier136.NewDatabaseObject o in args.Objects)
				{
					string key = o.Key ?? Guid.NewGuid().ToString("N");
					Store.StoredObject stored = store.Find(o.Table, key);
					if (stored != null && !args.LoadExisting)
						throw new ApiError(ErrorCode.BigDBObjectAlreadyExists, "There is already an object in " + o.Table + " with the key " + key);
					created.Add(Store.ToMessage(key, stored ?? store.Add(o.Table, key, o.Properties)));
				}
				return new identifier136.CreateObjectsOutput { Objects = created };
			});
			api.On<identifier136.GetObjectsInput>(85, true, (args, call) =>
			{
				List<identifier136.DatabaseObject> loaded = new List<identifier136.DatabaseObject>();
				foreach (identifier136.ObjectID ids in args.ObjectIds)
					foreach (string key in ids.Keys ?? new List<string>())
					{
						Store.StoredObject stored = store.Find(ids.Table, key);
						if (stored != null)
							loaded.Add(Store.ToMessage(key, stored));
					}
				return new identifier136.GetObjectsOutput { Objects = loaded };
			});
			api.On<identifier136.identifier297>(88, true, (args, call) =>
			{
				List<string> versions = new List<string>();
				foreach (identifier136.identifier301 change in args.identifier299)
				{
					Store.StoredObject stored = store.Find(change.identifier302, change.identifier303);
					if (stored == null && !args.identifier300)
						throw new ApiError(ErrorCode.BigDBObjectDoesNotExist, "There is no object in " + change.identifier302 + " with the key " + change.identifier303);
					stored = stored ?? store.Add(change.identifier302, change.identifier303, null);
					if (change.identifier304 != null && change.identifier304 != stored.Version.ToString())
						throw new ApiError(ErrorCode.GeneralError, "The object has changed since it was loaded");
					if (change.identifier306)
						stored.Properties = new List<identifier136.ObjectProperty>();
					foreach (identifier136.ObjectProperty p in change.identifier305 ?? new List<identifier136.ObjectProperty>())
					{
						stored.Properties.RemoveAll(old => old.Name == p.Name);
						stored.Properties.Add(p);
					}
					stored.Version++;
					versions.Add(stored.Version.ToString());
				}
				return new identifier136.identifier307 { identifier308 = versions };
			});
			api.On<identifier136.LoadMyPlayerObjectArgs>(103, true, (args, call) =>
			{
				Store.StoredObject stored = store.Find(PlayerObjectsTable, call.UserId) ?? store.Add(PlayerObjectsTable, call.UserId, null);
				return new identifier136.LoadMyPlayerObjectOutput { PlayerObject = Store.ToMessage(call.UserId, stored) };
			});

			// PayVault
			api.On<identifier136.getVaultVersionInput>(163, true, (args, call) =>
				new identifier136.getVaultVersionOutput { VaultContents = Store.ToMessage(store.VaultOf(call.UserId)) });
			api.On<identifier136.SpendCoinsInput>(169, true, (args, call) =>
				new identifier136.SpendCoinsOutput { VaultContents = Store.ToMessage(ChangeCoins(store.VaultOf(call.UserId), (int)args.Amount)) });
			api.On<identifier136.AwardCoinsInput>(172, true, (args, call) =>
				new identifier136.identifier385 { VaultContents = Store.ToMessage(ChangeCoins(store.VaultOf(call.UserId), -(int)args.Amount)) });
			api.On<identifier136.identifier388>(175, true, (args, call) =>
			{
				Store.Vault vault = store.VaultOf(call.UserId);
				int price = 0;
				List<identifier136.VaultItem> bought = new List<identifier136.VaultItem>();
				foreach (identifier136.identifier391 item in args.identifier389)
				{
					Store.StoredObject data = store.Find(Store.PayVaultItemsTable, item.identifier392);
					identifier136.ValueObject itemPrice = data == null ? null : Store.Property(data, "PriceCoins");
					if (itemPrice == null)
						throw new ApiError(ErrorCode.UnknownPayVaultItem, "The item " + item.identifier392 + " has no price in coins");
					price += itemPrice.Int;
					bought.Add(new identifier136.VaultItem
					{
						Id = Guid.NewGuid().ToString("N"), ItemKey = item.identifier392,
						PurchaseDate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), Properties = data.Properties,
					});
				}
				ChangeCoins(vault, -price);
				if (args.identifier390)
					vault.Items.AddRange(bought);
				return new identifier136.identifier394 { identifier395 = Store.ToMessage(vault) };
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
