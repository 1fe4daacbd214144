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
		Connect(tournamentId, JsonManager.GetEntry<GameModeEntry>(gameMode), null, joinData);
	}

	public static void CreateGame(GameModeEntry gameModeEntry, Dictionary<string, string> joinData)
	{
		Connect(null, gameModeEntry, null, joinData);
	}

	// The lobby server names an open room of the mode ("FindMatch" -> "MatchFound"(room id)); with none, a new room is made.
	public static void FindMatchOrCreate(GameModeEntry gameModeEntry, Dictionary<string, string> roomData, Dictionary<string, string> joinData)
	{
		LobbyManager.Send(delegate(Message message) {
			Connect(message.Type == "MatchFound" ? message.GetString(0) : null, gameModeEntry, roomData, joinData);
		}, delegate {
			Fail("The lobby server could not look for a match.");
		}, "FindMatch", gameModeEntry.id);
	}

	public static void GameInstanceIsReady(GameInstance gameInstance)
	{
		if (MatchMakingSuccessful != null) MatchMakingSuccessful(gameInstance);
	}

	static void Connect(string roomId, GameModeEntry gameModeEntry, Dictionary<string, string> extraRoomData, Dictionary<string, string> joinData)
	{
		Dictionary<string, string> roomData = extraRoomData == null ? new Dictionary<string, string>() : new Dictionary<string, string>(extraRoomData);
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
