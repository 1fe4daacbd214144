/*
 * Pooled game-mode button. Spawn shows the mode name and hooks the click, and despawn unhooks it.
 * A click shows the connecting indicator, then finds or creates a match, or only creates a game,
 * depending on ScreenGameModeSelect.isFindingGame.
 */
using PlayerIOClient;
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
[AddComponentMenu("")]
public class ElementGameMode : PoolJson
{
	public QUALARAButton button_click;
	public QUALARAText text_title;
	
	[JsonDataField][HideInInspector] public GameModeEntry gameModeEntry;
	
	public override void OnJsonSpawn()
	{
		text_title.SetText( gameModeEntry.modeName );
		button_click.clickCallback += ButtonClicked;
	}
	
	public override void OnDespawn()
	{
		button_click.clickCallback -= ButtonClicked;
	}
	
	void ButtonClicked()
	{
		BaseScreenProgressIndicator.Show( GlobalLocalizedStringData.instance.MainMenu_Connecting );
		if (ScreenGameModeSelect.isFindingGame)
		{
			MatchMakingManager.FindMatchOrCreate( gameModeEntry, null, null );
		}
		else
		{
			MatchMakingManager.CreateGame( gameModeEntry, null );
		}
	}

}
