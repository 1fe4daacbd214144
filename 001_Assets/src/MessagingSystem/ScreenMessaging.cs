/*
 * Inbox screen that lists the mail manager's messages, shows their count and a no-messages label,
 * and rebuilds the list whenever a mail refresh succeeds. It subscribes to the refresh events on
 * spawn, removes them on despawn, and starts periodic refreshing if the manager is not already
 * active.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenInbox : PoolScreen
{	
	public QUALARAButton redundantBack;
	
	public QUALARAText messageCount;
	public QUALARAList messageList;
	public QUALARAText noMessagesText;
	
	public ScreenInbox()
	{
	}
	
	public override void OnScreenSpawn()
	{	
		if(redundantBack != null)
		{
			redundantBack.clickCallback += GoBack;
		}
		
		MailManager.MailRefreshSuccess += SpawnMessages;
		MailManager.MailRefreshFailure += MailFail;
		
		// Fills the list at once from the messages already held, before any refresh finishes.
		SpawnMessages();
		
		if(!MailManager.IsActive)
			MailManager.RefreshOccasionally();
	}
	
	public override void OnDespawn()
	{
		if(redundantBack != null)
		{
			redundantBack.clickCallback -= GoBack;
		}
		
		MailManager.MailRefreshSuccess -= SpawnMessages;
		MailManager.MailRefreshFailure -= MailFail;
	}

	void SpawnMessages()
	{
		messageList.Clear();
		foreach(MailInboxMessage msg in MailManager.Messages)
		{
			messageList.AddListElement(msg.Entry.SpawnOrStubPrefab());
		}
		
		messageCount.SetUnlocalizedText(MailManager.Messages.Count.ToString());
		
		// Stores the first message's SortDate as the player's lastMailMessage and saves, but only
		// when it is newer than the stored value, which counts as DateTime.MinValue if unset.
		if(BaseGame.instance != null && BaseGame.MyPlayerObject != null && MailManager.Messages.Count > 0 && 
		   BaseGame.MyPlayerObject.GetDateTime("lastMailMessage", System.DateTime.MinValue) < MailManager.Messages[0].SortDate)
		{
			BaseGame.MyPlayerObject.Set("lastMailMessage", MailManager.Messages[0].SortDate);
			BaseGame.MyPlayerObject.Save();
		}

		noMessagesText.gameObject.SetActive(MailManager.Messages.Count == 0);
	}
	
	void GoBack()
	{
		ScreenStack.BackButtonClicked();
	}
	
	void MailFail()
	{
	}
}
