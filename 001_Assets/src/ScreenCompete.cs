/*
 * Shows the daily competition screen: before the player has competed on today's date it shows a
 * first-run panel with a compete button, and afterwards a leaderboard with bracket, global and
 * friends tabs. On spawn the static ChangeLeaderboard fills the list from
 * LeaderboardQueryManager's cache and starts a network query for a global or friends board not yet
 * loaded this spawn. When a query finishes, QueryComplete calls CheckLeaderboard to redraw. Each
 * frame PoolUpdate animates the list toward the player's row. Compete sends two lobby requests,
 * and whichever reply arrives second starts the level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SharedGameData;
using PlayerIOClient;

[AddComponentMenu("")]
public class ScreenCompete : ScreenLevelDisplay {
	public QUALARAList listItems;
	public QUALARAText leaderboardTitle;
	public GameObject spinner;
	public GameObject emptyText;

	public QUALARAButton leaderboardBracket;
	public QUALARAButton leaderboardGlobal;
	public QUALARAButton leaderboardFriends;

	/// <summary>
	/// True when the player has already competed today; it picks the first-run panel or the
	/// leaderboard, and it tells OnDespawn whether the QueryComplete handler was attached.
	/// </summary>
	private bool doLeaderboard;
	private LeaderboardType shownLeaderboard;
	/// <summary>
	/// Set once a board of that type has been shown during this spawn; while false,
	/// ChangeLeaderboard queries that board again. Both are reset in OnScreenSpawn.
	/// </summary>
	private bool globalLoaded;
	private bool friendsLoaded;
	public GameObject panelFirstRun;

	[RequiredField]
	public QUALARAButton button_compete;
	public QUALARAButton button_HelpLeaderboard;
    /// <summary>
    /// Row count of the bracket board built at spawn; ScrollLeaderboard animates only when it is
    /// above 3.
    /// </summary>
    internal int count;
	/// <summary>
	/// Day whose boards are read, fixed at spawn so tab switches and query refreshes all use the
	/// same day.
	/// </summary>
	private DateTime date = DateTime.MinValue;
	/// <summary>
	/// Scroll position in list fraction; it grows with frame time until it passes scrollToTarget.
	/// </summary>
	private float scrollTimer;
	private float scrollToTarget;
	private bool doneScrolling;

    [RequireType (typeof (PoolSoundEntry))]
	public ManagedEntryRef leaderboardScroll;
    [RequireType (typeof (PoolSoundEntry))]
    public ManagedEntryRef leaderboardScrollDone;

    [RequireType (typeof (PoolSoundEntry))]
	public ManagedEntryRef ticketUsed;
	/// <summary>
	/// Join flags for the two requests sent by Compete, reset before each send.
	/// </summary>
	private bool tickets_spent;
	private bool buffs_checked;

	public ScreenCompete ()
	{
	}

	public override void OnScreenSpawn ()
	{
		button_compete.clickCallback += Compete;
		button_HelpLeaderboard.clickCallback += HelpLeaderboardClicked;
		shownLeaderboard = LeaderboardType.Bracket;

		date = LevelManager.MountainTime.Date;
		
		globalLoaded = false;
		friendsLoaded = false;

		// The same date captured above decides whether the tabs are shown at all.
		doLeaderboard = CompetitionManager.PlayerHasCompeted(LevelManager.MountainTime.Date);
		
		leaderboardBracket.gameObject.SetActive (doLeaderboard);
		leaderboardGlobal.gameObject.SetActive (doLeaderboard);
		leaderboardFriends.gameObject.SetActive (doLeaderboard);
			
		leaderboardBracket.clickCallback += ClickBracket;
		leaderboardGlobal.clickCallback += ClickGlobal;
		leaderboardFriends.clickCallback += ClickFriends;

		//Is the user coming here for the first time?
		if (!doLeaderboard) {
            panelFirstRun.SetActive(true);
			listItems.gameObject.SetActive(false);
			spinner.SetActive(false);
			//Help text for bracket leaderboard should be inactive
            if (emptyText != null) {
                emptyText.SetActive(false);
            }
		}
		else {
			panelFirstRun.SetActive (false);
			listItems.gameObject.SetActive (true);
			ChangeLeaderboard (listItems, leaderboardTitle, spinner, emptyText, leaderboardBracket, leaderboardGlobal, leaderboardFriends, date,
				shownLeaderboard, ref globalLoaded, ref friendsLoaded, out scrollToTarget, out count);
            // Subscribed only in this branch, which is why OnDespawn checks doLeaderboard before
            // removing it.
            LeaderboardQueryManager.QueryComplete += CheckLeaderboard;
		}

		// Reset so every spawn replays the scroll animation from the top.
		scrollTimer = 0;
		doneScrolling = false;
	}

	public override void OnDespawn()
	{
		button_compete.clickCallback -= Compete;
		button_HelpLeaderboard.clickCallback -= HelpLeaderboardClicked;
		
		leaderboardBracket.clickCallback -= ClickBracket;
		leaderboardGlobal.clickCallback -= ClickGlobal;
		leaderboardFriends.clickCallback -= ClickFriends;

        if (doLeaderboard) {
            LeaderboardQueryManager.QueryComplete -= CheckLeaderboard;
        }
		// Clears the static flag that ScrollLeaderboard raises when its animation ends.
		ElementLeaderboard.flashMe = false;
	}
	
	/// <summary>
	/// Moves scrollTimer by frame time. While the timer is at or below scrollToTarget, the list
	/// follows it and the scroll sound plays. On the first frame past the target the list snaps to
	/// the target, the done sound plays and ElementLeaderboard.flashMe is raised. Boards of 3 rows
	/// or fewer never scroll.
	/// </summary>
	public void ScrollLeaderboard () {
		scrollTimer += Time.deltaTime;
        if (doLeaderboard && count > 3) {
            // Short boards gain an extra 0.1 per frame. At 60 fps a target of 0.5 takes about 5
            // frames (0.0167 + 0.1 per frame) instead of 30.
            if (count < 20) {
                scrollTimer += 0.1f;
            }
            if (scrollTimer <= scrollToTarget) {
                listItems.ScrollTo(scrollTimer);
                PoolSound.Spawn(leaderboardScroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);
            }
            else {
                // doneScrolling makes the snap, sound and flash happen once.
                if (!doneScrolling) {
                    listItems.ScrollTo(scrollToTarget);
                    doneScrolling = true;
                    PoolSound.Spawn(leaderboardScrollDone.Get<PoolSoundEntry>(), SoundGroupType.SFX);
                    ElementLeaderboard.flashMe = true;
                }
            }
        }
	}

	public override void PoolUpdate ()
	{
		ScrollLeaderboard ();
		base.PoolUpdate ();
	}

	/// <summary>
	/// Highlights the chosen tab and sets its localized title. It rebuilds the list from the cached
	/// board and returns its row count and the scroll target of the player's row. The loaded flags
	/// are passed by ref so the caller's per-spawn state is updated.
	/// </summary>
	public static void ChangeLeaderboard (QUALARAList leaderboard, QUALARAText leaderboardTitle, GameObject spinner, GameObject emptyText, 
		QUALARAButton bracket, QUALARAButton global, QUALARAButton friends, DateTime date, LeaderboardType leaderboardType, 
		ref bool loadedGlobal, ref bool loadedFriends,
		out float targetPercent, out int count) {

		bracket.SetOn (leaderboardType == LeaderboardType.Bracket);
		global.SetOn (leaderboardType == LeaderboardType.Global);
		friends.SetOn (leaderboardType == LeaderboardType.Friends);

		// The title is left unchanged when the title object or the string data is missing, or when
		// the type matches no case.
		if (leaderboardTitle != null && GlobalLocalizedStringData.instance != null) {
            ManagedEntryRef text = null;
			switch (leaderboardType) {
			case LeaderboardType.Bracket:
				text = GlobalLocalizedStringData.instance.Leaderboard_Bracket;
				break;
			case LeaderboardType.Global:
				text = GlobalLocalizedStringData.instance.Leaderboard_Global;
				break;
			case LeaderboardType.Friends:
				text = GlobalLocalizedStringData.instance.Leaderboard_Friends;
				break;
			}
            if (text != null) {
                leaderboardTitle.SetText(text);
            }
		}

		// The board may be null when nothing is cached; the list builder then shows the empty text
		// and count stays 0.
		List<CompetitorBestTime> players = LeaderboardQueryManager.GetLeaderboard (leaderboardType, date);

        AddCompetitorsToLeaderboard (leaderboard, emptyText, leaderboardType, players, out targetPercent);

        count = 0;
        if (players != null)
            count = players.Count;

        // A global board is queried when none is cached and no query is running, or when it has
        // not yet been shown this spawn, so the first visit to the tab always refreshes it. A
        // bracket board is never queried here.
        if (leaderboardType == LeaderboardType.Global) {
            if ((!LeaderboardQueryManager.IsActive && players == null) || !loadedGlobal)
                LeaderboardQueryManager.QueryGlobalBestTimes(date);
		}

		if (leaderboardType == LeaderboardType.Friends) {
            if ((!LeaderboardQueryManager.IsActive && players == null) || !loadedFriends)
                LeaderboardQueryManager.QueryFriendsBestTimes(date);
		}
		
		// Updated after the query checks so those checks see whether the board was loaded before
		// this call.
		loadedGlobal = loadedGlobal || (leaderboardType == LeaderboardType.Global);
		loadedFriends = loadedFriends || (leaderboardType == LeaderboardType.Friends);

		// Reflects any query in flight, including one started just above.
		spinner.SetActive (LeaderboardQueryManager.IsActive);
	}

	/// <summary>
	/// Redraws the shown board after a query completes. While a query is still active it only shows
	/// the spinner and leaves the list as it is. The scroll target is discarded.
	/// </summary>
	public static void UpdateLeaderboard (QUALARAList leaderboard, GameObject spinner, GameObject emptyText, 
		QUALARAButton bracket, QUALARAButton global, QUALARAButton friends, DateTime date, LeaderboardType leaderboardType) {

		bracket.SetOn (leaderboardType == LeaderboardType.Bracket);
		global.SetOn (leaderboardType == LeaderboardType.Global);
		friends.SetOn (leaderboardType == LeaderboardType.Friends);

		spinner.SetActive (LeaderboardQueryManager.IsActive);
        if (LeaderboardQueryManager.IsActive)
            return;
		
		List<CompetitorBestTime> players = LeaderboardQueryManager.GetLeaderboard (leaderboardType, date);

		float targetPercent;
		AddCompetitorsToLeaderboard (leaderboard, emptyText, leaderboardType, players, out targetPercent);
	}

	/// <summary>
	/// Clears the list and adds one element per competitor in the given order. Tied race times
	/// share a rank. It reports the scroll fraction of the player's row.
	/// </summary>
	private static void AddCompetitorsToLeaderboard (QUALARAList leaderboard, GameObject emptyText, 
		LeaderboardType leaderboardType, List<CompetitorBestTime> competitors, out float targetPercent) {
		targetPercent = 0f;

		if (emptyText != null) {
			emptyText.SetActive (competitors == null || competitors.Count == 0);
		}

		leaderboard.Clear ();
        
		if (competitors != null) {
			float playerScrollPos = 0f;
			int multipleRanking = 0;
			for (int i=0; i<competitors.Count; i++) {
				ElementLeaderboardEntry entry = new ElementLeaderboardEntry();
				entry.bestTime = competitors [i];

                // multipleRanking keeps the index of the first row in a run of equal times. For
                // times 50, 50, 52 the ranks are 1, 1, 3.
                if (i == 0 || competitors [i - 1].raceTime != competitors [i].raceTime)
					multipleRanking = i;

                // On the global board the player's own row gets a blank rank when it is the last
                // row.
                if (BaseGame.instance != null && !string.IsNullOrEmpty(BaseGame.MyUserId) && competitors[i].playerId == BaseGame.MyUserId && i == competitors.Count - 1 && leaderboardType == LeaderboardType.Global) {
                    entry.bracketRanking = string.Empty;
                }
				else {
                    entry.bracketRanking = (multipleRanking+1).ToString();
				}
				entry.isPlayer = false;
				if (BaseGame.instance != null && !string.IsNullOrEmpty(BaseGame.MyUserId)) {
                    entry.isPlayer = BaseGame.MyUserId == competitors[i].playerId;
				}
				PoolRef prefabRef = entry.SpawnOrStubPrefab();
				leaderboard.AddListElement(prefabRef);

				// With several matching rows the last one wins.
				if (entry.isPlayer) {
					playerScrollPos = i;
				}
			}

			if (playerScrollPos < 0)	playerScrollPos = 0;
            // playerScrollPos is a float, so the division is fractional. The player at index 5 of
            // 20 gives 1 - 5/20 = 0.75, and index 0 or no match gives 1. An empty board leaves 0.
            if (competitors.Count > 0)
			    targetPercent = (float)(1 - playerScrollPos/competitors.Count);
		}
	}

	private void ClickBracket () {
		ClickLeaderboard (LeaderboardType.Bracket);
	}
	
	private void ClickGlobal () {
		ClickLeaderboard (LeaderboardType.Global);
	}
	
	private void ClickFriends () {
		ClickLeaderboard (LeaderboardType.Friends);
	}
	
	/// <summary>
	/// Clicking the tab already shown does nothing.
	/// </summary>
	private void ClickLeaderboard (LeaderboardType type) {
		if (shownLeaderboard == type)
			return;
		
        // Only the tab's list is rebuilt; the count and scroll target are discarded. Setting
        // doneScrolling keeps the end snap, sound and flash from firing.
        doneScrolling = true;
        int throwaway = 0;
		shownLeaderboard = type;
		float throwScroll;
		ChangeLeaderboard (listItems, leaderboardTitle, spinner, emptyText, leaderboardBracket, leaderboardGlobal, leaderboardFriends, date,
            shownLeaderboard, ref globalLoaded, ref friendsLoaded, out throwScroll, out throwaway);
    }

    private void CheckLeaderboard() {
        UpdateLeaderboard(listItems, spinner, emptyText, leaderboardBracket, leaderboardGlobal, leaderboardFriends, date, shownLeaderboard);
	}

	/// <summary>
	/// Needs at least one ticket, with free daily tickets counted. The tickets label shows the
	/// count minus one before any reply arrives. With no tickets the ticket help screen opens
	/// instead.
	/// </summary>
	private void Compete () {
        if (BaseGame.MySecureProfileData.GetTickets (BaseGame.GameSettings.freeDailyTickets) > 0) {
            BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
            ScreenPersistent.instance.text_tickets.SetUnlocalizedText((BaseGame.MySecureProfileData.GetTickets(BaseGame.GameSettings.freeDailyTickets) - 1).ToString(), false);
            PoolSound.Spawn(ticketUsed.Get<PoolSoundEntry>(), SoundGroupType.SFX);

            PoolObject.Spawn("UI_TotalPoints", ScreenPersistent.instance.text_tickets.gameObject.transform.position + new Vector3(0, 0, -0.2f), new Quaternion());
            
            // Cleared before sending so the two replies of this attempt join correctly.
            tickets_spent = false;
            buffs_checked = false;
            GeneratedPlugin.DebugLog("calling Compete()");
            LobbyManager.Send (SpendTicketSucceeded, SpendTicketFailed, "AttemptToSpendTicket");
            LobbyManager.Send (ActivateBuffsSucceeded, ActivateBuffsFailed, "AttemptToActivateBuffs");
        }
		else {
            ScreenStack.ChangeScreen<ScreenHelpTickets>(true, true);
        }
	}

    /// <summary>
    /// Fetches the secure profile again, and either outcome marks the ticket spent. If the fetch
    /// fails, the local dailyTickets is lowered by hand. The level starts here only if the buffs
    /// reply came first.
    /// </summary>
    private void SpendTicketSucceeded (Message message) {
        SecureProfileDataManager.GetSecureProfileData (
        (item_id, profile) => { //Succeeded
            tickets_spent = true;
            if (buffs_checked) {
                LevelManager.StartLevel (true);
                BaseScreenProgressIndicator.Hide ();
            }
        },
        (error) => { //Failed
            tickets_spent = true;
            BaseGame.MySecureProfileData.dailyTickets--;
            if (buffs_checked) {
                LevelManager.StartLevel (true);
                BaseScreenProgressIndicator.Hide ();
            }
        });
    }

    /// <summary>
    /// Leaves tickets_spent false, so the level cannot start from this attempt.
    /// </summary>
    private void SpendTicketFailed () {
        BaseScreenProgressIndicator.Hide ();
        Dialog.DoDialog (GlobalDialogData.instance.SyncBadConnectionDialog, null);
    }

    /// <summary>
    /// Lowers the local ticket count and starts the level if the ticket reply has already arrived.
    /// </summary>
    private void ActivateBuffsSucceeded (Message message) {
		buffs_checked = true;
		BaseGame.MySecureProfileData.dailyTickets -= 1;
        if (tickets_spent) {
            LevelManager.StartLevel (true);
            BaseScreenProgressIndicator.Hide ();
        }
	}

	private void HelpLeaderboardClicked () {
		ScreenStack.ChangeScreen<ScreenHelpLeaderboard> (true, true);
	}

    /// <summary>
    /// A failed buff request still counts as checked, so it does not block the level start.
    /// </summary>
    private void ActivateBuffsFailed () {
        buffs_checked = true;
        if (tickets_spent) {
            LevelManager.StartLevel (true);
            BaseScreenProgressIndicator.Hide ();
        }
	}
}
