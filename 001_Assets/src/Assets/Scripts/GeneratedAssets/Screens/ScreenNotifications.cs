/*
 * Queues completion popups for achievements and challenges and shows them one at a time. While
 * spawned, the screen listens to game-instance update events. When a reported score equals an
 * entry's target score, a notification built from that entry's icon, title and completion text is
 * added to a first-in, first-out list. Each pool update, if no notification object is alive, the
 * oldest pending one is spawned under the bottom-center anchor.
 */
using System.Collections.Generic;

public class ScreenNotifications : PoolScreen
{
	#region Public Properties
	
	/// <summary>
	/// Shared instance obtained through the Singleton helper.
	/// </summary>
	public static ScreenNotifications instance
	{
		get
		{
			return Singleton<ScreenNotifications>.instance;
		}
	}
	
	public QUALARAScreenAnchor anchor_bottomCenter;
	#endregion
	
	#region Private Properties
	/// <summary>
	/// Handle to the notification currently shown. A null gameObject here is what allows the next
	/// one to spawn.
	/// </summary>
	private PoolRef activeNotification;
	
	private List<JsonToMonoEntry> pendingNotifications = new List<JsonToMonoEntry>();
	#endregion
	
	#region PoolScreen Overrides
	public override void OnScreenSpawn()
	{
		BaseGameInstance.AchievementUpdated += AchievementUpdated;
		BaseGameInstance.ChallengeUpdated += ChallengeUpdated;
	}
	
	public override void OnDespawn()
	{
		BaseGameInstance.AchievementUpdated -= AchievementUpdated;
		BaseGameInstance.ChallengeUpdated -= ChallengeUpdated;
	}
	#endregion
	
	#region Public Methods
	public void AchievementUpdated(int id, int score)
	{
		AchievementEntry achievementEntry = JsonManager.GetEntry<AchievementEntry>(id);

		// Only an exact match triggers a notification. A score that jumps past the target, for
		// example from 8 to 12 with a target of 10, queues nothing.
		if (score == achievementEntry.targetScore)
		{
			ElementNotificationAchievementEntry notification = new ElementNotificationAchievementEntry();
			notification.image_icon = achievementEntry.icon;
			notification.title = achievementEntry.title;
			notification.text_description = achievementEntry.completeDescription;
			
			pendingNotifications.Add(notification);
		}
	}
	
	public void ChallengeUpdated(int id, int score)
	{
		ChallengeEntry achievementEntry = JsonManager.GetEntry<ChallengeEntry>(id);

		if (score == achievementEntry.targetScore)
		{
			ElementNotificationChallengeEntry notification = new ElementNotificationChallengeEntry();
			notification.image_icon = achievementEntry.icon;
			notification.title = achievementEntry.title;
			notification.text_description = achievementEntry.completeDescription;
			
			pendingNotifications.Add(notification);
		}
	}
	
	public override void PoolUpdate()
	{
		// Spawning happens here rather than in the event handlers, so at most one new popup
		// appears per update, and only after the previous one is gone.
		if (activeNotification.gameObject == null && pendingNotifications.Count > 0)
		{
			activeNotification = pendingNotifications[0].SpawnPrefab();
			
			activeNotification.transform.parent = anchor_bottomCenter.transform;
			// Resets the position relative to the anchor so the popup sits exactly on the
			// bottom-center point.
			activeNotification.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
			
			pendingNotifications.RemoveAt(0);
		}
	}
	#endregion
}
