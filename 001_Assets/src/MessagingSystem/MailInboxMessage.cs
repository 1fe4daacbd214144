using System;

// One inbox row: the data entry that spawns its element, and the date the inbox is sorted by (newest first).
public class MailInboxMessage
{
	public JsonToMonoEntry Entry { get; private set; }
	public DateTime SortDate { get; private set; }

	public MailInboxMessage(JsonToMonoEntry entry, DateTime sortDate)
	{
		Entry = entry;
		SortDate = sortDate;
	}
}
