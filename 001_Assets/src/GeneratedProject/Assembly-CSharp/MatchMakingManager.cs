using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;
using UnityEngine;

// Joins game and tournament rooms of a game mode (room type from the mode; room data "GameMode" holds its id).
// Matchmaking succeeds once the joined room has sent its tournament data (GameInstanceIsReady).
public static class MatchMakingManager
{
	public static event Action<GameInstance> MatchMakingSuccessful;
	public static event Action<string> MatchMakingFailed;

	public static void JoinGame(int gameMode, string tournamentId, Dictionary<string, string> joinData = null)
	{
		GameModeEntry gameModeEntry = JsonManager.GetEntry<GameModeEntry>(gameMode);
		if (gameModeEntry == null)
		{
			Fail("Unknown game mode " + gameMode);
			return;
		}
		Connect(tournamentId, gameModeEntry, joinData);
	}

	public static void CreateGame(GameModeEntry gameModeEntry, Dictionary<string, string> joinData)
	{
		Connect(null, gameModeEntry, joinData);
	}

	public static void FindMatchOrCreate(GameModeEntry gameModeEntry, Dictionary<string, string> searchCriteria, Dictionary<string, string> joinData)
	{
		Dictionary<string, string> criteria = searchCriteria == null ? new Dictionary<string, string>() : new Dictionary<string, string>(searchCriteria);
		criteria["GameMode"] = gameModeEntry.id.ToString();
		BaseGame.MyClient.Multiplayer.ListRooms(gameModeEntry.roomType.ToString() + "14", criteria, 1, 0,
			delegate(RoomInfo[] rooms) {
				Connect(rooms.Length > 0 ? rooms[0].Id : null, gameModeEntry, joinData);
			},
			delegate(PlayerIOError error) {
				Fail("Failed to list rooms: " + error);
			});
	}

	public static void GameInstanceIsReady(GameInstance gameInstance)
	{
		if (MatchMakingSuccessful != null) MatchMakingSuccessful(gameInstance);
	}

	static void Connect(string roomId, GameModeEntry gameModeEntry, Dictionary<string, string> joinData)
	{
		Dictionary<string, string> roomData = new Dictionary<string, string>();
		roomData["GameMode"] = gameModeEntry.id.ToString();
		ConnectionManager connectionManager = new ConnectionManager();
		connectionManager.ConnectSuccess += delegate {
			GameObject gameObject = new GameObject("GameInstance_" + gameModeEntry.id);
			gameObject.AddComponent<GameInstance>().Activate(connectionManager.connection);
		};
		connectionManager.ConnectFailed += Fail;
		connectionManager.Connect(roomId, gameModeEntry.roomType, roomData, joinData);
	}

	static void Fail(string error)
	{
		GeneratedPlugin.DebugLogError("Matchmaking failed: " + error);
		if (MatchMakingFailed != null) MatchMakingFailed(error);
	}
}
