/*
 * Shows a post-race leaderboard with bracket, global and friends tabs and animates its scroll.
 * OnScreenSpawn opens the bracket tab and takes the date from the race calculator's competition
 * start, or else from the level's race start. It then has ScreenCompete.ChangeLeaderboard fill the
 * list and return the scroll target and entry count. PoolUpdate advances the scroll each frame,
 * tab clicks refill the list through the same helper, and each
 * LeaderboardQueryManager.QueryComplete redraws the shown tab. OnDespawn removes every handler
 * OnScreenSpawn adds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenResultsLeaderboard : ScreenLevelDisplay {

	public QUALARAButton nextScreen;
	public QUALARAButton helpScreen;
	public QUALARAList listItems;
	public QUALARAText leaderboardTitle;
	public GameObject spinner;
	public GameObject emptyText;
	public QUALARAButton leaderboardBracket;
	public QUALARAButton leaderboardGlobal;
	public QUALARAButton leaderboardFriends;
	/// <summary>
	/// The tab on screen; ClickLeaderboard ignores a click on this tab, so a repeat click does not
	/// reload it.
	/// </summary>
	LeaderboardType shownLeaderboard;
	/// <summary>
	/// Passed by ref to ScreenCompete.ChangeLeaderboard, which can change them; OnScreenSpawn sets
	/// both false so each showing starts unloaded.
	/// </summary>
	bool globalLoaded;
	bool friendsLoaded;
	DateTime date = DateTime.MinValue;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef leaderboardScroll;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef leaderboardScrollDone;
	

	
	/// <summary>
	/// Initializes a new instance of the <see cref="ScreenResultsLeaderboard"/> class.
	/// </summary>
	public ScreenResultsLeaderboard() {
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}

	
	/// <summary>
	/// Raises the screen spawn event.
	/// </summary>
	public override void OnScreenSpawn () {
		nextScreen.clickCallback += NextScreen;
		helpScreen.clickCallback += HelpScreenClicked;
		shownLeaderboard = LeaderboardType.Bracket;
		date = LevelManager.RaceStartTime.Date;
		if (RaceManager.raceCalculator != null)
		{
			date = RaceManager.raceCalculator.CompetitionData.startTime.Date;
		}
		globalLoaded = false;
		friendsLoaded = false;
		leaderboardBracket.clickCallback += ClickBracket;
		leaderboardGlobal.clickCallback += ClickGlobal;
		leaderboardFriends.clickCallback += ClickFriends;
		ScreenCompete.ChangeLeaderboard(listItems, leaderboardTitle, spinner, emptyText,
			leaderboardBracket, leaderboardGlobal, leaderboardFriends, date, shownLeaderboard,
			ref globalLoaded, ref friendsLoaded, out scrollToTarget, out count);
		LeaderboardQueryManager.QueryComplete += CheckLeaderboard;
		scrollTimer = 0f;
		doneScrolling = false;
	}

	/// <summary>
	/// Raises the despawn event.
	/// </summary>
	public override void OnDespawn () {
		nextScreen.clickCallback -= NextScreen;
		leaderboardBracket.clickCallback -= ClickBracket;
		leaderboardGlobal.clickCallback -= ClickGlobal;
		leaderboardFriends.clickCallback -= ClickFriends;
		helpScreen.clickCallback -= HelpScreenClicked;
		LeaderboardQueryManager.QueryComplete -= CheckLeaderboard;
	}

	/// <summary>
	/// Entry count from the spawn-time ChangeLeaderboard call only; tab switches discard theirs, so
	/// the scroll animation keeps the first tab's values.
	/// </summary>
	int count;

	public override void PoolUpdate()

	{
		base.PoolUpdate();
		ScrollLeaderboard();
	}

	float scrollTimer;
	float scrollToTarget;
	public 
	void ScrollLeaderboard() {
		// The timer doubles as the scroll position: while it is at most scrollToTarget the list
		// moves to it and the scroll sound spawns each frame. Past it, the list snaps to the
		// target once and the done sound plays. Lists of three or fewer entries never move.
		scrollTimer += Time.deltaTime;
		// Animate the leaderboard vertically.
		if (count > 3) {
			if (count < 20) {
				// Lists of 4 to 19 entries gain 0.1 extra per frame; at 60 frames per second and a
				// target of 2, about 0.117 per frame gets there in about 18 frames instead of 120.
				scrollTimer += 0.1f;
			}
			if (scrollTimer <= scrollToTarget) {
				listItems.ScrollTo(scrollTimer);
				PoolSound.Spawn(leaderboardScroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			} else if (!doneScrolling) {
				listItems.ScrollTo(scrollToTarget);
				doneScrolling = true;
				PoolSound.Spawn(leaderboardScrollDone.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				ElementLeaderboard.flashMe = true;
			}
		}
	}

	/// <summary>
	/// Rebuilds the list from CompetitionManager's competitor list, and tied race times share a
	/// place: times 50, 50, 52 give place 0, 0, 2 and show 1, 1, 3.
	/// </summary>
	void UpdateLeaderboards() {
		listItems.Clear();
		List<CompetitorBestTime> finishers = CompetitionManager.GetCompetitorList();
		int place = 0;
		for (int i = 0; i < finishers.Count; i++) {
			ElementLeaderboardEntry elementLeaderboardEntry = new ElementLeaderboardEntry();
			elementLeaderboardEntry.bestTime = finishers[i];
			if (i == 0 || (finishers[i-1].raceTime != finishers[i].raceTime)) {
				place = i;
			}
			elementLeaderboardEntry.bracketRanking = (place + 1).ToString();
			elementLeaderboardEntry.isPlayer = (BaseGame.MyUserId == finishers[i].playerId);
			listItems.AddListElement(elementLeaderboardEntry.SpawnOrStubPrefab());
		}
	}
	
	/// <summary>
	/// Nexts the screen.
	/// </summary>
	private
	void NextScreen() {
		// Returns the level to the main scene only when a LevelManager exists; the screen stack
		// resets either way.
		if (LevelManager.instance != null) {
			LevelManager.instance.SwitchToMain();
		}
		ScreenStack.ResetToState(GlobalOptions.instance.startupUIState);
	}
	
	/// <summary>
	/// Helps the screen clicked.
	/// </summary>
	private
	void HelpScreenClicked() {
		ScreenStack.ChangeScreen<ScreenHelpLeaderboard>();
	}

	void ClickBracket() {
		ClickLeaderboard(LeaderboardType.Bracket);
	}

	void ClickGlobal() {
		ClickLeaderboard(LeaderboardType.Global);
	}

	void ClickFriends() {
		ClickLeaderboard(LeaderboardType.Friends);
	}

	void ClickLeaderboard(LeaderboardType type) {
		if (shownLeaderboard == type) return;
		shownLeaderboard = type;
		// The scroll target and count from a tab switch are thrown away, so the spawn-time scroll
		// values stay in use.
		float dummyScroll;
		int dummyCount;
		ScreenCompete.ChangeLeaderboard(listItems, leaderboardTitle, spinner, emptyText,
			leaderboardBracket, leaderboardGlobal, leaderboardFriends, date, shownLeaderboard,
			ref globalLoaded, ref friendsLoaded, out dummyScroll, out dummyCount);
	}

	/// <summary>
	/// QueryComplete handler; redraws whichever tab is shown when a query finishes.
	/// </summary>
	void CheckLeaderboard() {
		ScreenCompete.UpdateLeaderboard(listItems, spinner, emptyText, 
			leaderboardBracket, leaderboardGlobal, leaderboardFriends, date, shownLeaderboard);
	}

	bool doneScrolling;
}
