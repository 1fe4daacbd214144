// Stand-in for the Player.IO room server: a tournament room ("SingleEliminationOnly14", "MergingBrackets14") of the
// game's GameInstance. Players are seated into the brackets of the shared tournament rules; each full bracket plays
// a game of three in a row (GameData's 3x3 board) whose moves, chat and results go to the bracket's players and
// spectators as GAME_MSG_ messages (transmit id first); the tournament's own changes go to everyone as TOURNEY_MSG_
// messages. The game mode is the TuningData game mode of the room data's "GameMode" id, else the defaults; its
// xpReward_wonTournament goes to the tournament's winner. While seats are free the room is listed in table
// "MatchMaking", where the lobby's FindMatch looks.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

namespace PlayerIOServer.Rooms
{
	public class TournamentRoom : Room
	{
		private readonly SharedGameData.RoomType roomType;
		private BaseTournamentData tournament;
		private int xpRewardWonTournament;
		private readonly Dictionary<string, GameData> games = new Dictionary<string, GameData>();
		private readonly Dictionary<string, List<RoomPlayer>> spectators = new Dictionary<string, List<RoomPlayer>>();

		public TournamentRoom(SharedGameData.RoomType roomType)
		{
			this.roomType = roomType;
		}

		public override void UserJoined(RoomPlayer player)
		{
			string id = player.ConnectUserId;
			if (tournament == null)
			{
				CreateTournament(id);
			}
			player.Send("TOURNEY_MSG_SetGameMode", tournament.gameModeData.WriteToBytes(), tournament.gameMode);
			string name = Store.LoadProfile(id).displayName;
			if (!tournament.IsPlayerInTournament(id))
			{
				if (!tournament.AddPlayerToTournament(id, name))
				{
					player.Send("groupdisallowedjoin");
					player.Disconnect();
					return;
				}
				tournament.PutPlayerIntoBracket(id);
				SendToOthers(player, "TOURNEY_MSG_AddPlayerToTourney", id, name, Array.IndexOf(tournament.playerIds, id));
				SendToOthers(player, "TOURNEY_MSG_PutPlayerIntoBracket", id);
			}
			TournamentBracket bracket = tournament.GetLatestBracketForPlayer(id);
			if (string.IsNullOrEmpty(bracket.gameId))
			{
				StartGame(bracket, player);
			}
			player.Send("TOURNEY_MSG_SetTournamentData", tournament.WriteToBytes());

			GameData game = games[bracket.transmitId];
			PlayerData playerData = game.playerData.Find(p => p.id == id);
			if (playerData == null)
			{
				playerData = new PlayerData { id = id, name = name, boardSlot = (BoardSlot)(game.playerData.Count + 1), playerState = PlayerState.WaitingForTurn };
				game.playerData.Add(playerData);
				playerData.isLive = true;
				SendGame(bracket.transmitId, player, "UserJoined", -1, playerData.WriteToBytes());
			}
			else
			{
				playerData.isLive = true;
				SendGame(bracket.transmitId, player, "UserConnected", game.playerData.IndexOf(playerData));
			}
			player.Send("GAME_MSG_SetGameData", bracket.transmitId, game.WriteToBytes(), bracket.gameId);

			if (game.playerData.Count == tournament.playersPerBracket && game.gameState != GameState.Complete && !game.playerData.Exists(p => p.playerState == PlayerState.ActiveTurn))
			{
				game.playerData[0].playerState = PlayerState.ActiveTurn;
				SendGame(bracket.transmitId, null, "SetPlayerState", 0, (int)PlayerState.ActiveTurn);
			}
			if (tournament.IsFull() && tournament.tournamentState != TournamentState.InProgress)
			{
				tournament.tournamentState = TournamentState.InProgress;
				Broadcast("TOURNEY_MSG_SetState", (int)tournament.tournamentState);
			}
			ListForMatchMaking();
		}

		private void ListForMatchMaking()
		{
			DatabaseObject listing = new DatabaseObject();
			listing.Set("GameMode", tournament.gameMode);
			listing.Set("open", !tournament.IsFull() && Players.Count > 0);
			Store.Save("MatchMaking", RoomId, listing);
		}

		public override void UserLeft(RoomPlayer player)
		{
			ListForMatchMaking();
			foreach (List<RoomPlayer> watching in spectators.Values)
			{
				watching.Remove(player);
			}
			foreach (KeyValuePair<string, GameData> game in games)
			{
				int index = game.Value.playerData.FindIndex(p => p.id == player.ConnectUserId);
				if (index >= 0 && game.Value.playerData[index].isLive)
				{
					game.Value.playerData[index].isLive = false;
					SendGame(game.Key, player, "UserDisconnected", index);
				}
			}
		}

		public override void GotMessage(RoomPlayer player, Message message)
		{
			string id = player.ConnectUserId;
			switch (message.Type)
			{
				case "GAME_MSG_MakeMove":
					MakeMove(player, message.GetString(0), message.GetInt(1), message.GetInt(2));
					break;
				case "GAME_MSG_Chat":
					GameData game;
					if (games.TryGetValue(message.GetString(0), out game) && tournament.gameModeData.allowGameChat)
					{
						if (IsMuted(id))
						{
							player.Send("GAME_MSG_Muted", message.GetString(0));
							return;
						}
						ChatMessage chat = game.chatData.AddMessage(tournament.GetPlayerName(id), id, message.GetString(1), DateTime.UtcNow);
						SendGame(message.GetString(0), player, "Chat", chat.sender, chat.senderId, chat.message, chat.time.ToBinary());
					}
					break;
				case "TOURNEY_MSG_Chat":
					if (tournament.gameModeData.allowTournamentChat)
					{
						if (IsMuted(id))
						{
							player.Send("TOURNEY_MSG_Muted");
							return;
						}
						ChatMessage chat = tournament.chatData.AddMessage(tournament.GetPlayerName(id), id, message.GetString(0), DateTime.UtcNow);
						SendToOthers(player, "TOURNEY_MSG_Chat", chat.sender, chat.senderId, chat.message, chat.time.ToBinary());
					}
					break;
				case "GAME_MSG_ReportChat":
				case "TOURNEY_MSG_ReportChat":
					bool inGame = message.Type == "GAME_MSG_ReportChat";
					ChatData reported = inGame ? (games.ContainsKey(message.GetString(0)) ? games[message.GetString(0)].chatData : null) : tournament.chatData;
					if (reported != null)
					{
						DatabaseObject report = new DatabaseObject();
						reported.SaveToDatabaseObject(report);
						report.Set("reporterId", id);
						report.Set("tournamentId", tournament.tournamentId);
						report.Set("time", DateTime.UtcNow);
						Store.Save("ChatReports", Guid.NewGuid().ToString("N"), report);
					}
					break;
				case "TOURNEY_MSG_SpectateGame":
					string transmitId = message.GetString(0);
					if (!games.ContainsKey(transmitId))
					{
						player.Send("TOURNEY_MSG_FailedToSpectate");
						return;
					}
					if (!spectators.ContainsKey(transmitId))
					{
						spectators[transmitId] = new List<RoomPlayer>();
					}
					spectators[transmitId].Add(player);
					player.Send("TOURNEY_MSG_SpectateSuccess", transmitId);
					player.Send("GAME_MSG_SetGameData", transmitId, games[transmitId].WriteToBytes(), tournament.GetBracketFromTransmitId(transmitId).gameId);
					break;
				case "TOURNEY_MSG_StopSpectating":
					List<RoomPlayer> watchers;
					if (spectators.TryGetValue(message.GetString(0), out watchers))
					{
						watchers.Remove(player);
					}
					break;
				case "TOURNEY_MSG_RequestToQuit":
					TournamentBracket bracket = tournament.GetLatestBracketForPlayer(id);
					if (bracket != null && games.ContainsKey(bracket.transmitId) && games[bracket.transmitId].gameState != GameState.Complete)
					{
						GameData left = games[bracket.transmitId];
						int remaining = left.playerData.FindIndex(p => p.id != id);
						if (remaining >= 0)
						{
							FinishGame(bracket, remaining);
						}
					}
					tournament.RemovePlayer(id, true);
					ListForMatchMaking();
					SendToOthers(player, "TOURNEY_MSG_RemovePlayer", id, true);
					player.Send("TOURNEY_MSG_PermissionToQuit");
					break;
				case "TOURNEY_MSG_SentGameInvite":
					player.Send("TOURNEY_MSG_SendGameRequestToPlayer", message.GetString(0), message.GetString(1));
					break;
				default:
					Console.Error.WriteLine("Tournament room: unhandled message " + message.Type);
					break;
			}
		}

		private void CreateTournament(string creatorId)
		{
			string gameModeId;
			RoomData.TryGetValue("GameMode", out gameModeId);
			GameModeServerData mode = Store.GameMode(gameModeId);
			DatabaseObject modes = Store.Load("TuningData", "GameModes");
			xpRewardWonTournament = modes == null || gameModeId == null || modes.GetObject(gameModeId) == null ? 0 : modes.GetObject(gameModeId).GetInt("xpReward_wonTournament", 0);
			mode.roomType = roomType;
			tournament = roomType == SharedGameData.RoomType.MergingBrackets ? (BaseTournamentData)new MergingBracketsTournamentData() : new SingleEliminationTournamentData();
			tournament.gameModeData = mode;
			int gameMode;
			int.TryParse(gameModeId, out gameMode);
			tournament.gameMode = gameMode;
			tournament.tournamentId = RoomId;
			tournament.creatorId = creatorId;
			tournament.Construct();
		}

		// Opens the bracket's game, with the players already seated in it, and sends it to them (but the one joining)
		private void StartGame(TournamentBracket bracket, RoomPlayer joining)
		{
			bracket.gameId = Guid.NewGuid().ToString("N");
			GameData game = new GameData();
			games[bracket.transmitId] = game;
			int round, index;
			tournament.GetBracketIndices(bracket, out round, out index);
			Broadcast("TOURNEY_MSG_SetGameIDForBracket", bracket.gameId, round, index);
			foreach (string playerId in bracket.playerIds)
			{
				if (!string.IsNullOrEmpty(playerId))
				{
					game.playerData.Add(new PlayerData { id = playerId, name = tournament.GetPlayerName(playerId), boardSlot = (BoardSlot)(game.playerData.Count + 1), playerState = PlayerState.WaitingForTurn, isLive = Players.Exists(p => p.ConnectUserId == playerId) });
				}
			}
			if (game.playerData.Count == tournament.playersPerBracket)
			{
				game.playerData[0].playerState = PlayerState.ActiveTurn;
			}
			foreach (RoomPlayer player in Players)
			{
				if (player != joining && Array.IndexOf(bracket.playerIds, player.ConnectUserId) >= 0)
				{
					player.Send("GAME_MSG_SetGameData", bracket.transmitId, game.WriteToBytes(), bracket.gameId);
				}
			}
		}

		// A move on a blank square by the player whose turn it is; any other move gets the game's true state back
		private void MakeMove(RoomPlayer player, string transmitId, int x, int y)
		{
			GameData game;
			if (!games.TryGetValue(transmitId, out game))
			{
				return;
			}
			TournamentBracket bracket = tournament.GetBracketFromTransmitId(transmitId);
			int index = game.playerData.FindIndex(p => p.id == player.ConnectUserId);
			if (index < 0 || game.gameState == GameState.Complete || game.playerData[index].playerState != PlayerState.ActiveTurn
				|| x < 0 || y < 0 || x >= game.board.GetLength(0) || y >= game.board.GetLength(1) || game.board[x, y] != BoardSlot.Blank)
			{
				player.Send("GAME_MSG_SetGameData", transmitId, game.WriteToBytes(), bracket.gameId);
				return;
			}
			BoardSlot mark = game.playerData[index].boardSlot;
			game.board[x, y] = mark;
			int next = (index + 1) % game.playerData.Count;
			game.playerData[index].playerState = PlayerState.WaitingForTurn;
			game.playerData[next].playerState = PlayerState.ActiveTurn;
			SendGame(transmitId, null, "SetBoardSlot", x, y, (int)mark, next);

			if (HasLine(game.board, mark))
			{
				FinishGame(bracket, index);
			}
			else
			{
				bool full = true;
				foreach (BoardSlot slot in game.board)
				{
					full &= slot != BoardSlot.Blank;
				}
				if (full)
				{
					FinishGame(bracket, -1);
				}
			}
		}

		private static bool HasLine(BoardSlot[,] b, BoardSlot mark)
		{
			for (int i = 0; i < 3; i++)
			{
				if ((b[i, 0] == mark && b[i, 1] == mark && b[i, 2] == mark) || (b[0, i] == mark && b[1, i] == mark && b[2, i] == mark))
				{
					return true;
				}
			}
			return (b[0, 0] == mark && b[1, 1] == mark && b[2, 2] == mark) || (b[2, 0] == mark && b[1, 1] == mark && b[0, 2] == mark);
		}

		// Ends the bracket's game with a winner (or none, at -1), counts it in the players' profiles, and moves the
		// winner on to the next round's bracket, or makes the winner the tournament's winner
		private void FinishGame(TournamentBracket bracket, int winnerIndex)
		{
			GameData game = games[bracket.transmitId];
			game.gameState = GameState.Complete;
			for (int i = 0; i < game.playerData.Count; i++)
			{
				PlayerData playerData = game.playerData[i];
				playerData.playerState = i == winnerIndex ? PlayerState.IsWinner : PlayerState.IsLoser;
				SecureProfileData profile = Store.LoadProfile(playerData.id);
				if (i == winnerIndex)
				{
					profile.gamesWon++;
				}
				else
				{
					profile.gamesLost++;
				}
				Store.SaveProfile(playerData.id, profile);
			}
			SendGame(bracket.transmitId, null, "SetWinner", winnerIndex);
			if (winnerIndex < 0)
			{
				return;
			}

			string winnerId = game.playerData[winnerIndex].id;
			int round, index;
			tournament.GetBracketIndices(bracket, out round, out index);
			bracket.winnerId = winnerId;
			Broadcast("TOURNEY_MSG_SetBracketWinner", round, index, winnerId);
			if (round < tournament.numberOfRounds - 1)
			{
				bracket.winnerBracketSlot = bracket.GetPlayerSlot(winnerId);
				bracket.winnerBracket.AssignPlayerToSlot(winnerId, index % 2);
				if (bracket.winnerBracket.IsFull())
				{
					tournament.activeRoundIndex = round + 1;
					Broadcast("TOURNEY_MSG_SetActiveRoundIndex", tournament.activeRoundIndex);
					StartGame(bracket.winnerBracket, null);
				}
				return;
			}
			tournament.completionTime = DateTime.UtcNow;
			SecureProfileData winner = Store.LoadProfile(winnerId);
			GameSettingsServerData settings = Store.GameSettings();
			int oldLevel = winner.GetLevel(settings);
			winner.tournamentsWon++;
			winner.xp += xpRewardWonTournament;
			winner.level = winner.GetLevel(settings);
			winner.statPoints += (winner.level - oldLevel) * settings.statPointsPerLevel;
			Store.SaveProfile(winnerId, winner);
			Broadcast("TOURNEY_MSG_SetTournamentWinner", winnerId);
			RoomPlayer winning = Players.Find(p => p.ConnectUserId == winnerId);
			if (winning != null && xpRewardWonTournament > 0)
			{
				winning.Send("TOURNEY_MSG_XPUpdated", winner.level - oldLevel, winner.xp);
				if (winner.level > oldLevel)
				{
					winning.Send("TOURNEY_MSG_LeveledUp", winner.level);
				}
			}
		}

		private bool IsMuted(string userId)
		{
			DatabaseObject playerObject = Store.Load("PlayerObjects", userId);
			return playerObject != null && playerObject.GetBool("muted", false);
		}

		private void SendToOthers(RoomPlayer sender, string type, params object[] values)
		{
			foreach (RoomPlayer player in Players)
			{
				if (player != sender)
				{
					player.Send(type, values);
				}
			}
		}

		// Sends "GAME_MSG_" + type with the transmit id first to the game's players and spectators, but the one left out
		private void SendGame(string transmitId, RoomPlayer leftOut, string type, params object[] values)
		{
			List<object> parameters = new List<object> { transmitId };
			parameters.AddRange(values);
			GameData game = games[transmitId];
			List<RoomPlayer> watching;
			spectators.TryGetValue(transmitId, out watching);
			foreach (RoomPlayer player in Players)
			{
				if (player != leftOut && (game.playerData.Exists(p => p.id == player.ConnectUserId) || (watching != null && watching.Contains(player))))
				{
					player.Send("GAME_MSG_" + type, parameters.ToArray());
				}
			}
		}
	}
}
