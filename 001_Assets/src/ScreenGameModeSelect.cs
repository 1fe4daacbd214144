/*
 * Lists every entry of BaseGame.GameModes as a selectable element. While the screen is shown it
 * listens for matchmaking. On success it runs the back action and then opens gameplay; on failure
 * it hides the progress indicator.
 */
using UnityEngine;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenGameModeSelect : PoolScreen {
    public QUALARAList list_gameModes;

    public ScreenGameModeSelect() {
    }

    internal static bool isFindingGame = true;

    public override void OnScreenSpawn() {
        list_gameModes.Clear();

        for (int i = 0; i < BaseGame.GameModes.Count; i++) {
            GameModeEntry gameMode = BaseGame.GameModes[i];
            AddListItem(gameMode);
        }

        // Subscribed after the list is built and removed in OnDespawn, so a reused screen never
        // holds two copies of a handler.
        MatchMakingManager.MatchMakingSuccessful += MatchMakingSuccessful;
        MatchMakingManager.MatchMakingFailed += MatchMakingFailed;
    }

    public override void OnDespawn() {
        MatchMakingManager.MatchMakingSuccessful -= MatchMakingSuccessful;
        MatchMakingManager.MatchMakingFailed -= MatchMakingFailed;
    }

	private void MatchMakingSuccessful(GameInstance gi) {
		ScreenStack.BackButtonClicked();
        ScreenStack.ChangeScreen<ScreenGameplay>(true, true);
    }

    private void MatchMakingFailed(string error) {
        BaseScreenProgressIndicator.Hide();
    }

    private void ConnectionFailed(string error) {
        GeneratedPlugin.DebugLog("todo: error: " + error);
        BaseScreenProgressIndicator.Hide();
    }

    private void AddListItem(GameModeEntry gameModeEntry) {
        ElementGameModeEntry elementGameModeEntry = new ElementGameModeEntry();
        elementGameModeEntry.gameModeEntry = gameModeEntry;
        list_gameModes.AddListElement(elementGameModeEntry.SpawnOrStubPrefab());
    }
}
