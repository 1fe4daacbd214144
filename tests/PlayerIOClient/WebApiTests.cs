using System;
using System.Diagnostics;
using System.Threading;
using PlayerIOClient;
using PlayerIOServer;
using Xunit;
using static Loop;

namespace PlayerIOClientTests
{
	// The client's public API through its HTTP channel to the stand-in web API on a loopback port.
	public class WebApiTests : IDisposable
	{
		private readonly Server server = new Server();
		private readonly Client client;

		public WebApiTests()
		{
			server.Start(0, 0);
			PlayerIO.ApiUrl = server.ApiUrl;
			client = Call<Client>((ok, fail) => PlayerIO.Connect("game", "public", "device1", null, null, ok, fail));
		}

		public void Dispose()
		{
			server.Stop();
		}

		private static T Call<T>(Action<Callback<T>, Callback<PlayerIOError>> call) where T : class
		{
			T result = null;
			PlayerIOError error = null;
			call(r => result = r, e => error = e);
			Pump(() => result != null || error != null);
			Assert.Null(error);
			return result;
		}

		// Runs a call with a plain success callback; returns its error, or null when it succeeded
		private static PlayerIOError Run(Action<Callback, Callback<PlayerIOError>> call)
		{
			bool done = false;
			PlayerIOError error = null;
			call(() => done = true, e => error = e);
			Pump(() => done || error != null);
			return error;
		}

		[Fact]
		public void BigDBObjectWithNestedObjectsAndArraysIsCreatedLoadedAndSaved()
		{
			DatabaseObject replay = new DatabaseObject();
			replay.Set("player", "device1");
			replay.Set("time", 61.25f);
			replay.Set("score", 1L << 40);
			replay.Set("date", new DateTime(2014, 3, 1, 12, 0, 0, DateTimeKind.Utc));
			replay.Set("data", new byte[] { 1, 2, 255 });
			replay.Set("best.run.tricks", 3);
			DatabaseArray laps = new DatabaseArray();
			laps.Set(0, 20.5);
			laps.Set(2, true);
			replay.Set("laps", laps);
			Assert.Equal("r1", Call<DatabaseObject>((ok, fail) => client.BigDB.CreateObject("Replay", "r1", replay, ok, fail)).Key);

			DatabaseObject loaded = Call<DatabaseObject>((ok, fail) => client.BigDB.Load("Replay", "r1", ok, fail));
			Assert.Equal("device1", loaded.GetString("player"));
			Assert.Equal(61.25f, loaded.GetFloat("time"));
			Assert.Equal(1L << 40, loaded.GetLong("score"));
			Assert.Equal(new DateTime(2014, 3, 1, 12, 0, 0, DateTimeKind.Utc), loaded.GetDateTime("date"));
			Assert.Equal(new byte[] { 1, 2, 255 }, loaded.GetBytes("data"));
			Assert.Equal(3, loaded.GetInt("best.run.tricks"));
			Assert.Equal(3, loaded.GetArray("laps").Count);
			Assert.Equal(20.5, loaded.GetArray("laps").GetDouble(0));
			Assert.False(loaded.Contains("laps.1"));
			Assert.True(loaded.GetBool("laps.2"));

			loaded.Set("best.run.tricks", 4);
			loaded.GetArray("laps").Set(1, "x");
			Assert.Null(Run((ok, fail) => loaded.Save(ok, fail)));
			DatabaseObject saved = Call<DatabaseObject>((ok, fail) => client.BigDB.LoadOrCreate("Replay", "r1", ok, fail));
			Assert.Equal(4, saved.GetInt("best.run.tricks"));
			Assert.Equal("x", saved.GetString("laps.1"));
			Assert.Equal("device1", saved.GetString("player"));

			PlayerIOError taken = null;
			client.BigDB.CreateObject("Replay", "r1", new DatabaseObject(), o => { }, e => taken = e);
			Pump(() => taken != null);
			Assert.Equal(ErrorCode.BigDBObjectAlreadyExists, taken.ErrorCode);
		}

		[Fact]
		public void LoadKeysGivesNullWhereNoObjectHasTheKey()
		{
			Call<DatabaseObject>((ok, fail) => client.BigDB.LoadOrCreate("TuningData", "speed", ok, fail));
			DatabaseObject[] objects = Call<DatabaseObject[]>((ok, fail) => client.BigDB.LoadKeys("TuningData", new[] { "missing", "speed" }, ok, fail));
			Assert.Null(objects[0]);
			Assert.Equal("speed", objects[1].Key);
			Assert.Empty(Call<DatabaseObject[]>((ok, fail) => client.BigDB.LoadKeys("Replay", new string[0], ok, fail)));
		}

		[Fact]
		public void TwoDevicesJoiningRoomsAndCallingTheWebApiAtOnceAreAllAnswered()
		{
			Client other = Call<Client>((ok, fail) => PlayerIO.Connect("game", "public", "device2", null, null, ok, fail));
			int replies = 0, joins = 0;
			Connection lobby = Call<Connection>((ok, fail) => other.Multiplayer.CreateJoinRoom(null, "Lobby14", false, null, null, ok, fail));
			lobby.OnMessage += (sender, m) => Interlocked.Increment(ref replies);
			for (int i = 0; i < 40; i++)
			{
				client.Multiplayer.CreateJoinRoom(null, "Initialization14", false, null, null, c => { joins++; c.Disconnect(); }, e => { });
				lobby.Send("GetCompetition");
			}
			Pump(() => joins == 40 && replies == 40);
			Assert.NotNull(Call<DatabaseObject>((ok, fail) => other.BigDB.LoadOrCreate("Replay", "r2", ok, fail)));
		}

		[Fact]
		public void PayVaultCreditBuyAndDebitChangeCoinsAndItemsAndOverdrawingFails()
		{
			DatabaseObject board = new DatabaseObject();
			board.Set("PriceCoins", 30);
			board.Set("itemName", "Board");
			Call<DatabaseObject>((ok, fail) => client.BigDB.CreateObject("PayVaultItems", "board", board, ok, fail));
			PayVault vault = client.PayVault;
			Assert.Null(Run((ok, fail) => vault.Credit(100, "test", ok, fail)));
			Assert.Null(Run((ok, fail) => vault.Buy(true, new[] { "board", "board" }, ok, fail)));
			Assert.Null(Run((ok, fail) => vault.Debit(15, "test", ok, fail)));
			Assert.Equal(25, vault.Coins);
			Assert.Equal(2, vault.Count("board"));
			Assert.Equal("Board", vault.First("board").GetString("itemName", null));

			PlayerIOError overdrawn = Run((ok, fail) => vault.Debit(26, "test", ok, fail));
			Assert.Equal(ErrorCode.NotEnoughCoins, overdrawn.ErrorCode);
			Assert.Equal(ErrorCode.UnknownPayVaultItem, Run((ok, fail) => vault.Buy(true, new[] { "nothing" }, ok, fail)).ErrorCode);

			Client again = Call<Client>((ok, fail) => PlayerIO.Connect("game", "public", "device1", null, null, ok, fail));
			Assert.Null(Run((ok, fail) => again.PayVault.Refresh(ok, fail)));
			Assert.Equal(25, again.PayVault.Coins);
			Assert.True(again.PayVault.Has("board"));
		}

		[Fact]
		public void SimpleAccountsRegisterAndSignInWhileWrongPasswordsAndFacebookAreRefused()
		{
			Client registered = Call<Client>((ok, fail) => PlayerIO.QuickConnect.SimpleRegister("game", "rider", "secret", "r@example.com", ok, e => fail(e)));
			PlayerIORegistrationError taken = null;
			PlayerIO.QuickConnect.SimpleRegister("game", "rider", "other", null, c => { }, e => taken = e);
			Pump(() => taken != null);
			Assert.NotNull(taken.UsernameError);

			Assert.Equal(registered.ConnectUserId, Call<Client>((ok, fail) => PlayerIO.QuickConnect.SimpleConnect("game", "r@example.com", "secret", ok, fail)).ConnectUserId);
			PlayerIOError wrong = null, facebook = null;
			PlayerIO.QuickConnect.SimpleConnect("game", "rider", "guess", c => { }, e => wrong = e);
			PlayerIO.QuickConnect.FacebookOAuthConnect("game", "token", null, c => { }, e => facebook = e);
			Pump(() => wrong != null && facebook != null);
			Assert.Equal(ErrorCode.InvalidPassword, wrong.ErrorCode);
			Assert.Equal(ErrorCode.AccessDenied, facebook.ErrorCode);
		}

		[Fact]
		public void CreateJoinRoomHandsTheJoinKeyToAConnectionOrFailsForUnknownRoomTypes()
		{
			Message first = null;
			Connection connection = Call<Connection>((ok, fail) => client.Multiplayer.CreateJoinRoom(null, "Initialization14", false, null, null, c =>
			{
				c.OnMessage += (sender, m) => first = first ?? m;
				ok(c);
			}, fail));
			Pump(() => first != null);
			Assert.Equal("SyncTime", first.Type);
			connection.Disconnect();

			PlayerIOError unknown = null;
			client.Multiplayer.CreateJoinRoom(null, "Nowhere14", false, null, null, c => { }, e => unknown = e);
			Pump(() => unknown != null);
			Assert.Equal(ErrorCode.UnknownRoomType, unknown.ErrorCode);
		}

		[Fact]
		public void CallsToAStoppedServerReachTheErrorCallback()
		{
			server.Stop();
			PlayerIOError error = null;
			client.BigDB.Load("Replay", "r1", o => { }, e => error = e);
			Pump(() => error != null);
			Assert.Equal(ErrorCode.GeneralError, error.ErrorCode);
		}
	}
}
