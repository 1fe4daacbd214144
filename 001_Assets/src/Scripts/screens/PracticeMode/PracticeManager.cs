/*
 * Keeps a practice best time per day through a propose, confirm or revert cycle, and reports the
 * best time for a date. A proposed time waits in proposedLocalBestTime and moves to localBestTime
 * only on confirm, while revert drops it. UpdateHighScore rebuilds previousBest from the profile's
 * stored practice time and the confirmed local time, so it never counts a proposal that is still
 * waiting.
 */
using UnityEngine;
using System;
using SharedGameData;

public class PracticeManager : MonoBehaviour
{
	TimeSpan? previousBest;
	CompetitorBestTime localBestTime;
	CompetitorBestTime proposedLocalBestTime;
	
	public static PracticeManager instance
	{
		get
		{
			return Singleton<PracticeManager>.instance;
		}
	}
	
	public static void ProposeLocalBestTime(CompetitorBestTime bestTime)
	{
		if (instance == null) return;
		// A time replaces the stored one when none exists, its date differs, or it is faster; for
		// example, a stored 65s and a new 62s on the same date is staged, but 68s is not.
		if (instance.localBestTime == null || instance.localBestTime.date != bestTime.date || instance.localBestTime.raceTime > bestTime.raceTime)
		{
			if (instance.proposedLocalBestTime == null || instance.proposedLocalBestTime.date != bestTime.date || instance.proposedLocalBestTime.raceTime > bestTime.raceTime)
			{
				instance.proposedLocalBestTime = bestTime;
			}
		}
		UpdateHighScore(bestTime.date);
	}
	public static void ConfirmLocalBestTime()
	{
		if (instance == null) return;
		if (instance.proposedLocalBestTime != null)
		{
			if (instance.localBestTime == null || instance.localBestTime.date != instance.proposedLocalBestTime.date || instance.localBestTime.raceTime > instance.proposedLocalBestTime.raceTime)
			{
				instance.localBestTime = instance.proposedLocalBestTime;
			}
		}
		// Cleared even when the proposal did not beat localBestTime, so each proposal is confirmed
		// at most once.
		instance.proposedLocalBestTime = null;
	}
	public static void RevertLocalBestTime()
	{
		if (instance == null) return;
		instance.proposedLocalBestTime = null;
	}
	
	static void UpdateHighScore(DateTime date)
	{
		instance.previousBest = null;
		if (BaseGame.instance != null && BaseGame.MySecureProfileData != null && BaseGame.MySecureProfileData.prosBeatenDate == date)
		{
			instance.previousBest = BaseGame.MySecureProfileData.bestPracticeTime;
		}
		// The explicit null check is needed because a lifted comparison against a null
		// previousBest is always false.
		if (instance.localBestTime != null && instance.localBestTime.date == date && (instance.previousBest == null || instance.localBestTime.raceTime < instance.previousBest))
		{
			instance.previousBest = instance.localBestTime.raceTime; // this is why we check BaseGame.MySecureProfileData.prosBeatenDate and instance.localBestTime.date == date
		}
	}
	public static bool TryGetPreviousHighScore(out TimeSpan raceTime)
	{
		raceTime = TimeSpan.MaxValue;
		if (instance == null) return false;
		if (instance.previousBest == null) return false;
		raceTime = instance.previousBest.Value;
		return true;
	}
	public static bool TryGetCurrentHighScore(out TimeSpan raceTime)
	{
		if (instance != null) UpdateHighScore(LevelManager.MountainTime.Date);
		return TryGetPreviousHighScore(out raceTime);
	}
}
