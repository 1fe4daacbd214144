/*
 * Shows one tournament row in a game list and joins that tournament's game when tapped.
 * OnJsonSpawn fills the title and status line from tournamentStatusData and hooks the select
 * button, and OnDespawn unhooks it so a pooled row that is reused does not call ButtonClicked
 * twice.
 */
using UnityEngine;

[AddComponentMenu("")]
[JsonDataClass(true,true,true)]
public class ElementTournamentItem : ElementGameItem
{
	public QUALARAText text_title;
	

	public override void OnJsonSpawn()
	{
		GameModeEntry gameMode = JsonManager.GetEntry<GameModeEntry>(tournamentStatusData.gameMode);
	    text_title.SetText(gameMode.modeName);
	    // A missing game id or a missing opponent name both count as still waiting, so the versus
	    // line needs both values.
	    if (string.IsNullOrEmpty(tournamentStatusData.gameId) || string.IsNullOrEmpty(tournamentStatusData.gameStatusData.opponentName))
	    {
	        text_gameData.SetText(GlobalLocalizedStringData.instance.GameList_WaitingForPlayers, tournamentStatusData.gameStatusData.opponentName);
	    }
	    else
	    {
	        text_gameData.SetText(GlobalLocalizedStringData.instance.GameList_YouVs, tournamentStatusData.gameStatusData.opponentName);
	    }
        button_select.clickCallback += ButtonClicked;
	}
	
	public override void OnDespawn()
	{
        button_select.clickCallback -= ButtonClicked;
	}

    private void ButtonClicked()
    {
        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
        MatchMakingManager.JoinGame(tournamentStatusData.gameMode, tournamentStatusData.tournamentId);
		
    }
}
