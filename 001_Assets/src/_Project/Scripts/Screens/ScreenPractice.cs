/*
 * Drives the practice screen: it shows the player's best run time, a three-row ranking of the
 * mountain's professionals with the player placed among them, and the green, blue and black
 * collectible tallies. OnScreenSpawn hooks up the three buttons and the
 * LevelManager.MountainUpdated event, then fills every display once. MountainUpdated repeats that
 * same refresh whenever the mountain changes. OnDespawn removes exactly the handlers OnScreenSpawn
 * added, so the two calls must stay paired. The two static helpers read only global managers and
 * the widgets passed in, so they can fill other screens' widgets too.
 */
using System;
using SharedGameData;
using UnityEngine;
using Object = UnityEngine.Object;

[AddComponentMenu("")]
public class ScreenPractice : ScreenLevelDisplay
{
	[RequiredField]
	public QUALARAButton button_practice;

	public QUALARAButton button_HelpCollectibles;

	public QUALARAButton button_HelpRaceThePros;

	public QUALARAText bestTime;

	public QUALARAText greenCoins;

	public QUALARAText blueCoins;

	public QUALARAText blackCoins;

	public QUALARAText playerName1;

	public QUALARAText playerName2;

	public QUALARAText playerName3;

	public QUALARAText playerScore1;

	public QUALARAText playerScore2;

	public QUALARAText playerScore3;

	public QUALARAImage playerIcon1;

	public QUALARAImage playerIcon2;

	public QUALARAImage playerIcon3;

	private TimeSpan oldRaceTime;

	private TimeSpan playerBestTime;

	public override void OnScreenSpawn()
	{
		button_practice.clickCallback += Practice;
		button_HelpCollectibles.clickCallback += OnHelpCollectibles;
		button_HelpRaceThePros.clickCallback += OnHelpRaceThePros;
		LevelManager.MountainUpdated += MountainUpdated;
		UpdateProfessionals();
		UpdateCollectibleCounts(greenCoins, blueCoins, blackCoins, ignoreCurrent: true, LevelManager.MountainTime.Date);
		updateHighScore();
	}

	public override void OnDespawn()
	{
		button_practice.clickCallback -= Practice;
		button_HelpCollectibles.clickCallback -= OnHelpCollectibles;
		button_HelpRaceThePros.clickCallback -= OnHelpRaceThePros;
		LevelManager.MountainUpdated -= MountainUpdated;
	}

	private void UpdateProfessionals()
	{
		// With no stored high score, TimeSpan.MaxValue is used as the player's time, both for
		// ranking and for display.
		if (!PracticeManager.TryGetCurrentHighScore(out var runTime))
		{
			runTime = TimeSpan.MaxValue;
		}
		// Index 0 fills the third-row widgets and index 2 the first row, so rows are filled
		// bottom-up.
		UpdateProfessional(runTime, 0, playerName3, playerScore3, playerIcon3);
		UpdateProfessional(runTime, 1, playerName2, playerScore2, playerIcon2);
		UpdateProfessional(runTime, 2, playerName1, playerScore1, playerIcon1);
	}

	private void updateHighScore()
	{
		if (LevelManager.Mountain == null)
		{
			return;
		}
		if (!PracticeManager.TryGetCurrentHighScore(out var runTime))
		{
			runTime = TimeSpan.MaxValue;
		}
		// The time is shown without localization, formatted by UIUtils.runTimeString.
		bestTime.SetUnlocalizedText(UIUtils.runTimeString(runTime));
	}

	public static void UpdateProfessional(TimeSpan currentPlayerTime, int i, QUALARAText playerName, QUALARAText playerScore, QUALARAImage playerIcon)
	{
		if (LevelManager.Mountain == null)
		{
			return;
		}
		string text = string.Empty;
		QUALARATextureAsset profileTexture = null;
		// Outside a running BaseGame, the player's row gets an empty name and a null picture.
		if ((Object)BaseGame.instance != (Object)null)
		{
			text = BaseGame.MyUserName;
			profileTexture = ScreenPersistent.GetMyProfilePicture();
		}
		// num is the ranking index the player occupies. Example: if CountProsBeaten returns 2, num
		// is 1, so index 0 shows professional 1, index 1 shows the player and index 2 shows
		// professional 2. If it returns 0, num is -1, so no index matches the player and each
		// index shows the professional with the same index.
		int num = RaceManager.CountProsBeaten(currentPlayerTime) - 1;
		if (i == num)
		{
			playerName.SetUnlocalizedText(text);
			playerScore.SetUnlocalizedText(UIUtils.runTimeString(currentPlayerTime));
			playerIcon.SetImageTexture(profileTexture);
			return;
		}
		// Indexes below the player's slot move up by one, skipping a professional so the player's
		// row takes its place.
		if (i < num)
		{
			i++;
		}
		// When the mountain has too few professionals for this index, the row's widgets are left
		// as they were.
		if (LevelManager.Mountain.professionals.Length <= i)
		{
			return;
		}
		ProfessionalEntry professionalEntry = LevelManager.Mountain.professionals[i].Get<ProfessionalEntry>();
		if (professionalEntry != null)
		{
			playerName.SetText((ManagedEntryRefStruct)professionalEntry.characterName);
			playerScore.SetUnlocalizedText(UIUtils.runTimeString(professionalEntry.raceTimeSeconds));
			QUALARATextureAsset qualaRaTextureAsset = professionalEntry.portrait.Get<QUALARATextureAsset>();
			// Without a portrait texture, the previous icon stays in place.
			if ((Object)qualaRaTextureAsset != (Object)null)
			{
				playerIcon.SetImageTexture(qualaRaTextureAsset);
			}
		}
	}

	public static void UpdateCollectibleCounts(QUALARAText greenCoins, QUALARAText blueCoins, QUALARAText blackCoins, bool ignoreCurrent, DateTime date)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		// Saved progress counts only when its collectibles start date equals the given date;
		// otherwise collected counts start at zero.
		if ((Object)BaseGame.instance != (Object)null && BaseGame.MySecureProfileData != null && BaseGame.MySecureProfileData.collectibles.startDate == date)
		{
			CollectibleData collectibles = BaseGame.MySecureProfileData.collectibles;
			for (int i = 0; i < collectibles.groups.Count; i++)
			{
				CollectibleGroupState collectibleGroupState = collectibles.groups[i];
				switch (collectibleGroupState.groupType)
				{
				case CollectibleType.green:
					num += collectibleGroupState.idsCollected.Count;
					break;
				case CollectibleType.blue:
					num2 += collectibleGroupState.idsCollected.Count;
					break;
				case CollectibleType.black:
					num3 += collectibleGroupState.idsCollected.Count;
					break;
				}
			}
		}
		// Unless ignoreCurrent is set, counts from the live CollectibleManager data are added on
		// top of the saved ones.
		if (!ignoreCurrent && (Object)CollectibleManager.instance != (Object)null && CollectibleManager.instance.collectibleData != null)
		{
			for (int j = 0; j < CollectibleManager.instance.collectibleData.groups.Count; j++)
			{
				CollectibleGroupState collectibleGroupState2 = CollectibleManager.instance.collectibleData.groups[j];
				switch (collectibleGroupState2.groupType)
				{
				case CollectibleType.green:
					num += collectibleGroupState2.idsCollected.Count;
					break;
				case CollectibleType.blue:
					num2 += collectibleGroupState2.idsCollected.Count;
					break;
				case CollectibleType.black:
					num3 += collectibleGroupState2.idsCollected.Count;
					break;
				}
			}
		}
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		if ((Object)CollectibleManager.instance != (Object)null && CollectibleManager.instance.groups != null)
		{
			for (int k = 0; k < CollectibleManager.instance.groups.Count; k++)
			{
				CollectibleManager.CollectibleGroup collectibleGroup = CollectibleManager.instance.groups[k];
				switch (collectibleGroup.collectibleType)
				{
				case CollectibleType.green:
					num4 += collectibleGroup.collectibleCount;
					break;
				case CollectibleType.blue:
					num5 += collectibleGroup.collectibleCount;
					break;
				case CollectibleType.black:
					num6 += collectibleGroup.collectibleCount;
					break;
				}
			}
		}
		// Each total is raised to at least the collected count, so the display never shows
		// something like 5/3. With both at zero the counts are equal, and the Perfect text is
		// shown.
		num4 = Mathf.Max(num, num4);
		num5 = Mathf.Max(num2, num5);
		num6 = Mathf.Max(num3, num6);
		if ((Object)greenCoins != (Object)null)
		{
			// When everything of a colour is collected, the localized Perfect string replaces the
			// "collected/total" text.
			if (num == num4)
			{
				greenCoins.SetText((ManagedEntryRefStruct)GlobalLocalizedStringData.instance.TrickHud_Perfect);
			}
			else
			{
				greenCoins.SetUnlocalizedText(num + "/" + num4);
			}
			if (num2 == num5)
			{
				blueCoins.SetText((ManagedEntryRefStruct)GlobalLocalizedStringData.instance.TrickHud_Perfect);
			}
			else
			{
				blueCoins.SetUnlocalizedText(num2 + "/" + num5);
			}
			if (num3 == num6)
			{
				blackCoins.SetText((ManagedEntryRefStruct)GlobalLocalizedStringData.instance.TrickHud_Perfect);
			}
			else
			{
				blackCoins.SetUnlocalizedText(num3 + "/" + num6);
			}
		}
	}

	private void MountainUpdated()
	{
		UpdateProfessionals();
		// ignoreCurrent is true here, as in OnScreenSpawn, so only saved progress for the current
		// mountain date is counted.
		UpdateCollectibleCounts(greenCoins, blueCoins, blackCoins, ignoreCurrent: true, LevelManager.MountainTime.Date);
		updateHighScore();
	}

	private void Practice()
	{
		// Starts the level through LevelManager; this screen does no further work for it.
		LevelManager.StartLevel();
	}

	private void OnHelpCollectibles()
	{
		// addToBackStack lets the player return to this screen from the help screen.
		ScreenStack.ChangeScreen<ScreenHelpCollectibles>(addToBackStack: true);
	}

	private void OnHelpRaceThePros()
	{
		ScreenStack.ChangeScreen<ScreenHelpRaceThePros>(addToBackStack: true);
	}
}
