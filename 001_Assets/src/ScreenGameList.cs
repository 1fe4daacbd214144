/*
 * Lists the player's tournament entries that match the static gameListMode filter. Single-round
 * game modes are shown as game items and all others as tournament items. While the screen is shown
 * it listens for matchmaking: success opens gameplay, and failure logs the error and hides the
 * progress indicator.
 */
using UnityEngine;
using PlayerIOClient;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenGameList : PoolScreen {
    public QUALARAList list_games;

    public ScreenGameList() {
    }

	/// <summary>
	/// Static, so the chosen filter is kept between spawns of this screen.
	/// </summary>
	public static GameListMode gameListMode = GameListMode.MyTurn;

    public override void OnScreenSpawn() {
        MatchMakingManager.MatchMakingSuccessful += ConnectionSuccessful;
        MatchMakingManager.MatchMakingFailed += ConnectionFailed;

        list_games.Clear();

        for (int i = 0; i < BaseGame.MyTournamentStatusData.Count; i++) {
            TournamentStatusData tournamentStatusData = BaseGame.MyTournamentStatusData[i];
            GameStatusData gameStatusData = tournamentStatusData.gameStatusData;

			// Because && binds tighter than ||, each mode applies only its own test. MyTurn keeps
			// games where isMyTurn is true, TheirTurn keeps games where it is false, and Pending
			// keeps games with no opponent name. A game with no opponent that is not the player's
			// turn appears under both TheirTurn and Pending.
			if (gameListMode == GameListMode.MyTurn && gameStatusData.isMyTurn ||
				(gameListMode == GameListMode.TheirTurn && !gameStatusData.isMyTurn ||
				gameListMode == GameListMode.Pending && string.IsNullOrEmpty (gameStatusData.opponentName))) {
                AddListItem(tournamentStatusData);
            }
        }
    }

    public override void OnDespawn() {
        MatchMakingManager.MatchMakingSuccessful -= ConnectionSuccessful;
        MatchMakingManager.MatchMakingFailed -= ConnectionFailed;
    }

    private void ConnectionSuccessful(GameInstance gi) {
        ScreenStack.ChangeScreen<ScreenGameplay>(true, true);
    }

    private void ConnectionFailed(string error) {
        GeneratedPlugin.DebugLog("todo: error: " + error);
        BaseScreenProgressIndicator.Hide();
    }

    private void AddListItem(TournamentStatusData tournamentStatusData) {
        GameModeEntry gameModeEntry = JsonManager.GetEntry<GameModeEntry>(tournamentStatusData.gameMode);

        // Exactly one round means a single game; any other count is shown as a tournament.
        if (gameModeEntry.numberOfRounds == 1) {
            ElementGameItemEntry elementGameItemEntry = new ElementGameItemEntry();
            elementGameItemEntry.tournamentStatusData = tournamentStatusData;
            list_games.AddListElement(elementGameItemEntry.SpawnOrStubPrefab());
        }
        else {
            ElementTournamentItemEntry elementTournamentItemEntry = new ElementTournamentItemEntry();
            elementTournamentItemEntry.tournamentStatusData = tournamentStatusData;
            list_games.AddListElement(elementTournamentItemEntry.SpawnOrStubPrefab());
        }
    }
}
