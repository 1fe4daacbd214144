/*
 * Shows one competition result taken from the static competitionMessage, which has to be set
 * before the screen spawns. The screen fills in the bracket date, a ranking summary and one
 * leaderboard row per best time, with tied times sharing a rank.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenInboxLeaderboard : PoolScreen
{
	public static CompetitionInboxMessage competitionMessage = null;
	
	public QUALARAButton redundantBack;
	
	public QUALARAText summary;
	public QUALARAText date;
	public QUALARAList leaderboard;
	
	public ScreenInboxLeaderboard()
	{
	}
	
	public override void OnScreenSpawn()
	{	
		if(redundantBack != null)
		{
			redundantBack.clickCallback += GoBack;
		}
		
		// Without a finished, successful query that has times, the date, summary and list are left
		// as they were.
		if(competitionMessage == null || competitionMessage.doneQuery != true || competitionMessage.querySucceeded != true || competitionMessage.bestTimes == null)
		{
			return;
		}
		
		date.SetUnlocalizedText(competitionMessage.bracket.date.ToString("d", LocaleManager.CurrentCulture));
		ElementInboxMessage1.FigureOutRanking(summary, null, competitionMessage);
		
		int lastRank = 0;
		leaderboard.Clear();
		for(int i=0; i<competitionMessage.bestTimes.Count; i++)
		{
			ElementLeaderboardEntry e = new ElementLeaderboardEntry();
			e.bestTime = competitionMessage.bestTimes[i];
			
			// Only adjacent equal race times share a rank, taken from the first of the run: times
			// 10, 10, 12 give ranks 1, 1, 3.
			if(i == 0 || competitionMessage.bestTimes[i-1].raceTime != competitionMessage.bestTimes[i].raceTime)
			{
				lastRank = i;
			}
			e.bracketRanking = (lastRank+1).ToString();
			
			// Flags the row whose player id matches the bracket's player.
			e.isPlayer = competitionMessage.bracket.playerId == competitionMessage.bestTimes[i].playerId; 
			
			leaderboard.AddListElement(e.SpawnOrStubPrefab());
		}
	}
	
	public override void OnDespawn()
	{
		if(redundantBack != null)
		{
			redundantBack.clickCallback -= GoBack;
		}
	}

	void SpawnMessages()
	{
	}
	
	void GoBack()
	{
		ScreenStack.BackButtonClicked();
	}
}
