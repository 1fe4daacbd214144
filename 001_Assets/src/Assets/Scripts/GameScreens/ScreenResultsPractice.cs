/*
 * Shows the outcome of a practice run: the run time and any stored best, collectible counts with
 * their cash rewards, the gear bonus and total cash, and a rating panel that slides in.
 * OnScreenSpawn fills the fixed texts once, stops the menu music loop and records the shield
 * panel's start and end points. PoolUpdate advances animTimer and calls DisplayRunDescription each
 * frame, which picks the rating, plays its animal sound once and lerps the panel. OnDespawn resets
 * the timer and sound flag so the next showing replays both. The next button opens
 * ScreenResultsPracticeLeaderboard.
 */
using UnityEngine;
using SharedGameData;
using System;

[AddComponentMenu("")]
public class ScreenResultsPractice : ScreenLevelDisplay {

	public QUALARAButton nextScreen;

	public QUALARAText greenDiamondCount;
	public QUALARAText blueDiamondCount;
	public QUALARAText blackDiamondCount;

	public QUALARAText greenDiamondCountReward;
	public QUALARAText blueDiamondCountReward;
	public QUALARAText blackDiamondCountReward;

	public QUALARAText GearBonus;
	public QUALARAText ExpEarned;

	public QUALARAText yourScore;

	public QUALARAText runDescription;
	public GameObject previousScoreObject;
	public QUALARAText previousScore;

	/// <summary>
	/// Cap for animTimer and divisor in the panel lerp, so the ratio runs from 0 to 1.
	/// </summary>
	float animTime = 4f;
	bool animalSoundPlayed;

	internal Vector3 panelShieldParentStartLoc;
	internal Vector3 panelShieldParentEndLoc;
	float animTimer;
	
	public GameObject panel_ShieldParent;
	public GameObject panel_epicRun;
	public GameObject panel_goodRun;
	public GameObject panel_mehRun;
	TimeSpan oldRaceTime;

	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef Bear;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef Elk;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef Raccoon;



	/// <summary>
	/// Initializes a new instance of the <see cref="ScreenResultsPractice"/> class.
	/// </summary>
	public ScreenResultsPractice() {
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}

	/// <summary>
	/// Raises the screen spawn event.
	/// </summary>
	public override void OnScreenSpawn () {
		DisplayTimeAndPreviousBestTime();
		// Start keeps the panel's x and z but takes y from screen height, e.g. 1080 / 200 + 2 =
		// 7.4; the end is wherever the panel sits at spawn.
		panelShieldParentStartLoc = new Vector3(panel_ShieldParent.transform.localPosition.x, Screen.height/200f + 2f, panel_ShieldParent.transform.localPosition.z);
		panelShieldParentEndLoc = panel_ShieldParent.transform.localPosition;
		nextScreen.clickCallback += NextScreen;

		if (MainMenuMusicManager.instance != null)
		{
			MainMenuMusicManager.instance.musicPlaying = false;
			MainMenuMusicManager.instance.resetMusicLoop();
		}

		ScreenPractice.UpdateCollectibleCounts(greenDiamondCount, blueDiamondCount, blackDiamondCount, true, LevelManager.RaceStartTime.Date);

		// Reward texts are left unchanged when there is no race calculator.
		if (RaceManager.raceCalculator != null)
		{
			greenDiamondCountReward.SetUnlocalizedText(RaceManager.raceCalculator.GetCollectibleTypeCash(CollectibleType.Green).ToString());
			blueDiamondCountReward.SetUnlocalizedText(RaceManager.raceCalculator.GetCollectibleTypeCash(CollectibleType.Blue).ToString());
			blackDiamondCountReward.SetUnlocalizedText(RaceManager.raceCalculator.GetCollectibleTypeCash(CollectibleType.Black).ToString());
			GearBonus.SetUnlocalizedText(RaceManager.raceCalculator.EquipmentBonusCash.ToString());
			ExpEarned.SetUnlocalizedText(RaceManager.raceCalculator.TotalCash.ToString());
			GeneratedPlugin.DebugLog("Total cash = " + RaceManager.raceCalculator.TotalCash.ToString());
		}
	}

	/// <summary>
	/// Raises the despawn event.
	/// </summary>
	public override void OnDespawn () {
		nextScreen.clickCallback -= NextScreen;
		// Cleared so the slide and the animal sound play again on the next showing.
		animTimer = 0f;
		animalSoundPlayed = false;
	}

	public override void PoolUpdate()
	{
		base.PoolUpdate();
		animTimer += Time.deltaTime;
		// Adding, then scaling by 1.2, makes growth geometric: from 0 at about 0.0167 s per frame
		// it reaches 4 in roughly 21 frames, about a third of a second, and the cap holds it
		// there.
		animTimer *= 1.2f;
		if (animTimer > animTime)
		{
			animTimer = animTime;
		}
		DisplayRunDescription();
	}

	/// <summary>
	/// Nexts the screen.
	/// </summary>
	public
	void NextScreen() {
		ScreenStack.ChangeScreen<ScreenResultsPracticeLeaderboard>();
	}

	void DisplayTimeAndPreviousBestTime()
	{
		if (RaceManager.raceCalculator != null)
		{
			yourScore.SetUnlocalizedText(UIUtils.runTimeString(RaceManager.raceCalculator.RaceTime));
		}

		// Both are hidden first so that, without a stored best, they stay hidden rather than keep
		// the last showing's state.
		previousScoreObject.SetActive(false);
		previousScore.gameObject.SetActive(false);
		if (PracticeManager.TryGetPreviousHighScore(out oldRaceTime)) {
			previousScoreObject.SetActive(true);
			previousScore.gameObject.SetActive(true);
			previousScore.SetUnlocalizedText(UIUtils.runTimeString(oldRaceTime));
		}
	}

	/// <summary>
	/// Called every frame, so text and panels are reset each time, while animalSoundPlayed limits
	/// the sound to once per showing.
	/// </summary>
	public void DisplayRunDescription()
	{
		panel_ShieldParent.SetActive(true);
		if (RaceManager.raceCalculator != null)
		{
			// Exactly 3 new pros beaten is epic and exactly 2 is good; any other value, including
			// more than 3, falls to meh.
			if (RaceManager.raceCalculator.NewProsBeaten == 3) {
				runDescription.SetText(GlobalLocalizedStringData.instance.resultsScreen_EpicRun);
				if (!animalSoundPlayed)
				{
					PoolSound.Spawn(Bear.Get<PoolSoundEntry>(), SoundGroupType.SFX);
					animalSoundPlayed = true;
				}

				panel_epicRun.SetActive(true);
				panel_goodRun.SetActive(false);
				panel_mehRun.SetActive(false);
			} else if (RaceManager.raceCalculator.NewProsBeaten == 2) {
				runDescription.SetText(GlobalLocalizedStringData.instance.resultsScreen_GoodRun);
				if (!animalSoundPlayed)
				{
					PoolSound.Spawn(Elk.Get<PoolSoundEntry>(), SoundGroupType.SFX);
					animalSoundPlayed = true;
				}

				panel_epicRun.SetActive(false);
				panel_goodRun.SetActive(true);
				panel_mehRun.SetActive(false);
			} else {
				panel_epicRun.SetActive(false);
				panel_goodRun.SetActive(false);
				panel_mehRun.SetActive(true);
				if (!animalSoundPlayed)
				{
					PoolSound.Spawn(Raccoon.Get<PoolSoundEntry>(), SoundGroupType.SFX);
					animalSoundPlayed = true;
				}
				runDescription.SetText(GlobalLocalizedStringData.instance.resultsScreen_MehRun);
			}
		}
		// Runs even without a race calculator, placing the panel at animTimer / animTime of the
		// way from start to end.
		panel_ShieldParent.transform.localPosition = Vector3.Lerp(panelShieldParentStartLoc, panelShieldParentEndLoc, animTimer/animTime);
	}
}
