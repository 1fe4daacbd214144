/*
 * Pooled inbox announcement row. Spawn shows the post date and shows the ClickHelp hint only when
 * LinkUrl resolves to a non-empty localized string. A tap opens a confirmation dialog, and its
 * accept path opens that link. The click handler added on spawn is removed on despawn.
 */
using System;
using PlayerIOClient;
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
[AddComponentMenu("")]
public class ElementInboxAnnouncement : PoolJson
{
	[JsonDataField][DateTimeField(dateOnly=true)]	[HideInInspector] public string PostDate;
	[JsonDataField][DateTimeField(dateOnly=true)]	[HideInInspector] public string ExpireDate;
	public QUALARAText Date;
	[JsonDataField] public QUALARAText Title;
	[JsonDataField] public QUALARAText Message;
	public QUALARAButton Button;
	[JsonDataField][RequireType(typeof(LocalizedStringEntry))] [HideInInspector] public ManagedEntryRef LinkUrl;
	public GameObject ClickHelp;

	public override void OnJsonSpawn()
	{
		DateTime postDateValue;
		// A PostDate that fails to parse leaves the date blank. "d" is the current culture's short
		// date pattern.
		if( DateTimeField.TryParse( PostDate, true, false, out postDateValue ) )
		{
			Date.SetUnlocalizedText( postDateValue.ToString( "d", LocaleManager.CurrentCulture ) );
		}
		else
		{
			Date.SetUnlocalizedText( String.Empty );
		}

		string linkUrl = null;
		LocalizedStringEntry linkUrlEntry = LinkUrl.Get<LocalizedStringEntry>();
		if( linkUrlEntry != null )
		{
			linkUrl = linkUrlEntry.GetLocalizedString();
		}

		ClickHelp.SetActive( !string.IsNullOrEmpty( linkUrl ) );


		Button.clickCallback += Click;
	}
	
	public override void OnDespawn()
	{
		Button.clickCallback -= Click;
	}
	
	void Click()
	{
		Dialog.DoDialog(GlobalDialogData.instance.TellalixLink, LinkCancel, LinkAccept);
	}
	
	private void LinkCancel()
	{
	}
	
	private void LinkAccept()
	{
		// The link is resolved again here rather than kept from spawn. A missing entry or an empty
		// string opens nothing.
		LocalizedStringEntry linkUrlEntry = LinkUrl.Get<LocalizedStringEntry>();
		if( linkUrlEntry != null )
		{
			string linkUrl = linkUrlEntry.GetLocalizedString();

			if( !string.IsNullOrEmpty( linkUrl ) )
			{
				Application.OpenURL( linkUrl );
			}
		}

	}
}
