/*
 * Runs the options screen: it wires buttons and sliders on spawn and unwires them on despawn, so a
 * pooled screen that is reused does not stack duplicate handlers. The skier and boarder buttons
 * work as a two-way toggle. The button for the current mode is disabled, and clicking the other
 * one shows a progress indicator and asks EquipmentManager to switch. SwitchSuccess then reloads
 * the secure profile and re-reads isSkier to reset both buttons. The sliders write straight into
 * the sound and music managers while they are dragged.
 */
using PlayerIOClient;
using UnityEngine;

[AddComponentMenu("")]
public class ScreenOptions : PoolScreen
{
	public QUALARAButton button_logOut;

	public QUALARAButton button_back;

	public QUALARAButton boarder;

	public QUALARAButton skier;

	public QUALARAButton button_sync;

	public QUALARASlider sliderSound;

	public QUALARASlider sliderMusic;

	public override void OnScreenSpawn()
	{
		// The log-out button is optional in the prefab, so it is wired only when assigned.
		if ((Object)button_logOut != (Object)null)
		{
			button_logOut.clickCallback += LogOut;
		}
		button_back.clickCallback += Back;
		boarder.clickCallback += UseBoarder;
		skier.clickCallback += UseSkier;
		// The button for the mode already in use is disabled: a boarder (isSkier false) gets the
		// boarder button disabled and the skier button enabled.
		if (!BaseGame.MySecureProfileData.isSkier)
		{
			skier.SetDisabled(false);
			boarder.SetDisabled(true);
		}
		else
		{
			skier.SetDisabled(true);
			boarder.SetDisabled(false);
		}
		if ((Object)sliderSound != (Object)null)
		{
			// Each slider starts at the current volume, so opening the screen does not change it,
			// and the callback is attached only after that.
			sliderSound.SetScrollValue(SoundManager.GetSFXVolume());
			sliderSound.SetSlidingCallback(SoundSliding);
		}
		if ((Object)sliderMusic != (Object)null)
		{
			sliderMusic.SetScrollValue(MusicManager.MaxVolume);
			sliderMusic.SetSlidingCallback(MusicSliding);
		}
		button_sync.clickCallback += Sync;
	}

	public override void OnDespawn()
	{
		if ((Object)button_logOut != (Object)null)
		{
			button_logOut.clickCallback -= LogOut;
		}
		button_back.clickCallback -= Back;
		boarder.clickCallback -= UseBoarder;
		skier.clickCallback -= UseSkier;
		if ((Object)sliderSound != (Object)null)
		{
			sliderSound.SetSlidingCallback(null);
		}
		if ((Object)sliderMusic != (Object)null)
		{
			sliderMusic.SetSlidingCallback(null);
		}
		button_sync.clickCallback -= Sync;
	}

	private void LogOut()
	{
	}

	private void UseBoarder()
	{
		// A switch is sent only when the player is currently a skier, so clicking the mode already
		// in use does nothing.
		if (BaseGame.MySecureProfileData.isSkier)
		{
			BaseScreenProgressIndicator.Show((ManagedEntryRefStruct)GlobalLocalizedStringData.instance.MainMenu_Connecting);
			EquipmentManager.AttemptToggleIsSkier(SwitchSuccess, SwitchFailure);
		}
	}

	private void UseSkier()
	{
		if (!BaseGame.MySecureProfileData.isSkier)
		{
			BaseScreenProgressIndicator.Show((ManagedEntryRefStruct)GlobalLocalizedStringData.instance.MainMenu_Connecting);
			EquipmentManager.AttemptToggleIsSkier(SwitchSuccess, SwitchFailure);
		}
	}

	public void ToggleSkier()
	{
		BaseScreenProgressIndicator.Show((ManagedEntryRefStruct)GlobalLocalizedStringData.instance.MainMenu_Connecting);
	}

	private void Back()
	{
		ScreenStack.BackButtonClicked();
	}

	private void Sync()
	{
		ScreenStack.ChangeScreen<ScreenSyncOptions>(addToBackStack: true);
	}

	public void SwitchSuccess(Message message)
	{
		// The buttons are reset from BaseGame.MySecureProfileData after the fetch, not from the
		// profile argument, and the indicator is hidden on both success and failure.
		SecureProfileDataManager.GetSecureProfileData(delegate(string ID, SharedGameData.SecureProfileData profile)
		{
			BaseScreenProgressIndicator.Hide();
			if (!BaseGame.MySecureProfileData.isSkier)
			{
				skier.SetDisabled(false);
				boarder.SetDisabled(true);
			}
			else
			{
				skier.SetDisabled(true);
				boarder.SetDisabled(false);
			}
		}, delegate
		{
			BaseScreenProgressIndicator.Hide();
		});
	}

	public void SwitchFailure()
	{
		BaseScreenProgressIndicator.Hide();
		Dialog.DoDialog((ManagedEntryRefStruct)GlobalDialogData.instance.SwapIsSkierErrorDialog);
	}

	private void SoundSliding()
	{
		SoundManager.SetSFXVolume(sliderSound.GetScrollValue());
	}

	private void MusicSliding()
	{
		MusicManager.MaxVolume = sliderMusic.GetScrollValue();
	}
}
