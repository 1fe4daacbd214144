using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// The mountain of the day: the live rotation names a mountain for each day, whose level is loaded beside the main
// scene (the menu's backdrop and the slope of practice and competition rides). A first run rides the tutorial
// mountain. While a ride goes on the mountain stays; back at the menu it switches when the day changes.
public class LevelManager : MonoBehaviour
{
	public static LevelManager instance
	{
		get { return Singleton<LevelManager>.instance; }
	}

	public static MountainEntry Mountain;
	public static DateTime RaceStartTime;
	public static DateTime CurrentMountainDate;
	public static bool MountainLoaded;
	public static event Action MountainUpdated;

	// The root object of the loaded level, named after it.
	public GameObject currentLevelObjectParent;

	static bool switchingAllowed;
	bool loading;

	// Mountains change at the hour the free tickets do, 8am UTC.
	public static DateTime MountainTime
	{
		get { return SyncTime.UtcNow.AddHours(-8); }
	}

	public static void AllowSwitching()
	{
		switchingAllowed = true;
	}

	public static MountainEntry GetMountainForTime(DateTime time)
	{
		MountainRotationEntry rotation = null;
		DateTime rotationStart = DateTime.MinValue;
		Dictionary<int, MountainRotationEntry> rotations = JsonManager.GetManagedEntries<MountainRotationEntry>();
		if (rotations != null)
		{
			foreach (MountainRotationEntry entry in rotations.Values)
			{
				DateTime start;
				if (entry.live && DateTimeField.TryParse(entry.startDate, true, false, out start) && start <= time.Date && start >= rotationStart)
				{
					rotation = entry;
					rotationStart = start;
				}
			}
		}
		if (rotation == null)
		{
			return null;
		}
		return rotation.mountains[(time.Date - rotationStart).Days % rotation.mountains.Length].Get<MountainEntry>();
	}

	public static void StartLevel(bool competition = false)
	{
		switchingAllowed = false;
		MountainEntry mountain = Mountain ?? GetMountainForTime(MountainTime);
		if (BaseGame.instance != null && BaseGame.instance.firstRun)
		{
			mountain = GlobalOptions.instance.tutorialMountain.Get<MountainEntry>();
		}
		instance.StartCoroutine(instance.Ride(mountain, competition));
	}

	public void SwitchToMain()
	{
		AllowSwitching();
	}

	// Debug: another level in place of the loaded one, for the same mountain.
	public void SetLevel(string level)
	{
		StartCoroutine(Load(Mountain, level));
	}

	public void UnloadCurrentMountain()
	{
		if (currentLevelObjectParent != null)
		{
			Destroy(currentLevelObjectParent);
		}
		currentLevelObjectParent = null;
		Mountain = null;
		MountainLoaded = false;
	}

	void Update()
	{
		if (!switchingAllowed || loading)
		{
			return;
		}
		MountainEntry today = GetMountainForTime(MountainTime);
		if (today != null && (!MountainLoaded || Mountain == null || today.id != Mountain.id))
		{
			StartCoroutine(Load(today, today.rawLevelName));
		}
	}

	IEnumerator Ride(MountainEntry mountain, bool competition)
	{
		while (loading)
		{
			yield return null;
		}
		if (!MountainLoaded || Mountain == null || mountain.id != Mountain.id)
		{
			yield return StartCoroutine(Load(mountain, mountain.rawLevelName));
		}
		RaceStartTime = MountainTime;
		RaceManager.instance.inCompetition = competition;
		RaceManager.instance.StartGame();
	}

	IEnumerator Load(MountainEntry mountain, string level)
	{
		loading = true;
		UnloadCurrentMountain();
		// the race waits for StartLevel instead of starting as the level opens
		RaceManager.debugRunningFromLevel = false;
		yield return Util.LoadLevelAdditiveAsync(level);
		// the level's scripts start before its ride does
		yield return null;
		currentLevelObjectParent = GameObject.Find(level);
		Mountain = mountain;
		CurrentMountainDate = MountainTime.Date;
		MountainLoaded = true;
		loading = false;
		if (MountainUpdated != null)
		{
			MountainUpdated();
		}
	}
}
