/*
 * Declares one serializable wrapper per element entry collection, each deriving from JsonWrapper
 * and carrying its collection in a single public field named data. The classes hold no logic of
 * their own, so every wrapper has the same shape and differs only in the type of data. Adding a
 * new element collection means adding a matching wrapper here with the same field name.
 */
using System;
using SharedGameData;

/// <summary>
/// Each wrapper exposes the collection only through data, so any code that reads or writes one
/// wrapper can treat all of them alike.
/// </summary>
[Serializable]
public class ElementChatEntriesWrapper : JsonWrapper
{
	public ElementChatEntries data;
}

[Serializable]
public class ElementCountrySelectEntriesWrapper : JsonWrapper
{
	public ElementCountrySelectEntries data;
}

[Serializable]
public class ElementGameItemEntriesWrapper : JsonWrapper
{
	public ElementGameItemEntries data;
}

[Serializable]
public class ElementGameModeEntriesWrapper : JsonWrapper
{
	public ElementGameModeEntries data;
}

[Serializable]
public class ElementGoalsEntriesWrapper : JsonWrapper
{
	public ElementGoalsEntries data;
}

[Serializable]
public class ElementHeadingEntriesWrapper : JsonWrapper
{
	public ElementHeadingEntries data;
}

[Serializable]
public class ElementHelpEntriesWrapper : JsonWrapper
{
	public ElementHelpEntries data;
}

[Serializable]
public class ElementInboxAnnouncementEntriesWrapper : JsonWrapper
{
	public ElementInboxAnnouncementEntries data;
}

[Serializable]
public class ElementInboxMessage1EntriesWrapper : JsonWrapper
{
	public ElementInboxMessage1Entries data;
}

[Serializable]
public class ElementLeaderboardEntriesWrapper : JsonWrapper
{
	public ElementLeaderboardEntries data;
}

[Serializable]
public class ElementNotificationAchievementEntriesWrapper : JsonWrapper
{
	public ElementNotificationAchievementEntries data;
}

[Serializable]
public class ElementNotificationChallengeEntriesWrapper : JsonWrapper
{
	public ElementNotificationChallengeEntries data;
}

[Serializable]
public class ElementStoreClothesEntriesWrapper : JsonWrapper
{
	public ElementStoreClothesEntries data;
}

[Serializable]
public class ElementStoreCurrencyEntriesWrapper : JsonWrapper
{
	public ElementStoreCurrencyEntries data;
}

[Serializable]
public class ElementStoreHeadersEntriesWrapper : JsonWrapper
{
	public ElementStoreHeadersEntries data;
}

[Serializable]
public class ElementStoreSpacersEntriesWrapper : JsonWrapper
{
	public ElementStoreSpacersEntries data;
}

[Serializable]
public class ElementStoreTricksEntriesWrapper : JsonWrapper
{
	public ElementStoreTricksEntries data;
}

[Serializable]
public class ElementTournamentItemEntriesWrapper : JsonWrapper
{
	public ElementTournamentItemEntries data;
}

[Serializable]
public class ElementTrickEntriesWrapper : JsonWrapper
{
	public ElementTrickEntries data;
}

[Serializable]
public class ElementTrickListEntriesWrapper : JsonWrapper
{
	public ElementTrickListEntries data;
}

/// <summary>
/// Wraps the trick slot collection, whose OnSave sorts its entries by display name and then by id.
/// </summary>
[Serializable]
public class ElementTrickSlotEntriesWrapper : JsonWrapper
{
	public ElementTrickSlotEntries data;
}
