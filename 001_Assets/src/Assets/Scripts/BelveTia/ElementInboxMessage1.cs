/*
 * Pooled inbox row for a finished competition. Spawn fills the date, mountain, ranking line, race
 * time, cash, diamonds and trophy change from competitionMessage.bracket. A tap runs the message's
 * query once and checks the result in CheckQuery. A coroutine then waits until all profile images
 * have loaded before switching to ScreenInboxLeaderboard. The progress indicator is hidden on both
 * the error path and the success path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PlayerIOClient;
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
[AddComponentMenu("")]
public class ElementInboxMessage1 : PoolJson
{
	public QUALARAButton Button;
	public QUALARAText CompetitionDate;
	public QUALARAText MountainName;
	public QUALARAText Message;
	public QUALARAText RaceTime;
	public QUALARAText CashEarned;
    public GameObject DiamondsObject;
    public QUALARAText DiamondsEarned;
	public QUALARAText TrophiesEarned;


	[JsonDataField] public CompetitionInboxMessage competitionMessage;
	
	public override void OnJsonSpawn()
	{
		string dateOfCompetition = competitionMessage.bracket.date.ToString( "d", LocaleManager.CurrentCulture );

		CompetitionDate.SetUnlocalizedText( dateOfCompetition );
		
		MountainEntry mountain = LevelManager.GetMountainForTime( competitionMessage.bracket.date );
		if( mountain != null )
		{
			MountainName.SetText( mountain.mountainName );
		}
		else
		{
			MountainName.SetUnlocalizedText( String.Empty );
		}

		FigureOutRanking( Message, RaceTime, competitionMessage );

		CashEarned.SetUnlocalizedText( competitionMessage.bracket.rewardedCash.ToString() );

        // The diamond group is hidden at zero, but the count text is still set.
        if (DiamondsObject != null)
        {
            DiamondsObject.SetActive(competitionMessage.bracket.rewardedDiamonds > 0);
        }
        DiamondsEarned.SetUnlocalizedText(competitionMessage.bracket.rewardedDiamonds.ToString());

		// Math.Round rounds halves to even. Example: 12.4 gives "+12", -3.0 gives "-3", and 0
		// gives "0" with no sign.
		int eloChange = (int)Math.Round( competitionMessage.bracket.eloChange );
		string trophyChangeText = eloChange > 0 ? eloChange.ToString( "+0", CultureInfo.InvariantCulture ) : eloChange.ToString( CultureInfo.InvariantCulture );
		TrophiesEarned.SetUnlocalizedText( trophyChangeText );
		
		Button.clickCallback += Click;
	}
	
	public override void OnDespawn()
	{
		Button.clickCallback -= Click;
	}
	
	void Click()
	{
		if( competitionMessage.doneQuery )
		{
			CheckQuery();
		}
		else
		{
			BaseScreenProgressIndicator.Show( GlobalLocalizedStringData.instance.Mail_LoadingBracket );
			// The same method is passed as both callbacks, so CheckQuery tests querySucceeded
			// itself.
			competitionMessage.Query( CheckQuery, CheckQuery );
		}
	}
	
	void CheckQuery()
	{
		// A failed query or an empty best-times list ends in an error dialog instead of the
		// leaderboard screen.
		if( !competitionMessage.querySucceeded || competitionMessage.bestTimes == null || competitionMessage.bestTimes.Count == 0 )
		{
			BaseScreenProgressIndicator.Hide();
			Dialog.DoDialog( GlobalDialogData.instance.InboxLeaderboardDataError );
			return;
		}
		
		StartCoroutine( WaitForImagesCoroutine() );
	}
	
	IEnumerator WaitForImagesCoroutine()
	{
		if( !FacebookProfileManager.AllImagesLoaded )
		{
			BaseScreenProgressIndicator.Show( GlobalLocalizedStringData.instance.Mail_LoadingBracket );
		}
		
		while( !FacebookProfileManager.AllImagesLoaded )
		{
			// Yielding 0 resumes on the next frame, so this polls once per frame with no timeout.
			yield return 0;
		}
		
		BaseScreenProgressIndicator.Hide();
		
		// This is set before the screen change so the leaderboard screen has the message to read.
		ScreenInboxLeaderboard.competitionMessage = competitionMessage;
		ScreenStack.ChangeScreen<ScreenInboxLeaderboard>();
		
	}
	
	/// <summary>
	/// Either text field may be null, which computes only the ranking. Returns the zero-based
	/// bracket ranking.
	/// </summary>
	public static int FigureOutRanking( QUALARAText messageField, QUALARAText raceTimeField, CompetitionInboxMessage competitionMessage )
	{
		int eloChange = (int)Math.Round( competitionMessage.bracket.eloChange );
		ManagedEntryRef text3 = null;
		// A non-negative overall ranking selects the overall template. Otherwise the template
		// depends on whether the rounded Elo change is at least 1.
		if( competitionMessage.bracket.overallRanking >= 0 )
		{
			text3 = GlobalLocalizedStringData.instance.Mail_OverallRanking;
		}
		else
		{
			if( eloChange >= 1 )
			{
				text3 = GlobalLocalizedStringData.instance.Mail_BracketRankingGood;
			}
			else
			{
				text3 = GlobalLocalizedStringData.instance.Mail_BracketRankingBad;
			}
		}
		
		int bracketRanking = competitionMessage.bracket.bracketRanking;
		TimeSpan raceTime = competitionMessage.bracket.raceTime;
		// After a successful query, the player's index in bestTimes replaces the stored bracket
		// ranking and race time. If the player is absent from the list, the stored values stay.
		if( competitionMessage.doneQuery && competitionMessage.querySucceeded )
		{
			for( int i = 0; i < competitionMessage.bestTimes.Count; ++i )
			{
				if( competitionMessage.bestTimes[i].playerId == competitionMessage.bracket.playerId )
				{
					bracketRanking = i;
					raceTime = competitionMessage.bestTimes[i].raceTime;
					break;
				}
			}
		}
		
		if( messageField != null )
		{
			// Rankings are shown one-based: index 2 displays "3", and an overall ranking of -1
			// displays "0".
			string text = (bracketRanking + 1).ToString();
			string text2 = (competitionMessage.bracket.overallRanking + 1).ToString();
			messageField.SetText( text3, text, text2 );
		}

		if (raceTimeField != null)
		{
			raceTimeField.SetUnlocalizedText( UIUtils.runTimeString( raceTime ) );
		}
		
		return bracketRanking;
	}
}
