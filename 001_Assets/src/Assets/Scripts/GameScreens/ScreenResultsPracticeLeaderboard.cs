/*
 * Second practice results screen, opened from ScreenResultsPractice. It shows the race time, base,
 * gear-bonus and total experience, the three pro rows, and a victory popup with place and pro
 * diamonds when earned. Everything is filled once in OnScreenSpawn from
 * RaceManager.raceCalculator. The close button hides the popup, main menu returns the level to the
 * main scene and resets the stack to the startup state, and replay restarts the race.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenResultsPracticeLeaderboard : ScreenLevelDisplay {

	public GameObject victoryPopUp;
	public QUALARAText cashBonus;
	public QUALARAText proPlacement;
	public QUALARAButton replay;
	public QUALARAButtonInvisible closeVictoryPopUp;
	public QUALARAButton mainmenu;

	public QUALARAImage goldWinnerImage;
	public QUALARAImage silverWinnerImage;
	public QUALARAImage bronzeWinnerImage;
	public QUALARAText goldWinnerName;
	public QUALARAText silverWinnerName;
	public QUALARAText bronzeWinnerName;
	public QUALARAText goldWinnerTime;
	public QUALARAText silverWinnerTime;
	public QUALARAText bronzeWinnerTime;
	public QUALARAText popupPlace;
	public QUALARAText popupDiamonds;


	SharedGameData.RaceCalculator raceCalculator;

	public QUALARAText raceTime;
	public QUALARAText baseExp;
	public QUALARAText gearBonusExp;
	public QUALARAText totalExp;
	

	/// <summary>
	/// Initializes a new instance of the <see cref="ScreenResultsPracticeLeaderboard"/> class.
	/// </summary>
	public ScreenResultsPracticeLeaderboard() {
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}

	/// <summary>
	/// Raises the screen spawn event.
	/// </summary>
	public 
	override void OnScreenSpawn () {
		// Without a race calculator it returns before subscribing any button, so none respond, and
		// the removals in OnDespawn find nothing to remove.
		if (RaceManager.raceCalculator == null)
		{
			return;
		}

		closeVictoryPopUp.clickCallback += CloseVictoryPopUp;
		// The popup appears only when this run beat more pros than before: 2 is silver, 3 or more
		// is gold, and any other value, such as 1, is bronze.
		if ((RaceManager.raceCalculator.NewProsBeaten > RaceManager.raceCalculator.OldProsBeaten)) {
			victoryPopUp.SetActive(true);
			if (RaceManager.raceCalculator.NewProsBeaten == 2) {
				popupPlace.SetText(GlobalLocalizedStringData.instance.resultsScreen_practicePlaceSilver);
			} else if (RaceManager.raceCalculator.NewProsBeaten >= 3) {
				popupPlace.SetText(GlobalLocalizedStringData.instance.resultsScreen_practicePlaceGold);
			} else {
				popupPlace.SetText(GlobalLocalizedStringData.instance.resultsScreen_practicePlaceBronze);
			}
			popupDiamonds.SetUnlocalizedText(RaceManager.raceCalculator.ProDiamonds.ToString());
		} else {
			victoryPopUp.SetActive(false);
		}
		mainmenu.clickCallback += MainMenu;
		replay.clickCallback += Replay;

		baseExp.SetUnlocalizedText(RaceManager.raceCalculator.BaseExperience.ToString());
		gearBonusExp.SetUnlocalizedText(RaceManager.raceCalculator.EquipmentBonusExperience.ToString());
		totalExp.SetUnlocalizedText(RaceManager.raceCalculator.TotalExperience.ToString());
		raceTime.SetUnlocalizedText(UIUtils.runTimeString(RaceManager.raceCalculator.RaceTime));

		// Indexes 0, 1 and 2 fill the bronze, silver and gold rows, each given this run's race
		// time.
		ScreenPractice.UpdateProfessional(RaceManager.raceCalculator.RaceTime, 0, bronzeWinnerName, bronzeWinnerTime, bronzeWinnerImage);
		ScreenPractice.UpdateProfessional(RaceManager.raceCalculator.RaceTime, 1, silverWinnerName, silverWinnerTime, silverWinnerImage);
		ScreenPractice.UpdateProfessional(RaceManager.raceCalculator.RaceTime, 2, goldWinnerName, goldWinnerTime, goldWinnerImage);
	}

	/// <summary>
	/// Raises the despawn event.
	/// </summary>
	public override void OnDespawn () {
		closeVictoryPopUp.clickCallback -= CloseVictoryPopUp;
		mainmenu.clickCallback -= MainMenu;
		replay.clickCallback -= Replay;
	}

	public 
	override void PoolUpdate()

	{
		base.PoolUpdate();	
	}

	/// <summary>
	/// Mains the menu.
	/// </summary>
	private
	void MainMenu() {
		if (LevelManager.instance != null) {
			LevelManager.instance.SwitchToMain();
		}
		ScreenStack.ResetToState(GlobalOptions.instance.startupUIState);
	}

	void Replay() {
		// The UI switches to the in-game state before the race restarts.
		ScreenStack.ResetToState(GlobalOptions.instance.inGameUIState);
		RaceManager.instance.Restart();
	}
	
	public
	void CloseVictoryPopUp()
	{
		victoryPopUp.SetActive(false);
	}
}
