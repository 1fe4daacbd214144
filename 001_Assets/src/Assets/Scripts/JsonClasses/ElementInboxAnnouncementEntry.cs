/*
 * Data entry for one inbox announcement that spawns the pooled ElementInboxAnnouncement prefab and
 * passes it the post and expiry dates as date-only strings. It resolves the title and message into
 * text and passes the link reference through. The wrapper sorts the saved entries by displayName
 * and id.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementInboxAnnouncementEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementInboxAnnouncement";
	public const int GeneratedHashCode = -881549935;

	[DateTimeField(dateOnly=true)]
	public string PostDate;
	[DateTimeField(dateOnly=true)]
	public string ExpireDate;
	[RequireType(typeof(LocalizedStringEntry))] 
	public ManagedEntryRef Title = 0;
	[RequireType(typeof(LocalizedStringEntry))] 
	public ManagedEntryRef Message = 0;
	[RequireType(typeof(LocalizedStringEntry))] 
	public ManagedEntryRef LinkUrl = 0;
	
	public override string GetPrefabName()
	{
		return prefabName;
	}
	
	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, Quaternion.identity, null);
	}
	
	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation=new Quaternion(), Transform parent=null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}
	
	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}
	
	public override void PopulatePrefab(GameObject go)
	{
		ElementInboxAnnouncement component = (ElementInboxAnnouncement)go.GetComponent(typeof(ElementInboxAnnouncement));

		// Dates are copied as strings, with no parsing or expiry check here.
		component.PostDate = PostDate;
		component.ExpireDate = ExpireDate;
		// Title and message are resolved now, each only if the prefab has that text, and an id of
		// 0 or below blanks it.
		if(component.Title != null)
		{
			if(Title.id<=0)
				component.Title.SetUnlocalizedText(string.Empty);
			else
				component.Title.SetText(Title.id);
		}
		if(component.Message != null)
		{
			if(Message.id<=0)
				component.Message.SetUnlocalizedText(string.Empty);
			else
				component.Message.SetText(Message.id);
		}
		// Unlike title and message, the link stays a string reference and is not turned into text
		// here.
		component.LinkUrl = LinkUrl;
	}
}

[Serializable]
[JsonDataWrapper]
public class ElementInboxAnnouncementEntries
{
	public ElementInboxAnnouncementEntry[] entries;

	public void OnSave()
	{
		if (entries!=null) { 
			Array.Sort<ElementInboxAnnouncementEntry>(entries, delegate(ElementInboxAnnouncementEntry a, ElementInboxAnnouncementEntry b) { 
				int compare = String.Compare(a.displayName, b.displayName);
				if(compare==0)
					compare=a.id.CompareTo(b.id);
				return compare;
			});
		}
	}
}
