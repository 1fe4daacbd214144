/*
 * Defines serializable trick records, where each entry holds a launch input and direction, a
 * rotation limit, points, animation names and timed input windows, and can be looked up by id
 * through JsonManager.
 */
using UnityEngine;

[System.Serializable]
public class TrickSnowboardEntry : TrickEntry
{
}

public enum Direction
{
	NONE,
	FLIP,
	SPIN
}

[System.Serializable]
public class TrickEntry : ManagedEntry
{
	[System.Serializable]
	public class TrickInputEntry
	{
		public TrickInput input;
		public float time;
		public float windowHalfSize;
	}

	public TrickInput launchInput;
	public Direction launchDirection;
	public int maxRotation;
	public int points;
	public string animMasterName;
	public string missedLaunchName;
	public string missedGrabName;
	public TrickInputEntry[] trickInputs;

	public static TrickEntry GetTrickEntry(int id)
	{
		return JsonManager.GetEntry<TrickEntry>(id);
	}
}
