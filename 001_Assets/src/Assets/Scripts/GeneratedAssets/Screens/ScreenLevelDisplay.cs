/*
 * Each pool update refreshes two optional text fields. The first shows the current mountain's
 * name, or empty text when there is no mountain or no name. The second shows a countdown to the
 * next midnight of the mountain clock, and only once time is synced.
 */
using UnityEngine;

using System;
using System.Globalization;

[AddComponentMenu("")]
public class ScreenLevelDisplay : PoolScreen
{
	public QUALARAText levelName;
	
	public QUALARAText timeLeft;
	
	public override void PoolUpdate()
	{
		if (levelName != null)
		{
			ManagedEntryRefStruct levelNameString = (ManagedEntryRefStruct)0;
			if (LevelManager.Mountain != null)
			{
				levelNameString = LevelManager.Mountain.mountainName;
			}
			
			// A zero reference means no name, so empty unlocalized text is shown instead of
			// passing the reference to SetText.
			if ((int)levelNameString == 0)
			{
				levelName.SetUnlocalizedText(string.Empty, false);
			}
			else
			{
				levelName.SetText(levelNameString);
			}
		}
		
		if (timeLeft != null && SyncTime.IsSynced)
		{
			DateTime time = LevelManager.MountainTime;				
			
			// The next midnight minus the current time. For 21:15:30 this gives 2:44:30. Exactly
			// at midnight the span is a full day whose Hours part is 0, so it reads 0:00:00.
			TimeSpan timeRemaining = time.Date + TimeSpan.FromDays(1) - time;
			
			string display = timeRemaining.Hours.ToString("0", CultureInfo.InvariantCulture) + ":" + timeRemaining.Minutes.ToString("00", CultureInfo.InvariantCulture) + ":" + timeRemaining.Seconds.ToString("00", CultureInfo.InvariantCulture);
			
			timeLeft.SetUnlocalizedText(display, false);
		}
	}
}
