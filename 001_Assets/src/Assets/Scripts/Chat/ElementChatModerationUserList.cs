/*
 * Pooled list row that shows a username, toggles its highlight panel on each click and reports the
 * username to selectedCallback.
 */
using System;
using UnityEngine;

[JsonDataClass(true, true, true)]
public class ElementChatModerationUserList : PoolJson
{
	public QUALARAText text_username;
	public QUALARAButton button_select;
	public GameObject panel_selected;

	[JsonDataField, HideInInspector]
	public string username;
    
	[JsonDataField, HideInInspector]
	public Action<string> selectedCallback;

	public override void OnJsonSpawn()
	{
		text_username.SetUnlocalizedText(username, false);

		button_select.clickCallback += Select;

		panel_selected.SetActive(false);
	}
	
	public override void OnDespawn()
	{
		// Removing the handler here keeps a reused pooled row from firing Select twice per click.
		button_select.clickCallback -= Select;
		base.OnDespawn();
	}

	private void Select()
	{
		panel_selected.SetActive(!panel_selected.activeSelf);

		if (selectedCallback != null) selectedCallback(username);
	}
}
