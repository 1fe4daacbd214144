using System;
using System.Collections.Generic;
using PlayerIOClient;

// The inbox: the player's competition results (array "competitionResults" of the BigDB player object)
// and the announcements of the game data that are posted and not yet expired, newest first.
public static class MailManager
{
	private static readonly TimeSpan refreshInterval = TimeSpan.FromMinutes(5);

	public static event Action MailRefreshSuccess;
	public static event Action MailRefreshFailure;

	public static List<MailInboxMessage> Messages = new List<MailInboxMessage>();
	public static bool IsActive { get; private set; }

	private static DateTime lastRefresh = DateTime.MinValue;

	public static void RefreshOccasionally()
	{
		if (DateTime.UtcNow - lastRefresh >= refreshInterval)
			Refresh();
	}

	public static void Refresh()
	{
		if (IsActive || BaseGame.MyClient == null) return;
		IsActive = true;
		BaseGame.MyClient.BigDB.LoadMyPlayerObject(
			delegate(DatabaseObject playerObject) {
				BaseGame.MyPlayerObject = playerObject;
				List<MailInboxMessage> messages = new List<MailInboxMessage>();
				DatabaseArray results = playerObject.GetArray("competitionResults");
				for (int i = 0; results != null && i < results.Count; i++) {
					ElementInboxMessage1Entry entry = new ElementInboxMessage1Entry();
					entry.competitionMessage = new CompetitionInboxMessage();
					entry.competitionMessage.bracket.Load(results.GetObject(i));
					messages.Add(new MailInboxMessage(entry, entry.competitionMessage.bracket.date));
				}
				Dictionary<int, ElementInboxAnnouncementEntry> announcements = JsonManager.GetManagedEntries<ElementInboxAnnouncementEntry>();
				if (announcements != null) {
					DateTime now = DateTime.UtcNow;
					foreach (ElementInboxAnnouncementEntry announcement in announcements.Values) {
						DateTime postDate, expireDate;
						if (!DateTimeField.TryParse(announcement.PostDate, true, false, out postDate) || postDate > now) continue;
						if (DateTimeField.TryParse(announcement.ExpireDate, true, false, out expireDate) && expireDate <= now) continue;
						messages.Add(new MailInboxMessage(announcement, postDate));
					}
				}
				messages.Sort((a, b) => b.SortDate.CompareTo(a.SortDate));
				Messages = messages;
				lastRefresh = DateTime.UtcNow;
				IsActive = false;
				if (MailRefreshSuccess != null) MailRefreshSuccess();
			},
			delegate(PlayerIOError error) {
				GeneratedPlugin.DebugLogError("Failed to refresh mail: " + error);
				IsActive = false;
				if (MailRefreshFailure != null) MailRefreshFailure();
			});
	}
}
