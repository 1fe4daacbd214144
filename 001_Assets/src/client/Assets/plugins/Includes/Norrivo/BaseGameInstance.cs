using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;
using SharedGameData;
using System;

/// <summary>
/// One instance per room connection. The root instance owns the PlayerIO connection and tournament
/// data; spectator instances created by SpectateGame are children that share it.
/// </summary>
public abstract class BaseGameInstance : MonoBehaviour
{
	public GameData gameData = null;
	public PlayerData activePlayerData = null;
	public PlayerData myPlayerData = null;

	private BaseTournamentData localTournamentData;
	private GameModeServerData localGameModeData;
	private GameModeEntry localGameModeEntry;

	public static event System.Action<int, int> AchievementUpdated;
	public static event System.Action<int, int> ChallengeUpdated;
	public static event System.Action<int> XPUpdated;
	public static event System.Action<int> LeveledUp;
	public static event System.Action<int> RankValueUpdated;
	public static event System.Action<int> RankedUp;
	public event System.Action<string> RematchRequested;
	public event System.Action ChatMessageCountUpdated;
	public event System.Action GameComplete;
	public event System.Action<GameInstance> SpectateSuccess;
	public event System.Action FailedToSpectate;
	public event System.Action TournamentDataUpdated;
	public event System.Action<ChatMessage> ReceivedTournamentChat;
	public event System.Action QuitGame;
	public event System.Action DisconnectedFromGame;
	public event System.Action<ChatMessage> ReceivedGameChat;
	public event System.Action GameDataUpdated;
	public event System.Action ReceivedGameData;
	public event System.Action ReceivedInitialGameData;
	public event System.Action<GameState> GameStateUpdated;
	public event System.Action<PlayerData> PlayerUpdated;
	private Dictionary<string, GameInstance> spectators = new Dictionary<string, GameInstance>();
	/// <summary>
	/// Spectators have no tournament state of their own, so this and the two properties below read
	/// through to the root instance.
	/// </summary>
	public BaseTournamentData tournamentData
	{
		get
		{
			if(parentInstance != null)
			{
				return parentInstance.tournamentData;
			}
			return localTournamentData;
		}
	}
	public GameModeServerData gameModeData
	{
		get
		{
			if(parentInstance != null)
			{
				return parentInstance.gameModeData;
			}
			return localGameModeData;
		}
	}
	public GameModeEntry gameModeEntry
	{
		get
		{
			if(parentInstance != null)
			{
				return parentInstance.gameModeEntry;
			}
			return localGameModeEntry;
		}
	}
	public GameInstance parentInstance = null;
	private string transmitId = null;
	public string gameId = null;
	private int instanceCount = 0;
	private Connection connection = null;
	private bool didQuit = false;
	private bool gotGameData = false;
	private bool updateGameData = false;

	/// <summary>
	/// Filled by the connection callback and drained in FixedUpdate, so all message handling and
	/// event raising happens in Unity's update loop in arrival order.
	/// </summary>
	private List<Message> serverMessageQueue = new List<Message>();
	internal int newChatMessages = 0;

	public void Start()
	{
		ReceivedGameChat += NewGameChat;
		ReceivedTournamentChat += NewTournamentChat;
	}

	public void ClearNewChatMessages()
	{
		newChatMessages = 0;
		if(ChatMessageCountUpdated != null)
		{
			ChatMessageCountUpdated();
		}
	}
	/// <summary>
	/// Own sent messages and the "chat not enabled" notices also raise ReceivedGameChat, so they
	/// add to this count too.
	/// </summary>
	private void NewGameChat(ChatMessage chatMessage)
	{
		++newChatMessages;
		if(ChatMessageCountUpdated != null)
		{
			ChatMessageCountUpdated();
		}
	}
	private void NewTournamentChat(ChatMessage chatMessage)
	{
		++newChatMessages;
		if(ChatMessageCountUpdated != null)
		{
			ChatMessageCountUpdated();
		}
	}

	protected virtual void UpdateGameData()
	{
	}

	public abstract void GotGameMessage(Message m);

	public virtual void DisallowedJoin()
	{
	}

	protected virtual void DoneMovingPlayers()
	{
	}

	public string GetMessageID()
	{
		return transmitId;
	}

	public void Activate(Connection connection)
	{
		Attach(connection, null, null);
		BaseGame.RegisterGameInstance(this);
	}

	/// <summary>
	/// An existing spectator for the id is reattached rather than duplicated. Its object name gets
	/// a four-digit counter, e.g. instance 3 is named "&lt;name&gt;_0003".
	/// </summary>
	private GameInstance SpawnGame(string spawnedTransmitId)
	{
		GameInstance spawnedGameInstance = null;
		
		if(spectators.ContainsKey(spawnedTransmitId))
		{
			spawnedGameInstance = spectators[spawnedTransmitId];
		}
		else
		{
			++instanceCount;
			GameObject spawnedObject = new GameObject(gameObject.name + "_" + instanceCount.ToString("D4"));
			spawnedGameInstance = spawnedObject.AddComponent<GameInstance>();
			spectators.Add(spawnedTransmitId, spawnedGameInstance);
		}
		
		spawnedGameInstance.Attach(connection, this as GameInstance, spawnedTransmitId);
		BaseGame.RegisterGameInstance(spawnedGameInstance);
		return spawnedGameInstance;
	}

	/// <summary>
	/// Only the root subscribes to OnMessage; spectators are fed by the root's GotMessage.
	/// Resetting the cached data (including gotGameData) lets a reused spectator treat its next
	/// SetGameData as initial data.
	/// </summary>
	private void Attach(Connection _connection, GameInstance parentInstance, string transmitId)
	{
		this.parentInstance = parentInstance;
		this.transmitId = transmitId;
		
		connection = _connection;
		
		if(parentInstance == null)
		{
			connection.OnMessage += OnMessage;
		}
		connection.OnDisconnect += OnDisconnect;

		localTournamentData = null;
		localGameModeData = null;
		localGameModeEntry = null;
		gameData = null;
		gotGameData = false;
		activePlayerData = null;
		myPlayerData = null;
		
		ProjectSpecificAttachLogic();		
	}
	public virtual void ProjectSpecificAttachLogic()
	{
	}

	/// <summary>
	/// Requests always go through the root, which owns the spectators. A request is sent only if no
	/// spectator exists for the id or the existing one is no longer registered.
	/// </summary>
	public void SpectateGame(string spectateTransmitId)
	{
		if(parentInstance != null)
		{
			parentInstance.SpectateGame(spectateTransmitId);
		}
		else
		{
			if(spectators.ContainsKey(spectateTransmitId))
			{
				GameInstance sg = spectators[spectateTransmitId];
				if(!BaseGame.GameInstances.Contains(sg))
				{
					TourneySend("SpectateGame", spectateTransmitId);
				}
			}
			else
			{
				TourneySend("SpectateGame", spectateTransmitId);
			}
		}
	}

	/// <summary>
	/// The stop message is sent with this spectator's own transmit id before it is removed from the
	/// parent and its GameObject destroyed.
	/// </summary>
	public void StopSpectating()
	{
		if(parentInstance == null)
		{
			GeneratedPlugin.DebugLogError("You may only StopSpectating on GameInstances created by SpectateGame.");
		}
		else
		{
			TourneySend("StopSpectating", transmitId);
			
			parentInstance.spectators.Remove(transmitId);
			BaseGame.UnregisterGameInstance(this);
			
			Destroy(gameObject);
		}
	}

	public void LeaveGame()
	{
		TourneySend("RequestToQuit");
	}

	public void Disconnect()
	{
		if(connection != null)
		{
			connection.Disconnect();
		}
	}

	public void SentGameInvite(string playerId, string playerName)
	{
		TourneySend("SentGameInvite", playerId, playerName);
	}

	/// <summary>
	/// GotMessage strips this same prefix to route replies to ProcessTournamentMessage.
	/// </summary>
	protected void TourneySend(string message, params object[] parameters)
	{
		connection.Send("TOURNEY_MSG_" + message, parameters);
	}

	/// <summary>
	/// Game messages are sent with the transmit id as the first parameter. For example,
	/// Send("Move", 3) with id "abc" sends "GAME_MSG_Move" with ["abc", 3]. With no id yet, the
	/// message is dropped with a warning rather than queued.
	/// </summary>
	protected void Send(string messageType, params object[] parameters)
	{
		string id = GetTransmitId();
		if(string.IsNullOrEmpty(id))
		{
			GeneratedPlugin.DebugLogWarning("Did not Send early game message: " + messageType);
			return;
		}
		List<object> newParameters = new List<object>(parameters.Length + 1);
		newParameters.Add(id);
		newParameters.AddRange(parameters);
		connection.Send("GAME_MSG_" + messageType, newParameters.ToArray());
	}

	public int GetNumberOfUnreadGameChatMessages()
	{
		if(gameData == null || gameData.chatData == null || gameData.chatData.messages == null || myPlayerData == null)
		{
			return 0;
		}
		int count = 0;
		for(int i=gameData.chatData.messages.Count-1; i>=0; --i)
		{
		}
		return count;
	}
	public int GetNumberOfUnreadTournamentChatMessages()
	{
		if(tournamentData == null || tournamentData.chatData == null || tournamentData.chatData.messages == null || myPlayerData == null)
		{
			return 0;
		}
		int count = 0;
		for(int i=tournamentData.chatData.messages.Count-1; i>=0; --i)
		{
		}
		return count;
	}

	public void SendTournamentChat(string message)
	{
		ChatMessage chatMessage = null;
		if(tournamentData.gameModeData.allowTournamentChat)
		{
			chatMessage = tournamentData.chatData.AddMessage(BaseGame.MyUserName, BaseGame.MyUserId, message, DateTime.UtcNow);
			TourneySend("Chat", message);
		}
		else
		{
			// This notice is only raised to listeners; it is never stored in the chat data.
			chatMessage = new ChatMessage(string.Empty, string.Empty, "Chat not enabled for this tournament", DateTime.UtcNow);
		}
		if(ReceivedTournamentChat != null)
		{
			ReceivedTournamentChat(chatMessage);
		}
	}

	public void SendGameChat(string message)
	{
		ChatMessage chatMessage = null;
		// Game chat is gated by the tournament's game mode settings, not by the game's own data.
		if(tournamentData.gameModeData.allowGameChat)
		{
			chatMessage = gameData.chatData.AddMessage(BaseGame.MyUserName, BaseGame.MyUserId, message, DateTime.UtcNow);
			Send("Chat", message);
		}
		else
		{
			chatMessage = new ChatMessage(string.Empty, string.Empty, "Chat not enabled for this game", DateTime.UtcNow);
		}
		if(ReceivedGameChat != null)
		{
			ReceivedGameChat(chatMessage);
		}
	}

	public void ReportTournamentChat()
	{
		TourneySend("ReportChat");
	}

	public void ReportGameChat()
	{
		Send("ReportChat");
	}

	/// <summary>
	/// Spectators always have an explicit id. The root falls back to looking itself up in the
	/// tournament data, so this returns null or empty until SetTournamentData has arrived.
	/// </summary>
	public string GetTransmitId()
	{
		string id = transmitId;
		if(string.IsNullOrEmpty(id) && localTournamentData != null)
		{
			id = localTournamentData.GetTransmitIDForPlayer(BaseGame.MyUserId);
		}
		return id;
	}

	/// <summary>
	/// Spectators share the root's connection and also subscribe here, but only the root reacts.
	/// Destroy(this) removes this component, not its GameObject.
	/// </summary>
	private void OnDisconnect(object sender, string reason)
	{
		if(parentInstance != null)
		{
			return;
		}
		if(didQuit)
		{
			if(QuitGame != null)
			{
				QuitGame();
			}
		}
		else
		{
			if(DisconnectedFromGame != null)
			{
				DisconnectedFromGame();
			}
		}
		BaseGame.UnregisterGameInstance(this);
		Destroy(this);
	}

	private void OnDisable()
	{
		ReceivedGameChat -= NewGameChat;
		ReceivedTournamentChat -= NewTournamentChat;
		if(connection != null)
		{
			connection.OnMessage -= OnMessage;
			connection.OnDisconnect -= OnDisconnect;
		}
		ProjectSpecificOnDisable();
	}
	public virtual void ProjectSpecificOnDisable()
	{
	}

	private void OnMessage(object sender, Message message)
	{
		serverMessageQueue.Add(message);
	}

	/// <summary>
	/// Only the root instance gets raw messages, and it routes them. Tournament messages are
	/// handled by the root alone. Game messages carry the target transmit id as parameter 0, which
	/// is stripped before the message is rebuilt and handed on.
	/// </summary>
	private void GotMessage(Message message)
	{
		if(message.Type.StartsWith("TOURNEY_MSG_"))
		{
			string messageType = message.Type.Substring("TOURNEY_MSG_".Length);
			
			if(parentInstance == null)
			{
				ProcessTournamentMessage(messageType, message);
			}
		}
		else if(message.Type.StartsWith("GAME_MSG_"))
		{
			string messageType = message.Type.Substring("GAME_MSG_".Length);
			
			if(message.Count < 1 || !(message[0] is string))
			{
				GeneratedPlugin.DebugLogWarning("Got game instance message without transmitId parameter: " + messageType);
			}
			else
			{
				string transmitId = message.GetString(0);

				// Count is at least 1 here, so the capacity is never negative.
				List<object> messageParameters = new List<object>((int)message.Count - 1);
				for(int i=1; i<message.Count; ++i)
				{
					messageParameters.Add(message[(uint)i]);
				}
				Message m = Message.Create(messageType, messageParameters.ToArray());
				
				// The root handles the message when it has no tournament data yet or the id is its
				// own. A spectator with a matching id also gets it, so both can process the same
				// message.
				if(localTournamentData == null || localTournamentData.GetTransmitIDForPlayer(BaseGame.MyUserId) == transmitId)
				{
					ProcessGameInstanceMessage(m);
				}
				foreach(KeyValuePair<string, GameInstance> kvp in spectators)
				{
					if(transmitId == kvp.Key)
					{
						kvp.Value.ProcessGameInstanceMessage(m);
						break;
					}
				}
			}
		}
		else
		{
			switch(message.Type)
			{
			//This case is here because of a PlayerIO bug where a message was sent by a plugin during the initialization phase.
			case "groupdisallowedjoin":
				GeneratedPlugin.DebugLogWarning("Got groupdisallowedjoin due to PlayerIO bug. Should have not let us connect. Calling backup method...");
				DisallowedJoin();
				break;
			default:
				GeneratedPlugin.DebugLogWarning("Got unrecognized message: " + message.Type + ". Perhaps you used Player.Send instead of GameInstance.Send on the server?");
				break;
			}

		}
	}

	/// <summary>
	/// Runs the action on this instance and then on every spectator below it, depth first. It loops
	/// over a copy of the dictionary so a handler can add or remove spectators without breaking the
	/// loop.
	/// </summary>
	private void RunEventRecursively(System.Action<BaseGameInstance> eventAction)
	{
		if(eventAction != null)
		{
			eventAction(this);
			
			Dictionary<string, GameInstance> tempSpectatorsDictionary = new Dictionary<string, GameInstance>(spectators);			
			foreach(KeyValuePair<string, GameInstance> kvp in tempSpectatorsDictionary)
			{
				kvp.Value.RunEventRecursively(eventAction);
			}
		}
	}

	/// <summary>
	/// Tournament listeners are notified after the switch unless a case clears this flag; only
	/// notices, chat and spectate results clear it.
	/// </summary>
	private void ProcessTournamentMessage(string messageType, Message m)
	{
		bool updateTournamentData = true;
		string id;
		switch(messageType)
		{
		case "RematchRequest":
			name = m.GetString(0);
			if(RematchRequested != null)
			{
				RematchRequested(name);
			}
			break;
		case "SendGameRequestToPlayer":
			{
				break;
			}
		case "SendGameRequestToPlayers":
			{
				break;
			}
		case "FailedToSpectate":
			updateTournamentData = false;
			RunEventRecursively((BaseGameInstance gi) => { if(gi.FailedToSpectate != null) { gi.FailedToSpectate(); } });
			if(FailedToSpectate != null)
			{
				FailedToSpectate();
			}
			break;
        case "SpectateSuccess":
			updateTournamentData = false;
			string spawnedTransmitId = m.GetString(0);
			GameInstance spectateGameInstance = SpawnGame(spawnedTransmitId);
			if(spectateGameInstance != null)
			{
				RunEventRecursively((BaseGameInstance gi) => { if(gi.SpectateSuccess != null) { gi.SpectateSuccess(spectateGameInstance); } });
			}
			break;
        case "AddPlayerToTourney":
			{
				id = m.GetString(0);
				string name = m.GetString(1);
				int slot = m.GetInt(2);
				if(localTournamentData != null)
				{
					localTournamentData.playerIds[slot] = id;
					localTournamentData.playerNames[slot] = name;
				}
			}
			break;
		case "RemovePlayer":
			{
				id = m.GetString(0);
				bool playerQuit = m.GetBoolean(1);
				if(localTournamentData != null)
				{
					localTournamentData.RemovePlayer(id, playerQuit);
				}
			}
			break;
		case "SetGameMode":
			localGameModeData = BaseData.CreateFromBytes<GameModeServerData>(m.GetByteArray(0));
			localGameModeEntry = JsonManager.GetEntry<GameModeEntry>(m.GetInt(1));
			break;
		case "SetTournamentData":
			// This relies on SetGameMode having arrived first. Any other room type leaves the
			// previous tournament data in place, yet matchmaking is still told the instance is
			// ready.
			if(gameModeData.roomType == RoomType.SingleEliminationOnly)
			{
				localTournamentData = BaseData.CreateFromBytes<SingleEliminationTournamentData>(m.GetByteArray(0));
			}
			else if(gameModeData.roomType == RoomType.MergingBrackets)
			{
				localTournamentData = BaseData.CreateFromBytes<MergingBracketsTournamentData>(m.GetByteArray(0));
			}
			MatchMakingManager.GameInstanceIsReady(this as GameInstance);
			break;
		case "SetState":
			if(localTournamentData != null)
			{
				localTournamentData.tournamentState = (TournamentState)m.GetInt(0);
			}
			break;
		case "MovePlayerToNewBracket":
			TournamentBracket oldBracket = localTournamentData.GetBracketFromGameId(m.GetString(0));
			TournamentBracket newBracket = localTournamentData.GetBracketFromGameId(m.GetString(1));
			id = m.GetString(2);

			if(oldBracket != null)
			{
				oldBracket.RemovePlayer(id);
			}
			else
			{
				GeneratedPlugin.DebugLogWarning("Warning: trying to move player from a null bracket.");
			}
			if(newBracket != null)
			{
				newBracket.AddPlayer(id);
			}
			else
			{
				GeneratedPlugin.DebugLogWarning("Warning: trying to move player to a null bracket.");
			}
			break;
		case "DoneMovingPlayers":
			DoneMovingPlayers();
			break;
		case "PutPlayersIntoBrackets":
			if(localTournamentData != null)
			{
				localTournamentData.PutPlayersIntoBrackets();
			}
			break;
		case "PutPlayerIntoBracket":
			id = m.GetString(0);
			if(localTournamentData != null)
			{
				localTournamentData.PutPlayerIntoBracket(id);
			}
			break;
		case "SetGameIDForBracket":
			{
				string gameId = m.GetString(0);
				int round = m.GetInt(1);
				int inRoundIndex = m.GetInt(2);
				if(localTournamentData != null)
				{
					localTournamentData.GetBracket(round, inRoundIndex).gameId = gameId;
				}
				break;
			}
		case "SetTournamentWinner":
			{
				id = m.GetString(0);
				// This only applies when there is more than one round. An empty id selects slot 0,
				// and a slot of -1 (player not in the final bracket) leaves the winner slot
				// unchanged.
				if(localTournamentData != null && localTournamentData.numberOfRounds > 1)
				{
					int slot = 0;
					if(!string.IsNullOrEmpty(id))
					{
						slot = localTournamentData.GetFinalBracket().GetPlayerSlot(id);
					}
					if(slot > -1)
					{
						localTournamentData.GetFinalBracket().winnerBracketSlot = slot;
					}
				}
				break;
			}
		case "SetBracketWinner":
			{
				int round = m.GetInt(0);
				int inRoundIndex = m.GetInt(1);
				id = m.GetString(2);
				if(localTournamentData != null)
				{
					localTournamentData.GetBracket(round, inRoundIndex).winnerId = id;
					// The winner moves on only when this is not the final round. Its slot in the
					// next bracket is inRoundIndex % 2. For example, brackets 4 and 5 feed slots 0
					// and 1 of the same next-round bracket.
					if(round < tournamentData.numberOfRounds - 1)
					{
						int slot = localTournamentData.GetBracket(round, inRoundIndex).GetPlayerSlot(id);
						localTournamentData.GetBracket(round, inRoundIndex).winnerBracketSlot = slot;
						localTournamentData.GetBracket(round, inRoundIndex).winnerBracket.AssignPlayerToSlot(id, inRoundIndex % 2);
					}
				}
				break;
			}
		case "SetActiveRoundIndex":
			{
				if(localTournamentData != null)
				{
					localTournamentData.activeRoundIndex = m.GetInt(0);
				}
				break;
			}
		case "PermissionToQuit":
			{
				// didQuit must be set on every instance before disconnecting, so OnDisconnect
				// raises QuitGame instead of DisconnectedFromGame.
				RunEventRecursively((BaseGameInstance gi) => { gi.didQuit = true; });
				connection.Disconnect();
				break;
			}
		case "AchievementUpdated":
			{
				string stringValue = m.GetString(0);
				int achievementId;
				// TryParse leaves 0 when the string is not a number, so listeners get id 0 in that
				// case.
				int.TryParse(stringValue, out achievementId);
				int tier = m.GetInt(1);
				if(AchievementUpdated != null)
				{
					AchievementUpdated(achievementId, tier);
				}
				break;
			}
		case "ChallengeUpdated":
			{
				string stringValue = m.GetString(0);
				int challengeId;
				int.TryParse(stringValue, out challengeId);
				int percentage = m.GetInt(1);
				if(ChallengeUpdated != null)
				{
					ChallengeUpdated(challengeId, percentage);
				}
				break;
			}
		case "XPUpdated":
			{
				// Exactly two entries are expected; any other count only logs a warning and leaves
				// the stored XP unchanged.
				if(m.Count == 2)
				{
					int levelsIncreased = m.GetInt(0);
					int xp = m.GetInt(1);
					BaseGame.MySecureProfileData.xp = xp;
					if(XPUpdated != null)
					{
						XPUpdated(levelsIncreased);
					}
				}
				else
				{
					GeneratedPlugin.DebugLogWarning("XPUpdated message data entries count does not match expected count.");
				}
			}
			break;
		case "LeveledUp":
			{
				if(LeveledUp != null)
				{
					LeveledUp(m.GetInt(0));
				}
			}
			break;
		case "RankValueUpdated":
			{
				// Two entries are required even though only the first is read.
				if(m.Count == 2)
				{
					int newRankValue = m.GetInt(0);
					BaseGame.MySecureProfileData.rankValue = newRankValue;
					if(RankValueUpdated != null)
					{
						RankValueUpdated(newRankValue);
					}
				}
				else
				{
					GeneratedPlugin.DebugLogWarning("RankValueUpdated message data entries count does not match expected count.");
				}
			}
			break;
		case "RankedUp":
			{
				if(RankedUp != null)
				{
					RankedUp(m.GetInt(0));
				}
			}
			break;
		case "PayVaultUpdated":
			{
				InventoryManager.Refresh();
			}
			break;
		case "Muted":
			{
				ChatMessage chatMessageLocal = new ChatMessage(null, null, QUALARAText.GetLocalizedString(GlobalLocalizedStringData.instance.Chat_Suspended), DateTime.UtcNow);
				RunEventRecursively((BaseGameInstance gi) => { if(gi.ReceivedTournamentChat != null) { gi.ReceivedTournamentChat(chatMessageLocal); } });
			}
			updateTournamentData = false;
			break;
		case "Chat":
			if(localTournamentData != null)
			{
				ChatMessage chatMessageLocal = localTournamentData.chatData.AddMessage(m.GetString(0), m.GetString(1), m.GetString(2), DateTime.FromBinary(m.GetLong(3)));
				RunEventRecursively((BaseGameInstance gi) => { if(gi.ReceivedTournamentChat != null) { gi.ReceivedTournamentChat(chatMessageLocal); } });
			}
			updateTournamentData = false;
			break;
		default:
			updateTournamentData = false;
			GeneratedPlugin.DebugLogWarning("Got unhandled TOURNAMENT message: " + messageType);
			break;
		}
		
		if(updateTournamentData)
		{
			RunEventRecursively((BaseGameInstance gi) => { if(gi.TournamentDataUpdated != null) { gi.TournamentDataUpdated(); } });
		}
	}

	private void ProcessGameInstanceMessage(Message message)
	{
		bool updateGame = true;
		
		switch(message.Type)
		{
		case "SetWinner":
			GeneratedPlugin.DebugLog("got winner!");
			int winnerIndex = message.GetInt(0);
			gameData.gameState = GameState.Complete;
			PlayerData winner = null;
			// An index outside the player list means no winner; every player still waiting or in
			// pre-game setup is then marked Lost.
			if(winnerIndex >= 0 && winnerIndex < gameData.playerData.Count)
			{
				winner = gameData.playerData[winnerIndex];
			}
			if(winner != null)
			{
				winner.playerState = PlayerState.TakingTurn;
			}
			foreach(PlayerData playerData in gameData.playerData)
			{
				if(playerData.playerState == PlayerState.NotTakingTurn || playerData.playerState == PlayerState.DonePreGameSetup )
				{
					if(playerData != winner)
					{
						playerData.playerState = PlayerState.Lost;
					}
				}
			}
			FireGameCompleteEvent();
			break;
		case "SetGameData":
			byte[] bytes = message.GetByteArray(0);
			gameId = message.GetString(1);
			// The first SetGameData creates the object. Later ones read into the same instance, so
			// references to gameData held elsewhere stay current.
			if(!gotGameData)
			{
				gameData = BaseData.CreateFromBytes<GameData>(bytes);
				GeneratedPlugin.DebugLog("got initial game data! bytes(" + bytes.Length + ")");
				gotGameData = true;
				if(ReceivedInitialGameData != null)
				{
					ReceivedInitialGameData();
				}
			}
			else
			{
				gameData.ReadFromBytes(bytes);
			}

			if(ReceivedGameData != null)
			{
				ReceivedGameData();
			}
			

			//Refresh or load user profiles in game.
			for(int i = 0; i < gameData.playerData.Count; i++)
			{
				PlayerData data = gameData.playerData[i];
				if(data != null)
				{
					RefreshOrLoadProfile(data.id);
				}
			}
			break;
		case "UserJoined":
			{
				PlayerData playerData;
				int index = message.GetInt(0);
				// An index of -1 means a new player, appended to the list; any other index
				// overwrites an existing entry.
				if(index == -1)
				{
					playerData = new PlayerData();
					gameData.playerData.Add(playerData);
				}
				else
				{
					playerData = gameData.playerData[index];
				}
				playerData.ReadFromBytes(message.GetByteArray(1));
				
				UpdatePlayer(playerData);

				RefreshOrLoadProfile(playerData.id);
			}
			break;
		case "UserConnected":
			{
				int index = message.GetInt(0);
				PlayerData playerData = gameData.GetPlayerDataFromIndex(index);
				if(playerData != null)
				{
					playerData.isLive = true;
				}
				UpdatePlayer(playerData);

				RefreshOrLoadProfile(playerData != null ? playerData.id : null);
			}
			break;
		case "UserDisconnected":
			{
				int index = message.GetInt(0);
				PlayerData playerData = gameData.GetPlayerDataFromIndex(index);
				if(playerData != null)
				{
					playerData.isLive = false;
				}
				UpdatePlayer(playerData);
			}
			break;
		case "SetPlayerLive":
			{
				int index = message.GetInt(0);
				bool isLive = message.GetBoolean(1);
				PlayerData playerData = gameData.GetPlayerDataFromIndex(index);
				if(playerData != null)
				{
					playerData.isLive = isLive;
				}
				UpdatePlayer(playerData);
			}
			break;
		case "SetPlayerState":
			if(gameData != null)
			{
				int index = message.GetInt(0);
				PlayerState playerState = (PlayerState)message.GetInt(1);
				PlayerData playerData = gameData.GetPlayerDataFromIndex(index);
				if(playerData != null)
				{
					playerData.playerState = playerState;
				}
				UpdatePlayer(playerData);
			}
			break;
		case "SetGameState":
			GameState oldGameState = gameData.gameState;
			gameData.gameState = (GameState)message.GetInt(0);
			if(oldGameState != gameData.gameState)
			{
				UpdateGameState(gameData.gameState);
			}
			break;
		case "Muted":
			{
				ChatMessage chatMessageLocal = new ChatMessage(null, null, QUALARAText.GetLocalizedString(GlobalLocalizedStringData.instance.Chat_Suspended), DateTime.UtcNow);
				if(ReceivedGameChat != null) { ReceivedGameChat(chatMessageLocal); }
			}
			updateGame = false;
			break;
		case "Chat":
			{
				ChatMessage chatMessageLocal = gameData.chatData.AddMessage(message.GetString(0), message.GetString(1), message.GetString(2), DateTime.FromBinary(message.GetLong(3)));
				if(ReceivedGameChat != null) { ReceivedGameChat(chatMessageLocal); }
			}
			updateGame = false;
			break;
		default:
			GotGameMessage(message);
			break;
		}

		// OR-ing means a later chat message in the same batch cannot cancel a refresh that an
		// earlier message requested. The flag is consumed once per FixedUpdate.
		this.updateGameData |= updateGame;
	}

	private void RefreshOrLoadProfile(string id)
	{
		if(!string.IsNullOrEmpty(id))
		{
		}
	}

	protected void FireGameCompleteEvent()
	{
		if(GameComplete != null)
		{
			GameComplete();
		}
	}

	protected virtual bool MessageExecutionPaused()
	{
		return false;
	}

	public void CheckMessages()
	{
		// While paused, messages keep collecting in the queue and are processed in order once
		// unpaused.
		if(!MessageExecutionPaused())
		{
			try
			{
				// The finally block clears the queue even if a message throws, so the rest of that
				// batch is discarded rather than retried next frame.
				for(int i=0; i<serverMessageQueue.Count; ++i)
				{
					GotMessage(serverMessageQueue[i]);
				}
			}
			finally
			{
				serverMessageQueue.Clear();
			}
		}
	}

	void FixedUpdate()
	{
		CheckMessages();

		// activePlayerData is cleared before the rescan, so it ends as the last player whose
		// IsMyTurn is true, or null if none.
		if(updateGameData && gameData != null)
		{
			if(gameData.playerData != null)
			{
				activePlayerData = null;
				for(int i = 0; i < gameData.playerData.Count; i++)
				{
					UpdatePlayer(gameData.playerData[i]);
				}
			}

			UpdateGameData();
			if(GameDataUpdated != null)
			{
				GameDataUpdated();
			}
			updateGameData = false;
		}
	}

	private void UpdatePlayer(PlayerData playerData)
	{
		if(playerData == null)
		{
			return;
		}

		//this is a reference to the current player data in this room
		if(playerData.id == BaseGame.MyUserId)
		{
			myPlayerData = playerData;
		}

		//this is a reference to the current active player data in this room
		if(playerData.IsMyTurn())
		{
			activePlayerData = playerData;
		}

		if(PlayerUpdated != null)
		{
			PlayerUpdated(playerData);
		}
	}

	protected void UpdateGameState(GameState state)
	{
		if(GameStateUpdated != null)
		{
			GameStateUpdated(state);
		}
	}
}
