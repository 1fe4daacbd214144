using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using PlayerIOClient;
using PlayerIOServer.Rooms;
using SharedGameData;
using Xunit;
using static Loop;

namespace PlayerIOClientTests
{
	public class RoomHandlersTests : IDisposable
	{
		private readonly RoomServer server = new RoomServer();

		public RoomHandlersTests()
		{
			server.Start(0);
		}

		public void Dispose()
		{
			server.Stop();
		}

		private Connection Join(string roomType, string userId, List<Message> received, string roomId = null, Dictionary<string, string> roomData = null, Dictionary<string, string> joinData = null)
		{
			Connection joined = null;
			new Connection("127.0.0.1", server.Port, server.CreateJoinKey(roomId, roomType, roomData, joinData, userId), c =>
			{
				joined = c;
				c.OnMessage += (sender, m) => received.Add(m);
			}, error => { });
			Pump(() => joined != null);
			return joined;
		}

		// Sends a request and waits for its one reply
		private static Message Ask(Connection connection, List<Message> received, string type, params object[] values)
		{
			received.Clear();
			connection.Send(type, values);
			Pump(() => received.Count == 1);
			return received[0];
		}

		private void StoreProfile(string userId, Action<SecureProfileData> change)
		{
			SecureProfileData profile = server.Store.LoadProfile(userId);
			change(profile);
			server.Store.SaveProfile(userId, profile);
		}

		[Fact]
		public void InitializationGivesANewPlayerAProfileFromTheJoinDataAndTheGameSettings()
		{
			DatabaseObject settings = new DatabaseObject();
			settings.Set("1.startingCoins", 500);
			settings.Set("1.defaultItems", new DatabaseArray());
			settings.GetArray("1.defaultItems").Set(0, 11);
			server.Store.Save("TuningData", "GameSettings", settings);
			DatabaseObject item = new DatabaseObject();
			item.Set("skinSlot", (int)SkinSlot.Board);
			server.Store.Save("PayVaultItems", "11", item);

			List<Message> received = new List<Message>();
			Join("Initialization14", "simpleAnna", received, null, null, new Dictionary<string, string>
				{ { "Username", "anna" }, { "DisplayName", "Anna" }, { "CountryId", "1" }, { "IsSkier", "0" }, { "BuildType", "1" } });
			Pump(() => received.Count == 2);
			Assert.Equal("Initialized", received[1].Type);
			SecureProfileData profile = server.Store.LoadProfile("simpleAnna");
			Assert.Equal("Anna", profile.displayName);
			Assert.Equal(SharedGameData.Country.UnitedStates, profile.countryId);
			Assert.Equal(11, profile.GetEquipment(SkinSlot.Board));
			Assert.Equal(500, server.Store.Coins("simpleAnna"));
		}

		[Fact]
		public void RegistrationLooksUpFacebookAccountsByTheirProfiles()
		{
			StoreProfile("simpleAnna", p => p.facebookId = "fb-anna");
			List<Message> received = new List<Message>();
			Connection connection = Join("Registration14", "anonymous", received);
			Assert.Equal("AccountAlreadyExists", Ask(connection, received, "LookupFacebook", "fb-anna").Type);
			Assert.Equal("AccountDoesNotExist", Ask(connection, received, "LookupFacebook", "fb-bob").Type);
		}

		[Fact]
		public void IncrementStatSpendsAStatPointOnlyWhenThereIsOne()
		{
			StoreProfile("simpleAnna", p => p.statPoints = 1);
			List<Message> received = new List<Message>();
			Connection connection = Join("Lobby14", "simpleAnna", received);

			Message reply = Ask(connection, received, "IncrementStat", (int)Stat.Speed, 1f);
			Assert.Equal("StatUpdated", reply.Type);
			SecureProfileData profile = server.Store.LoadProfile("simpleAnna");
			Assert.Equal(0, profile.statPoints);
			Assert.Equal(1f, profile.stats.GetNative(Stat.Speed));

			Assert.Equal("Error", Ask(connection, received, "IncrementStat", (int)Stat.Speed, 1f).Type);
			Assert.Equal(1f, server.Store.LoadProfile("simpleAnna").stats.GetNative(Stat.Speed));
		}

		[Fact]
		public void CompetitionTakesATicketAndARunOnATicketSetsTheBestTime()
		{
			DateTime today = DateTime.UtcNow.AddHours(-8).Date;
			StoreProfile("simpleAnna", p => { p.ticketDate = today; p.dailyTickets = 1; p.purchasedTickets = 0; });
			List<Message> received = new List<Message>();
			Connection connection = Join("Lobby14", "simpleAnna", received);

			CompetitionData run = new CompetitionData { startTime = DateTime.UtcNow.AddMinutes(-2), raceTime = TimeSpan.FromSeconds(75) };
			Assert.Equal("InvalidData", Ask(connection, received, "SubmitCompetitionRun", run.WriteToBytes()).Type);

			Assert.NotEqual("Error", Ask(connection, received, "AttemptToSpendTicket").Type);
			Assert.Equal("Error", Ask(connection, received, "AttemptToSpendTicket").Type);
			Assert.Equal(0, server.Store.LoadProfile("simpleAnna").GetTickets(2));

			Message reply = Ask(connection, received, "SubmitCompetitionRun", run.WriteToBytes());
			Assert.Equal("UpdatedBestTime", reply.Type);
			CompetitorBestTime best = new CompetitorBestTime();
			best.ReadFromBytes(reply.GetByteArray(2));
			Assert.Equal("simpleAnna", best.playerId);
			Assert.Equal(run.raceTime, best.raceTime);
			Assert.True(server.Store.LoadProfile("simpleAnna").xp > 0);
		}

		[Fact]
		public void ACompetitionRunShowsInItsBracketAndInTheDaysGlobalAndFriendsBestTimesAndThePastDaysAreClosedOnJoining()
		{
			StoreProfile("simpleBob", p => p.spentTicket = true);
			DatabaseObject yesterday = new DatabaseObject();
			new CompetitorBestTime { playerId = "simpleBob", date = DateTime.UtcNow.AddHours(-8).Date.AddDays(-1), raceTime = TimeSpan.FromSeconds(70) }.SaveToDatabaseObject(yesterday);
			yesterday.Set("bracketId", "b0");
			server.Store.Save("CompetitorBestTimes", "simpleBob_yesterday", yesterday);
			List<Message> bob = new List<Message>(), anna = new List<Message>();
			Join("Initialization14", "simpleBob", new List<Message>());
			Pump(() => server.Store.Load("PlayerObjects", "simpleBob")?.GetArray("competitionResults") != null);	// closed as the log-in's room takes the join
			DatabaseObject result = server.Store.Load("PlayerObjects", "simpleBob").GetArray("competitionResults").GetObject(0);
			Assert.Equal(0, result.GetInt("bracketRanking"));	// first place
			Connection bobConnection = Join("Lobby14", "simpleBob", bob);
			Assert.Equal(TimeSpan.FromSeconds(70).Ticks, result.GetLong("raceTime"));
			Assert.Equal(1, server.Store.Load("CompetitionBrackets", "b0").GetArray("bestTimes").Count);
			Connection annaConnection = Join("Lobby14", "simpleAnna", anna);
			CompetitionData run = new CompetitionData { startTime = DateTime.UtcNow.AddHours(-8).AddSeconds(-80), raceTime = TimeSpan.FromSeconds(75) };
			Assert.Equal("UpdatedBestTime", Ask(bobConnection, bob, "SubmitCompetitionRun", run.WriteToBytes()).Type);

			Message competition = Ask(bobConnection, bob, "GetCompetition");
			Assert.Equal("Competition", competition.Type);
			Assert.Equal(run.raceTime, BaseData.CreateFromBytes<CompetitorBestTime>(competition.GetByteArray(0)).raceTime);
			Assert.Equal(0u, Ask(annaConnection, anna, "GetCompetition").Count);
			Message global = Ask(annaConnection, anna, "GetGlobalBestTimes", run.startTime.Date.ToBinary());
			Assert.Equal("simpleBob", BaseData.CreateFromBytes<CompetitorBestTime>(global.GetByteArray(0)).playerId);
			Assert.Equal(1u, Ask(annaConnection, anna, "GetFriendsBestTimes", run.startTime.Date.ToBinary(), "simpleBob;x").Count);
			Assert.Equal(0u, Ask(annaConnection, anna, "GetFriendsBestTimes", run.startTime.Date.AddDays(-2).ToBinary(), "simpleBob").Count);
		}

		[Fact]
		public void MatchedPlayersPlayMovesInTurnAndMutedPlayersCannotChat()
		{
			List<Message> anna = new List<Message>(), bob = new List<Message>(), admin = new List<Message>();
			Connection annaConnection = Join("SingleEliminationOnly14", "simpleAnna", anna, null, new Dictionary<string, string> { { "GameMode", "3" } });
			Connection bobLobby = Join("Lobby14", "simpleBob", bob);
			Assert.Equal("NoMatchFound", Ask(bobLobby, bob, "FindMatch", 4).Type);
			Message match = Ask(bobLobby, bob, "FindMatch", 3);
			Assert.Equal("MatchFound", match.Type);
			bob.Clear();
			Connection bobConnection = Join("SingleEliminationOnly14", "simpleBob", bob, match.GetString(0));
			Pump(() => bob.Exists(m => m.Type == "TOURNEY_MSG_SetState") && anna.Exists(m => m.Type == "TOURNEY_MSG_SetState"));
			SingleEliminationTournamentData tournament = BaseData.CreateFromBytes<SingleEliminationTournamentData>(bob.Find(m => m.Type == "TOURNEY_MSG_SetTournamentData").GetByteArray(0));
			Assert.Equal(2, tournament.GetNumberOfPlayers());
			string transmitId = tournament.GetTransmitIDForPlayer("simpleBob");

			// Bob is second: his move is refused with the game as it stands; Anna's is played for both
			Message refused = Ask(bobConnection, bob, "GAME_MSG_MakeMove", transmitId, 1, 1);
			Assert.Equal("GAME_MSG_SetGameData", refused.Type);
			Assert.Equal(BoardSlot.Blank, BaseData.CreateFromBytes<GameData>(refused.GetByteArray(1)).board[1, 1]);
			bob.Clear();
			Message played = Ask(annaConnection, anna, "GAME_MSG_MakeMove", transmitId, 1, 1);
			Pump(() => bob.Count == 1);
			Assert.Equal("GAME_MSG_SetBoardSlot", played.Type);
			Assert.Equal(new object[] { transmitId, 1, 1, 1, 1 }, new object[] { played[0], played[1], played[2], played[3], played[4] });
			Assert.Equal("GAME_MSG_SetBoardSlot", bob[0].Type);

			Connection adminConnection = Join("Admin14", "simpleAdmin", admin);
			Assert.Equal("OperationComplete", Ask(adminConnection, admin, "MuteUsers", "simpleBob").Type);
			Assert.Equal("GAME_MSG_Muted", Ask(bobConnection, bob, "GAME_MSG_Chat", transmitId, "hi").Type);
			anna.Clear();
			bob.Clear();
			annaConnection.Send("GAME_MSG_Chat", transmitId, "hello");
			Pump(() => bob.Count == 1);
			Assert.Equal(new object[] { "GAME_MSG_Chat", "hello" }, new object[] { bob[0].Type, bob[0][3] });
			Assert.Empty(anna);

			// Anna fills the middle column and wins the game, which is the whole tournament
			Connection[] movers = { bobConnection, annaConnection, bobConnection, annaConnection };
			int[,] moves = { { 0, 0 }, { 1, 0 }, { 0, 1 }, { 1, 2 } };
			for (int i = 0; i < movers.Length; i++)
			{
				movers[i].Send("GAME_MSG_MakeMove", transmitId, moves[i, 0], moves[i, 1]);
				Pump(() => bob.FindAll(m => m.Type == "GAME_MSG_SetBoardSlot").Count == i + 1);
			}
			Pump(() => bob.Exists(m => m.Type == "TOURNEY_MSG_SetTournamentWinner"));
			Assert.Equal(0, bob.Find(m => m.Type == "GAME_MSG_SetWinner").GetInt(1));
			Assert.Equal("simpleAnna", bob.Find(m => m.Type == "TOURNEY_MSG_SetTournamentWinner").GetString(0));
			Assert.Equal(1, server.Store.LoadProfile("simpleAnna").tournamentsWon);
			Assert.Equal(1, server.Store.LoadProfile("simpleBob").gamesLost);
		}
	}
}
