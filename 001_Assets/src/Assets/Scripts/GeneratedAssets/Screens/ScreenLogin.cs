/*
 * Login screen that hides the preloader, clears the username field and wires three buttons. Two of
 * them register the typed name, along with choices read from static fields of earlier setup
 * screens, and then allow level switching. The third moves to the device sync screen. Handlers are
 * attached on spawn and removed on despawn, so a reused pooled screen does not pile up duplicate
 * subscriptions.
 */
using UnityEngine;

using System.Collections.Generic;

[AddComponentMenu("")]
public class ScreenLogin : ScreenHelpBase
{
	public QUALARAButton button_doLogin;
	public QUALARAButton button_facebook;
	public QUALARAButton button_linkToExisting;
	
	public QUALARATextInputField input_username;
	
	#region Public ScreenHelpBase Overrides
	public override void OnScreenSpawn()
	{
		base.OnScreenSpawn();
		
		if (Preloader.instance != null)
		{
			Preloader.instance.Deactivate();
		}
		
		input_username.SetText(string.Empty);
		
		button_doLogin.clickCallback += ClickNonFacebook;
		button_facebook.clickCallback += ClickFacebook;
		button_linkToExisting.clickCallback += LinkToExisting;
	}
	
	public override void OnDespawn()
	{
		base.OnDespawn();
		
		button_doLogin.clickCallback -= ClickNonFacebook;
		button_facebook.clickCallback -= ClickFacebook;
		button_linkToExisting.clickCallback -= LinkToExisting;
	}
	#endregion
	
	#region Private Methods
	/// <summary>
	/// Builds the string map sent with registration. Each value is the ToString of a static
	/// selection, so the keys are fixed and the values are whatever those screens last stored.
	/// </summary>
	private Dictionary<string, string> GetInitializationData()
	{
		Dictionary<string, string> ret = new Dictionary<string, string>();
		
		// ScreenCharacterSelect
		ret["BuildType"] = ScreenCharacterSelect.build_type.ToString();
		ret["DefaultItemType"] = ScreenCharacterSelect.default_item_type.ToString();
		
		// ScreenCountrySelect
		ret["CountryId"] = ScreenCountrySelect.country_id.ToString();
		
		// ScreenSkiierOrSnowboarder
		ret["IsSkier"] = ScreenSkiierOrSnowboarder.skier.ToString();
		
		return ret;
	}
	
	private void ClickNonFacebook()
	{
		// A null or empty name opens the bad-username dialog and skips both registration and level
		// switching.
		if (string.IsNullOrEmpty(input_username.GetText()))
		{
			Dialog.DoDialog(GlobalDialogData.instance.LoginBadUsernameDialog);
		}
		else
		{
			LoginManager.RegisterSimple(input_username.GetText(), GetInitializationData());
            
            LevelManager.AllowSwitching();
        }
	}
	
	private void ClickFacebook()
	{
		if (string.IsNullOrEmpty(input_username.GetText()))
		{
			Dialog.DoDialog(GlobalDialogData.instance.LoginBadUsernameDialog);
		}
		else
		{
			// Same as the plain path but through the Facebook registration call, with an empty
			// string as its second argument.
			LoginManager.RegisterFacebook(input_username.GetText(), string.Empty, GetInitializationData());
            
            LevelManager.AllowSwitching();
		}
	}
	
	private void LinkToExisting()
	{
		ScreenStack.ChangeScreen<ScreenSyncToThisDevice>();
	}
	#endregion
}
