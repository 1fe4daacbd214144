using System;
using PlayerIOClient;
using SharedGameData;
using Xunit;

namespace SharedGameDataTests
{
    public class SerializationTests
    {
        [Fact]
        public void ProfileAndSettingsComeBackFromTheirDatabaseObjects()
        {
            SecureProfileData profile = new SecureProfileData();
            profile.xp = 150;
            profile.gamesWon = 4;
            profile.elo = 1234.5;
            profile.countryId = SharedGameData.Country.Global;
            profile.bestPracticeTime = TimeSpan.FromSeconds(61);
            profile.SetEquipment(SkinSlot.Board, 11);
            profile.SetEquipment(SkinSlot.TricksBoards, 21);
            profile.stats.SetNative(Stat.Speed, 40f);
            profile.collectibles.ClearToday(new DateTime(2015, 3, 1));
            profile.collectibles.groups.Add(new CollectibleGroupState(1, CollectibleType.Blue, 2) { idsCollected = { 1 } });

            DatabaseObject dbObj = new DatabaseObject();
            profile.SaveToDatabaseObject(dbObj);
            SecureProfileData loaded = new SecureProfileData();
            loaded.LoadFromDatabaseObject(dbObj);

            Assert.Equal(11, dbObj.GetInt("equipment.board"));
            Assert.Equal(40f, dbObj.GetFloat("stats.nativeSpeed"));
            Assert.Equal(new[] { 150, 4 }, new[] { loaded.xp, loaded.gamesWon });
            Assert.Equal(1234.5, loaded.elo);
            Assert.Equal(SharedGameData.Country.Global, loaded.countryId);
            Assert.Equal(TimeSpan.FromSeconds(61), loaded.bestPracticeTime);
            Assert.Equal(11, loaded.GetEquipment(SkinSlot.Board));
            Assert.Equal(11, loaded.GetEquipment(SkinSlot.BOARD));
            Assert.Equal(new[] { 21 }, loaded.GetEquippedTricks());
            Assert.Equal(40f, loaded.stats.GetNative(Stat.Speed));
            Assert.Equal(new[] { 1 }, loaded.collectibles.GetGroupState(new UniqueCollectibleGroupIdentifier(1, CollectibleType.Blue)).idsCollected);

            GameSettingsServerData settings = Fixtures.Settings();
            settings.collectibleRules.perTypeRules = new[] { null, settings.collectibleRules.perTypeRules[0] };
            dbObj = new DatabaseObject();
            settings.SaveToDatabaseObject(dbObj);
            GameSettingsServerData loadedSettings = new GameSettingsServerData();
            loadedSettings.LoadFromDatabaseObject(dbObj);
            Assert.Equal(settings.defaultLeagueBoundaries, loadedSettings.defaultLeagueBoundaries);
            Assert.Equal(new[] { 0, 0, 30 }, loadedSettings.collectibleRules.perTypeRules[1].wholeSetScoreArray);
            Assert.Null(loadedSettings.collectibleRules.perTypeRules[0]);
        }

        [Fact]
        public void TournamentComesBackFromItsDatabaseObjectAndItsBytes()
        {
            SingleEliminationTournamentData tournament = TournamentTests.FourPlayerTournament();
            tournament.PutPlayersIntoBrackets();
            tournament.GetBracket(0, 1).gameId = "game2";
            string winner = tournament.GetBracket(0, 0).winnerId = tournament.GetBracket(0, 0).playerIds[0];
            tournament.chatData.AddMessage("Ann", "ann", "hi", new DateTime(2015, 3, 1));

            DatabaseObject dbObj = new DatabaseObject();
            tournament.SaveToDatabaseObject(dbObj);
            dbObj.Key = "tournament1";
            SingleEliminationTournamentData loaded = new SingleEliminationTournamentData();
            loaded.LoadFromDatabaseObject(dbObj);
            SingleEliminationTournamentData received = BaseData.CreateFromBytes<SingleEliminationTournamentData>(loaded.WriteToBytes());

            Assert.Equal("game2", dbObj.GetString("round0.bracket1.gameId"));
            foreach (SingleEliminationTournamentData copy in new[] { loaded, received })
            {
                Assert.Equal("tournament1", copy.tournamentId);
                Assert.Equal(tournament.playerIds, copy.playerIds);
                Assert.Equal(tournament.GetBracket(0, 1).playerIds, copy.GetBracketFromGameId("game2").playerIds);
                // a first-round bracket keeps its winner, so that bracket is no longer the winner's active one
                Assert.Equal(winner, copy.GetBracket(0, 0).winnerId);
                Assert.Equal("hi", copy.chatData.messages[0].message);
            }
        }

        [Fact]
        public void GameAndRaceDataComeBackFromTheirBytes()
        {
            GameData game = new GameData();
            game.playerData.Add(new PlayerData { id = "ann", name = "Ann", playerState = PlayerState.ActiveTurn, boardSlot = (BoardSlot)1 });
            game.board[1, 2] = (BoardSlot)2;
            game.gameState = GameState.Complete;
            GameData receivedGame = BaseData.CreateFromBytes<GameData>(game.WriteToBytes());
            Assert.Equal(GameState.Complete, receivedGame.gameState);
            Assert.Equal((BoardSlot)2, receivedGame.board[1, 2]);
            Assert.Equal(PlayerState.ActiveTurn, receivedGame.GetPlayerDataFromIndex(0).playerState);
            Assert.Equal((BoardSlot)1, receivedGame.GetPlayerDataFromIndex(0).boardSlot);

            PracticeData practice = new PracticeData { raceTime = TimeSpan.FromSeconds(75), prosBeaten = 2 };
            practice.jumpPoints.Add(120);
            practice.collectibles.Collect(3, CollectibleType.Black, 1, 0, true, out _, out _);
            PracticeData receivedPractice = BaseData.CreateFromBytes<PracticeData>(practice.WriteToBytes());
            Assert.Equal(TimeSpan.FromSeconds(75), receivedPractice.raceTime);
            Assert.Equal(new[] { 120 }, receivedPractice.jumpPoints);
            Assert.True(receivedPractice.collectibles.GetGroupState(new UniqueCollectibleGroupIdentifier(3, CollectibleType.Black)).allInOne);

            CompetitorBestTime best = new CompetitorBestTime { playerId = "ann", elo = 1100, raceTime = TimeSpan.FromSeconds(80) };
            best.activeBuffs.Add(9);
            CompetitorBestTime receivedBest = new CompetitorBestTime();
            receivedBest.ReadFromBytes(best.WriteToBytes());
            Assert.Equal(new object[] { "ann", 1100.0, TimeSpan.FromSeconds(80), 9 },
                new object[] { receivedBest.playerId, receivedBest.elo, receivedBest.raceTime, receivedBest.activeBuffs[0] });
        }
    }
}
