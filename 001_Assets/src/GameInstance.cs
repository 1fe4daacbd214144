/*
 * Client side of a turn-based board game session: moves go to the server, and local state changes
 * only when server messages arrive. Incoming messages update the shared gameData board and player
 * states and raise BoardUpdated or WinnerDeclared for listeners.
 */
using System;
using System.Xml.Serialization;
using PlayerIOClient;
using UnityEngine;
using SharedGameData;

public class GameInstance : BaseGameInstance
{
    public event System.Action BoardUpdated;
    public event System.Action WinnerDeclared;
    
	/// <summary>
	/// Sends only the coordinates; the board does not change locally until a SetBoardSlot reply
	/// arrives.
	/// </summary>
	public void MakeMove(int x, int y)
	{
		Send("MakeMove", x, y);
	}

	public override void GotGameMessage(Message m)
	{
		switch(m.Type)
		{
            default:
                GeneratedPlugin.DebugLogWarning("Got unhandled GAME message: " + m.Type);
                break;
		// Carries x, y, the slot value and the index of the player to make active. Current active
		// players become waiting, then the indexed one becomes active; an index outside the list
		// leaves nobody active.
		case "SetBoardSlot":
            // Board update
            var x = m.GetInt(0);
            var y = m.GetInt(1);
            var state = (SharedGameData.BoardSlot)m.GetInt(2);
            var index = m.GetInt(3);

            for (var i = 0; i < gameData.playerData.Count; i++)
            {
                if (gameData.playerData[i].playerState == SharedGameData.PlayerState.ActiveTurn)
                {
                    gameData.playerData[i].playerState = SharedGameData.PlayerState.WaitingForTurn;
                }
                if (i == index)
                {
                    gameData.playerData[i].playerState = SharedGameData.PlayerState.ActiveTurn;
                }
            }
            gameData.board[x, y] = state;
            if (BoardUpdated != null)
            {
                BoardUpdated();
            }
            break;
        // Every player other than winnerIndex is marked a loser, so an out-of-range index marks
        // all players as losers.
        case "SetWinner":
            var winnerIndex = m.GetInt(0);
            for (var i = 0; i < gameData.playerData.Count; ++i)
            {
                if (i == winnerIndex)
                {
                    gameData.playerData[i].playerState = SharedGameData.PlayerState.IsWinner;
                }
                else
                {
                    gameData.playerData[i].playerState = SharedGameData.PlayerState.IsLoser;
                }
            }
            if (WinnerDeclared != null)
            {
                WinnerDeclared();
            }
            break;
        // Sets the player's slot and state without raising any event.
        case "ActivatePlayer":
            var pIndex = m.GetInt(0);
            var bSlot = (SharedGameData.BoardSlot)m.GetInt(1);
            var pState = (SharedGameData.PlayerState)m.GetInt(2);
            var playerData = gameData.GetPlayerDataFromIndex(pIndex);
            playerData.boardSlot = bSlot;
            playerData.playerState = pState;
            break;
        }
    }
    
    /// <summary>
    /// Records pd as active when it is its turn, then tints the camera background blue if the local
    /// player is active and black otherwise.
    /// </summary>
    private void ChangedPlayerState(PlayerData pd)
	{
		if (pd.IsMyTurn ())
		{
			activePlayerData = pd;
		}

		// update view
		if (myPlayerData == activePlayerData)
		{
			Camera.main.backgroundColor =  new Color(.223f, .341f, .5f);
		}
		else
		{
			Camera.main.backgroundColor = Color.black;
		}
	}

}
