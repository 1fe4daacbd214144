using System;
using SharedGameData;
using Xunit;

namespace SharedGameDataTests
{
    public class TournamentTests
    {
        public static SingleEliminationTournamentData FourPlayerTournament()
        {
            SingleEliminationTournamentData tournament = new SingleEliminationTournamentData();
            tournament.gameModeData.roomType = RoomType.SingleEliminationOnly;
            tournament.gameModeData.numberOfRounds = 2;
            tournament.Construct();
            foreach (string name in new[] { "Ann", "Bob", "Cid", "Dee" })
            {
                Assert.True(tournament.AddPlayerToTournament(name.ToLowerInvariant(), name));
            }
            return tournament;
        }

        [Fact]
        public void PlayersArePlacedRemovedAndAdvancedThroughTheBrackets()
        {
            SingleEliminationTournamentData tournament = FourPlayerTournament();
            Assert.False(tournament.AddPlayerToTournament("eve", "Eve"));
            tournament.PutPlayersIntoBrackets();

            TournamentBracket first = tournament.GetBracket(0, 0);
            string winner = first.playerIds[0], loser = first.playerIds[1];
            Assert.Equal(tournament.playerIds[0], winner);
            Assert.Equal("Bob", tournament.GetPlayerName("bob"));
            Assert.Equal(first.transmitId, tournament.GetTransmitIDForPlayer(winner));
            Assert.NotEqual(first.transmitId, tournament.GetTransmitIDForPlayer(tournament.GetBracket(0, 1).playerIds[0]));

            first.gameId = "game1";
            Assert.Same(first, tournament.GetBracketFromGameId("game1"));
            Assert.Null(tournament.GetBracketFromGameId("game2"));

            // The winner moves on to the final, as the game does on "SetBracketWinner"
            first.winnerId = winner;
            first.winnerBracket.AssignPlayerToSlot(winner, 0 % 2);
            Assert.Same(tournament.GetFinalBracket(), first.winnerBracket);
            Assert.Equal(tournament.GetFinalBracket().transmitId, tournament.GetTransmitIDForPlayer(winner));

            tournament.RemovePlayer(loser);
            Assert.Null(tournament.GetPlayerName(loser));
            Assert.Equal(-1, first.GetPlayerSlot(loser));
            Assert.Equal(3, tournament.GetNumberOfPlayers());
        }

        [Fact]
        public void MergingBracketsSendEveryFirstRoundWinnerToOneBracket()
        {
            MergingBracketsTournamentData tournament = new MergingBracketsTournamentData();
            tournament.gameModeData.numberOfRounds = 2;
            tournament.Construct();

            Assert.Equal(6, tournament.GetNumberOfPlayerSlots());
            Assert.Equal(3, tournament.GetFinalBracket().playerIds.Length);
            Assert.All(tournament.GetRound(0).brackets, bracket => Assert.Same(tournament.GetFinalBracket(), bracket.winnerBracket));
        }

        [Fact]
        public void ATournamentWithoutRoundsOrOutsideItsBracketsIsRefused()
        {
            SingleEliminationTournamentData tournament = new SingleEliminationTournamentData();
            tournament.gameModeData.numberOfRounds = 0;
            tournament.Construct();
            Assert.Null(tournament.rounds);

            tournament = FourPlayerTournament();
            Assert.Null(tournament.GetBracket(0, 2));
            Assert.Null(tournament.GetBracket(2, 0));
        }
    }
}
