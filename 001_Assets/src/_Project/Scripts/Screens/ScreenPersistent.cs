/*
 * Draws the persistent header: name, level bar, currencies, rank, league trophy bar and profile
 * portrait. On spawn it stops the main-menu music loop and hooks FillOutProfile, through
 * SecureProfileDataUpdated, to profile and inventory refresh events. It also hooks RefreshImage to
 * Facebook image loads and wires help buttons that push help screens onto the back stack.
 * OnDespawn removes each of these hooks. While SetUpdatesEnabled(false) is in force, values
 * written through SetCash, SetDiamonds and SetTickets stay on screen; re-enabling redraws
 * everything from the profile. The static portrait helpers pick a Facebook picture first, then the
 * head item's icon, then a default.
 */
using SharedGameData;
using UnityEngine;

[AddComponentMenu("")]
public class ScreenPersistent : PoolScreen
{
	public QUALARAButton button_back;

	public QUALARAProgressBar levelBar;

	public QUALARAButton button_diamonds;

	public QUALARAButton button_cash;

	public QUALARAButton button_tickets;

	public QUALARAButton button_experience;

	public QUALARAButton button_trophyBronze;

	public QUALARAButton button_trophySilver;

	public QUALARAButton button_trophyGold;

	public QUALARAProgressBar trophyBarBronze;

	public QUALARAProgressBar trophyBarSilver;

	public QUALARAProgressBar trophyBarGold;

	public QUALARAButton button_HelpPersistent;

	public GameObject qualaraPersistentPanel;

	public QUALARAText text_username;

	public QUALARAText text_coins;

	public QUALARAText text_tickets;

	public QUALARAText text_rankvalue;

	public QUALARAText text_ranklevel;

	public QUALARAText text_level;

	public QUALARAText text_diamonds;

	public QUALARAText text_trophies;

	public QUALARAText text_rank;

	public QUALARAImage image_profile;

	/// <summary>
	/// When false, FillOutProfile returns without touching any label, bar or portrait.
	/// </summary>
	private bool updatesEnabled = true;

	public static ScreenPersistent instance => Singleton<ScreenPersistent>.instance;

	public override void OnScreenSpawn()
	{
		if ((Object)MainMenuMusicManager.instance != (Object)null)
		{
			MainMenuMusicManager.instance.musicPlaying = false;
			MainMenuMusicManager.instance.resetMusicLoop();
		}
		Game.MySecureProfileUpdated += SecureProfileDataUpdated;
		InventoryManager.RefreshSuccess += SecureProfileDataUpdated;
		FacebookProfileManager.ImageLoadSuccess += RefreshImage;
		FillOutProfile();
		button_back.clickCallback += GoBack;
		button_diamonds.clickCallback += DiamondClicked;
		button_cash.clickCallback += CashClicked;
		button_tickets.clickCallback += TicketsClicked;
		button_experience.clickCallback += ViewProfile;
		button_trophyBronze.clickCallback += ViewProfile;
		button_trophySilver.clickCallback += ViewProfile;
		button_trophyGold.clickCallback += ViewProfile;
		button_HelpPersistent.clickCallback += HelpPersistent;
		// The back button's visibility follows ScreenStack.CanGoBack each time the stack raises
		// UpdateBackButton.
		ScreenStack.UpdateBackButton += ToggleBackButton;
	}

	public override void OnDespawn()
	{
		Game.MySecureProfileUpdated -= SecureProfileDataUpdated;
		InventoryManager.RefreshSuccess -= SecureProfileDataUpdated;
		FacebookProfileManager.ImageLoadSuccess -= RefreshImage;
		button_back.clickCallback -= GoBack;
		button_diamonds.clickCallback -= DiamondClicked;
		button_cash.clickCallback -= CashClicked;
		button_HelpPersistent.clickCallback -= HelpPersistent;
		button_tickets.clickCallback -= TicketsClicked;
		button_experience.clickCallback -= ViewProfile;
		button_trophyBronze.clickCallback -= ViewProfile;
		button_trophySilver.clickCallback -= ViewProfile;
		button_trophyGold.clickCallback -= ViewProfile;
		ScreenStack.UpdateBackButton -= ToggleBackButton;
	}

	private void SecureProfileDataUpdated()
	{
		FillOutProfile();
	}

	private void HelpPersistent()
	{
		ScreenStack.ChangeScreen<ScreenHelpPersistent>(addToBackStack: true);
	}

	/// <summary>
	/// Writes the value straight into the label without reading the profile; the next
	/// FillOutProfile overwrites it unless updates are disabled.
	/// </summary>
	public void SetTickets(int tickets)
	{
		text_tickets.SetUnlocalizedText(tickets.ToString());
	}

	public void SetDiamonds(int diamonds)
	{
		text_diamonds.SetUnlocalizedText(diamonds.ToString());
	}

	public void SetCash(int cash)
	{
		text_coins.SetUnlocalizedText(cash.ToString());
	}

	public void SetUpdatesEnabled(bool enabled)
	{
		updatesEnabled = enabled;
		if (updatesEnabled)
		{
			FillOutProfile();
		}
	}

	public void FillOutProfile()
	{
		if (!updatesEnabled)
		{
			return;
		}
		// Shows placeholder values while the game, profile or settings are not loaded yet, with
		// only the bronze trophy bar visible.
		if ((Object)BaseGame.instance == (Object)null || BaseGame.MySecureProfileData == null || BaseGame.GameSettings == null)
		{
			text_username.SetUnlocalizedText("Name");
			text_level.SetUnlocalizedText("1");
			text_diamonds.SetUnlocalizedText("0");
			text_tickets.SetUnlocalizedText("0");
			text_coins.SetUnlocalizedText("0");
			text_rankvalue.SetUnlocalizedText("0");
			text_ranklevel.SetUnlocalizedText("III");
			levelBar.SetProgress(0f);
			((Component)trophyBarBronze).gameObject.SetActive(value: true);
			((Component)trophyBarSilver).gameObject.SetActive(value: false);
			((Component)trophyBarGold).gameObject.SetActive(value: false);
			trophyBarBronze.SetProgress(0f);
			trophyBarSilver.SetProgress(0f);
			trophyBarGold.SetProgress(0f);
		}
		else
		{
			text_username.SetUnlocalizedText(BaseGame.MyUserName);
			text_level.SetUnlocalizedText(Game.CurrentLevel.ToString());
			text_diamonds.SetUnlocalizedText(BaseGame.MyCoins.ToString());
			// The profile computes the ticket count, with the free daily ticket setting passed in.
			text_tickets.SetUnlocalizedText(BaseGame.MySecureProfileData.GetTickets(BaseGame.GameSettings.freeDailyTickets).ToString());
			text_coins.SetUnlocalizedText(BaseGame.MySecureProfileData.cash.ToString());
			text_rankvalue.SetUnlocalizedText(((int)BaseGame.MySecureProfileData.elo).ToString());
			text_ranklevel.SetText((ManagedEntryRefStruct)Game.CurrentShortLeagueName);
			// A next-level threshold that is not above the previous one fills the bar, instead of
			// dividing by a zero or negative span.
			if (Game.ExperienceForNextLevel <= Game.ExperienceForPreviousLevel)
			{
				levelBar.SetProgress(1f);
			}
			else
			{
				// Progress within the current level is divided as floats. With thresholds 100 and
				// 300 and 250 XP, it is 150 / 200 = 0.75.
				float num = (float)(BaseGame.MyXP - Game.ExperienceForPreviousLevel) / (float)(Game.ExperienceForNextLevel - Game.ExperienceForPreviousLevel);
				GeneratedPlugin.DebugLog("Exp to next level = " + Game.ExperienceForNextLevel + " current xp = " + BaseGame.MyXP + " ratio: " + num);
				levelBar.SetProgress(num);
			}
			// Only the trophy button and bar matching the league tier (Bronze, Silver or Gold)
			// stay visible; any other tier hides all six.
			LeagueMajorComponent leagueMajorComponent = Game.GetLeagueMajorComponent(Game.CurrentLeague);
			((Component)button_trophyBronze).gameObject.SetActive(leagueMajorComponent == LeagueMajorComponent.Bronze);
			((Component)button_trophySilver).gameObject.SetActive(leagueMajorComponent == LeagueMajorComponent.Silver);
			((Component)button_trophyGold).gameObject.SetActive(leagueMajorComponent == LeagueMajorComponent.Gold);
			((Component)trophyBarBronze).gameObject.SetActive(leagueMajorComponent == LeagueMajorComponent.Bronze);
			((Component)trophyBarSilver).gameObject.SetActive(leagueMajorComponent == LeagueMajorComponent.Silver);
			((Component)trophyBarGold).gameObject.SetActive(leagueMajorComponent == LeagueMajorComponent.Gold);
			// Uses the same span scheme as the level bar. An elo of 1150 between 1000 and 1200
			// gives 0.75, and all three bars are set so whichever one is visible is correct.
			if (Game.EloForNextLeague > Game.EloForPreviousLeague)
			{
				double num2 = (BaseGame.MySecureProfileData.elo - Game.EloForPreviousLeague) / (Game.EloForNextLeague - Game.EloForPreviousLeague);
				trophyBarBronze.SetProgress((float)num2);
				trophyBarSilver.SetProgress((float)num2);
				trophyBarGold.SetProgress((float)num2);
			}
			else
			{
				trophyBarBronze.SetProgress(1f);
				trophyBarSilver.SetProgress(1f);
				trophyBarGold.SetProgress(1f);
			}
		}
		// Passing null makes RefreshProfilePicture skip its id check, so the portrait is redrawn
		// on every fill.
		RefreshImage(null);
	}

	/// <summary>
	/// Handles Facebook image loads by passing on the loaded profile, so only a picture whose id
	/// matches the player's is applied.
	/// </summary>
	private void RefreshImage(FacebookProfile profile)
	{
		RefreshMyProfilePicture(image_profile, profile);
	}

	/// <summary>
	/// With no game or profile loaded, an empty id and item 0 lead straight to the default
	/// portrait.
	/// </summary>
	public static QUALARATextureAsset GetMyProfilePicture()
	{
		if ((Object)BaseGame.instance != (Object)null && BaseGame.MySecureProfileData != null)
		{
			return GetProfilePicture(BaseGame.MySecureProfileData.facebookId, BaseGame.MySecureProfileData.displayName, BaseGame.MySecureProfileData.GetEquipment(SkinSlot.Head));
		}
		return GetProfilePicture(string.Empty, string.Empty, 0);
	}

	/// <summary>
	/// If the Facebook profile has no image yet, a load is started and this call still falls back
	/// to the item icon or the default. The picture therefore has to be refreshed again once the
	/// load completes, which the ImageLoadSuccess subscription does for the header.
	/// </summary>
	public static QUALARATextureAsset GetProfilePicture(string facebookId, string displayName, int faceItem)
	{
		if (!string.IsNullOrEmpty(facebookId))
		{
			FacebookProfile profile = FacebookProfileManager.GetProfile(facebookId, displayName);
			if (profile != null)
			{
				if ((Object)profile.loadedImage != (Object)null)
				{
					return profile.loadedImage;
				}
				FacebookProfileManager.LoadImage(profile);
			}
		}
		if (faceItem != 0)
		{
			ItemEntry entry = JsonManager.GetEntry<ItemEntry>(faceItem);
			// A missing entry, an empty icon string or an icon that resolves to no texture all
			// fall through to the default portrait.
			if (entry != null && !string.IsNullOrEmpty((string)entry.icon))
			{
				QUALARATextureAsset uITextureAsset = entry.icon.Get<QUALARATextureAsset>();
				if ((Object)uITextureAsset != (Object)null)
				{
					return uITextureAsset;
				}
			}
		}
		return GlobalOptions.instance.defaultPortrait.Get<QUALARATextureAsset>();
	}

	public static void RefreshMyProfilePicture(QUALARAImage field, FacebookProfile profile)
	{
		if ((Object)BaseGame.instance != (Object)null && BaseGame.MySecureProfileData != null)
		{
			RefreshProfilePicture(field, profile, BaseGame.MySecureProfileData.facebookId, BaseGame.MySecureProfileData.displayName, BaseGame.MySecureProfileData.GetEquipment(SkinSlot.Head));
		}
		else
		{
			RefreshProfilePicture(field, profile, string.Empty, string.Empty, 0);
		}
	}

	public static void RefreshProfilePicture(QUALARAImage field, FacebookProfile profile, string facebookId, string displayName, int faceItem)
	{
		// A non-null profile comes from an image-load event. It is ignored unless the given
		// Facebook id is non-empty and equals that profile's id, so another player's loaded image
		// never lands in this field.
		if (profile != null && (string.IsNullOrEmpty(facebookId) || profile.id != facebookId))
		{
			return;
		}
		field.SetImageTexture(GetProfilePicture(facebookId, displayName, faceItem));
	}

	private void ToggleBackButton()
	{
		((Component)button_back).gameObject.SetActive(ScreenStack.CanGoBack());
	}

	private void TicketsClicked()
	{
		ScreenStack.ChangeScreen<ScreenHelpTickets>(addToBackStack: true);
	}

	private void CashClicked()
	{
		ScreenStack.ChangeScreen<ScreenHelpCash>(addToBackStack: true);
	}

	private void DiamondClicked()
	{
		ScreenStack.ChangeScreen<ScreenHelpIce>(addToBackStack: true);
	}

	private void ViewProfile()
	{
	}

	private void UpdatePayVaultData()
	{
		text_coins.SetUnlocalizedText("$" + BaseGame.MyClient.PayVault.Coins);
		text_diamonds.SetUnlocalizedText(BaseGame.MyClient.PayVault.Count(GlobalOptions.instance.diamondItemEntry.id.ToString()).ToString());
	}

	private void GoBack()
	{
		ScreenStack.BackButtonClicked();
	}
}
