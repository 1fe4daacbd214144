/*
 * Fills one pooled game-list row and handles its tap. OnJsonSpawn builds the row from a
 * GameInstance with its TournamentBracket, or else from a TournamentStatusData. ButtonClicked
 * checks the same two sources in the same order. The select handler is added on spawn and removed
 * on despawn, so a reused row carries only one handler.
 */
using System;
using PlayerIOClient;
using UnityEngine;

using TournamentStatusData = SharedGameData.TournamentStatusData;
using TournamentBracket = SharedGameData.TournamentBracket;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
[AddComponentMenu("")]
public class ElementGameItem : PoolJson
{
	public QUALARAButton button_select;
	public QUALARAImage icon_player;
	public QUALARAText text_gameName;
	public QUALARAText text_gameData;
	public QUALARAButton button_action;
	public QUALARAText text_action;
	public QUALARAImage icon_tournament;

	[JsonDataField][HideInInspector] public TournamentStatusData tournamentStatusData;
	[JsonDataField][HideInInspector] public TournamentBracket bracket;
	[JsonDataField][HideInInspector] public GameInstance gameInstance;
	[JsonDataField][HideInInspector] public ScreenGameplay screenGameplay;
	
	public override void OnJsonSpawn()
	{
		// With a bracket, the two player ids are reordered so that the local user, if present,
		// becomes a null opponentId1 and the other player sits in opponentId2.
		if( gameInstance != null && bracket != null )
		{
			string opponentId1 = bracket.playerIds[0];
			string opponentId2 = bracket.playerIds[1];
			
			// Example: playerIds ["u7","me"] with MyUserId "me". The first test fails, the second
			// moves "u7" into opponentId2 and clears opponentId1, giving the "you vs" text for
			// "u7". If neither id matches, both names are shown.
			if( opponentId1.Equals( BaseGame.MyUserId ) )
			{
				opponentId1 = null;
			}
			else if( opponentId2.Equals( BaseGame.MyUserId ) )
			{
				opponentId2 = opponentId1;
				opponentId1 = null;
			}

			SharedGameData.BaseTournamentData tournamentData = gameInstance.tournamentData;
			if( opponentId1 == null )
			{
				text_gameName.SetText( GlobalLocalizedStringData.instance.GameList_YouVs, tournamentData.GetPlayerName( opponentId2 ) );
			}
			else
			{
				text_gameName.SetText( GlobalLocalizedStringData.instance.Gameplay_vs, tournamentData.GetPlayerName( opponentId1 ), tournamentData.GetPlayerName( opponentId2 ) );
			}

			text_gameData.SetText( GlobalLocalizedStringData.instance.Gameplay_O );

		}
		else if( tournamentStatusData != null )
		{
			// A missing game id or opponent name means the game is still waiting for a second
			// player.
			if (String.IsNullOrEmpty(tournamentStatusData.gameId) || String.IsNullOrEmpty(tournamentStatusData.gameStatusData.opponentName))
			{
				text_gameName.SetText( GlobalLocalizedStringData.instance.GameList_WaitingForPlayers );
			}
			else
			{
				text_gameName.SetText( GlobalLocalizedStringData.instance.GameList_YouVs, tournamentStatusData.gameStatusData.opponentName );
			}

			text_gameData.SetUnlocalizedText( tournamentStatusData.gameStatusData.isMyTurn ? "My Turn" : "Their Turn" );
		}
		
		button_select.clickCallback += ButtonClicked;
	}
	
	public override void OnDespawn()
	{
		button_select.clickCallback -= ButtonClicked;
	}
	
	void ButtonClicked()
	{
		// Only the bracket case where the local user is one of the two players turns this off.
		bool shouldShowProgressIndicator = true;

		if( gameInstance != null && bracket != null )
		{
			string opponentId1 = bracket.playerIds[0];
			string opponentId2 = bracket.playerIds[1];


			if( BaseGame.MyUserId.Equals( opponentId1 ) || BaseGame.MyUserId.Equals( opponentId2 ) )
			{
				shouldShowProgressIndicator = false;
			}
		}
		else if( tournamentStatusData != null )
		{
			// Status-only rows join by game mode and tournament id, and the connecting indicator
			// is then shown.
			MatchMakingManager.JoinGame( tournamentStatusData.gameMode, tournamentStatusData.tournamentId, null );
		}

		if( shouldShowProgressIndicator )
		{
			BaseScreenProgressIndicator.Show( GlobalLocalizedStringData.instance.MainMenu_Connecting );
		}

	}

}
