using UnityEngine;
using System;

[AddComponentMenu("")]
public class ScreenMainMenu : PoolScreen
{
	#region Public Properties
	[RequiredField]
	public Camera defaultCamera;
	[RequiredField]
	public QUALARAButton button_facebook;
	[RequiredField]
	public QUALARAButton button_MountainDescription;
	[RequiredField]
	public QUALARAButton button_inbox;
	public GameObject inbox_count;
	public QUALARAText text_inbox_count;
	[RequiredField]
	public QUALARAButton button_store;
	[RequiredField]
	public QUALARAButton button_profile;
	[RequiredField]
	public QUALARAButton button_tellalix;
	[RequiredField]
	public QUALARAButton button_options;
	[RequiredField]
	public QUALARAButton button_twitter;
	[RequiredField]
	public QUALARAButton button_compete;
	[RequiredField]
	public QUALARAButton button_practice;
	[RequiredField]
	public QUALARAButton button_help;
	
	public static ScreenMainMenu instance
	{
		get
		{
			return Singleton<ScreenMainMenu>.instance;
		}
	}
	
	#endregion
	
	#region PoolScreen Overrides
	public override void OnScreenSpawn()
	{
		if (HudCameraHolder.instance != null)
		{
			Camera.main.transform.position = HudCameraHolder.instance.mainMenuCamera.transform.position;
			Camera.main.transform.rotation = HudCameraHolder.instance.mainMenuCamera.transform.rotation;
			Camera.main.fieldOfView = HudCameraHolder.instance.mainMenuCamera.fieldOfView;
		}
		else
		{
			Camera.main.transform.position = defaultCamera.transform.position;
			Camera.main.transform.rotation = defaultCamera.transform.rotation;
		}
		
		button_facebook.clickCallback += Facebook;
		button_inbox.clickCallback += Inbox;
		button_store.clickCallback += Store;
		button_profile.clickCallback += Profile;
		button_options.clickCallback += Options;
		button_tellalix.clickCallback += TellalixLink;
		button_MountainDescription.clickCallback += MountainDescription;
		button_twitter.clickCallback += Twitter;
		button_compete.clickCallback += Compete;
		button_practice.clickCallback += Practice;
		button_help.clickCallback += HelpScreen;
        
        ScreenStack.SpawnPersistentScreen<ScreenTimeAndName>();
        
        MailManager.MailRefreshSuccess += MailUpdated;
		MailUpdated();

		UpdateFacebookButton();
	}
	
	public override void OnDespawn()
	{
		button_facebook.clickCallback -= Facebook;
		button_inbox.clickCallback -= Inbox;
		button_store.clickCallback -= Store;
		button_twitter.clickCallback -= Twitter;
		button_tellalix.clickCallback -= TellalixLink;
		button_MountainDescription.clickCallback -= MountainDescription;
		button_profile.clickCallback -= Profile;
		button_options.clickCallback -= Options;
		button_compete.clickCallback -= Compete;
		button_practice.clickCallback -= Practice;
		button_help.clickCallback -= HelpScreen;
        
        ScreenStack.DespawnPersistentScreen<ScreenTimeAndName>();
        MailManager.MailRefreshSuccess -= MailUpdated;
	}
	#endregion
	
	#region Private Mehods
	private void MailUpdated()
	{
		int unreadCount = 0;
		if (BaseGame.instance != null && BaseGame.MyPlayerObject != null)
		{
			DateTime lastRead = BaseGame.MyPlayerObject.GetDateTime("lastMailMessage", DateTime.MinValue);
			for (int i = 0; i < MailManager.Messages.Count; i++)
			{
				if (MailManager.Messages[i].SortDate > lastRead)
				{
					unreadCount++;
				}
			}
		}
		
		text_inbox_count.SetUnlocalizedText(unreadCount.ToString(), false);
		
		inbox_count.SetActive(unreadCount != 0);
	}
	
	private void UpdateFacebookButton()
	{
		SharedGameData.SecureProfileData secureProfileData = null;
		if (BaseGame.instance != null)
		{
			secureProfileData = BaseGame.MySecureProfileData;
		}
		
		UpdateFacebookButton(secureProfileData);
	}
	
	private void UpdateFacebookButton(SharedGameData.SecureProfileData secureProfileData)
	{
		// Don't show the facebook button if already logged in *and* the user id matches the current secure profile
		button_facebook.gameObject.SetActive(!FacebookManager.IsLoggedIn || secureProfileData == null || string.IsNullOrEmpty(BaseGame.MySecureProfileData.facebookId) || FacebookManager.UserId != BaseGame.MySecureProfileData.facebookId);
	}
	
	private void Facebook()
	{
		if (!FacebookManager.IsLoggedIn)
		{
			FacebookManager.LogIn(string.Empty, () =>
				{
					LinkToFacebook();
				},
				() =>
				{
					GeneratedPlugin.DebugLogWarning("Facebook login cancelled or unknown error.");
				});
		}
		else
		{
			LinkToFacebook();
		}
		
		UpdateFacebookButton();
	}
	
	private void LinkToFacebook()
	{
		if (BaseGame.instance == null || BaseGame.MySecureProfileData == null || string.IsNullOrEmpty(BaseGame.MySecureProfileData.facebookId))
		{
			return;
		}
		
		if (BaseGame.MySecureProfileData.facebookId == FacebookManager.UserId)
        {
            GeneratedPlugin.DebugLog("Already logged into facebook with same user id; refreshing.");
            
			Game.InitializeFacebook();
            
			UpdateFacebookButton();
			
			LoginManager.LastAccountType = LoginType.Facebook;
            
            return;
        }
		
		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Facebook_LinkingProgress);
		
		LobbyManager.Send((PlayerIOClient.Message message) =>
			{
				ProcessFacebookMessage(message);
			}, () =>
			{
                GeneratedPlugin.DebugLogError("Could not set facebook id.");
				
				FacebookError();
			}, "SetFacebookId", new object[]{FacebookManager.AccessToken});
		
		UpdateFacebookButton();
	}
	
	private void ProcessFacebookMessage(PlayerIOClient.Message message)
	{
		switch (message.Type)
		{
			case "FacebookIdUpdated":
				
				Game.InitializeFacebook();
				
				if (BaseGame.instance != null && BaseGame.MySecureProfileData != null)
				{
					BaseGame.MySecureProfileData.facebookId = message.GetString(0);
					
					LoginManager.LastAccountType = LoginType.Facebook;
					
					SecureProfileDataManager.GetSecureProfileData((id, profile) =>
						{
							BaseScreenProgressIndicator.Hide();
							
							UpdateFacebookButton(profile);
						}, (error) =>
						{
							BaseScreenProgressIndicator.Hide();
							
							UpdateFacebookButton();
						});
				}
				else
				{
					BaseScreenProgressIndicator.Hide();
				}
				break;
			case "FacebookIdAlreadySet":
				
				Dialog.DoDialog(GlobalDialogData.instance.FacebookAlreadySetDialog);
				break;
			default:
				GeneratedPlugin.DebugLogError("Unrecognized facebook reply message type: " + message.Type);
				
				FacebookError();
				break;
		}
		
		UpdateFacebookButton();
	}
	
	private void FacebookError()
	{
		Dialog.DoDialog(GlobalDialogData.instance.FacebookLinkingErrorDialog);
		
		UpdateFacebookButton();
	}
	
	private void Inbox()
	{
		ScreenStack.ChangeScreen<ScreenInbox>();
	}
	
	private void TellalixLink()
	{
		Dialog.DoDialog(GlobalDialogData.instance.TellalixLink, TellalixLinkCancel, TellalixLinkAccept);
	}
	
	private void TellalixLinkCancel()
	{
		// do nothing
	}
	
	private void TellalixLinkAccept()
	{
		LocalizedStringEntry entry = GlobalLocalizedStringData.instance.MainMenu_UrlLink.Get<LocalizedStringEntry>();
		
		if (entry != null)
		{
			string url = entry.GetLocalizedString();
			if (!string.IsNullOrEmpty(url))
			{
				Application.OpenURL(url);
			}
		}
	}
	
	private void MountainDescription()
	{
		ScreenStack.ChangeScreen<ScreenMountainDescription>();
	}
	
	private void Options()
	{
		ScreenStack.ChangeScreen<ScreenOptions>();
	}
	
	private void Twitter()
	{
	}
	
	private void Store()
	{
		ScreenStack.ChangeScreen<ScreenStoreCategories>();
	}
	
	private void Profile()
	{
		ScreenStack.ChangeScreen<ScreenProfile>();
		
		ScreenPersistent.instance.qualaraPersistentPanel.SetActive(true);
	}
	
	private void Compete()
	{
		ScreenStack.ChangeScreen<ScreenCompete>();
	}
	
	private void Practice()
	{
		ScreenStack.ChangeScreen<ScreenPractice>();
	}
	
	private void HelpScreen()
	{
		ScreenStack.ChangeScreen<ScreenHelp>();
	}
	#endregion
}
