/*
 * Pooled notification whose spawn sets only the title, filling the Notification_Complete template
 * with the title entry. The description and icon widgets are not changed here.
 */
using SharedGameData;
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
public class ElementNotificationChallenge : PoolJson
{
	[JsonDataField][RequireType(typeof(LocalizedStringEntry))] public ManagedEntryRef title;

	public QUALARAText text_title;
	[JsonDataField] public QUALARAText text_description;
	[JsonDataField] public QUALARAImage image_icon;
	
	public override void OnJsonSpawn()
	{
		text_title.SetText( GlobalLocalizedStringData.instance.Notification_Complete, title );
	}
	
	public override void OnDespawn()
	{
	}
}
