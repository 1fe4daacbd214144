/*
 * Turns a gate into a collectible that fires once per run. Trigger hides a linked object, records
 * the gate's id in its group and in CollectibleManager's run data, plays a snowboard effect and
 * raises CollectibleCollected. Every triggered gate goes into one static list shared by all gates.
 * Reset undoes the run by reactivating those objects and clearing the manager's data, while Accept
 * saves the run's data to the profile; both empty the list.
 */
using System;
using System.Collections.Generic;
using SharedGameData;
using UnityEngine;

public class Gate : MonoBehaviour
{
	public static event Action CollectibleCollected;

	public static void Reset()
	{
		// Entries that compare equal to null, such as gates destroyed since they fired, are
		// skipped.
		for (int i = 0; i < Gate.triggeredGates.Count; i++)
		{
			if (Gate.triggeredGates[i] != null)
			{
				Gate.triggeredGates[i].isTriggered = false;
				if (Gate.triggeredGates[i].objectToDisable != null)
				{
					Gate.triggeredGates[i].objectToDisable.SetActive(true);
					Gate.triggeredGates[i].isTriggered = false;
				}
			}
		}
		Gate.triggeredGates.Clear();
		if (CollectibleManager.instance != null)
		{
			CollectibleManager.instance.collectibleData.Clear();
			CollectibleManager.instance.UpdateDisabledEntries();
			CollectibleManager.instance.PrimeGroups();
			CollectibleManager.instance.DespawnAll();
		}
	}

	public static void Accept()
	{
		// If any of these is missing the run is not saved, but the list is still cleared, so a
		// later Reset no longer reactivates these gates.
		if (BaseGame.instance != null && BaseGame.GameSettings != null && BaseGame.MySecureProfileData != null && CollectibleManager.instance != null)
		{
			BaseGame.MySecureProfileData.collectibles.ClearToday(LevelManager.CurrentMountainDate);
			BaseGame.MySecureProfileData.collectibles.AddRun(BaseGame.GameSettings.collectibleRules, CollectibleManager.instance.collectibleData);
		}
		Gate.triggeredGates.Clear();
	}

	public void Trigger()
	{
		// Repeat calls do nothing until Reset clears isTriggered.
		if (this.isTriggered || !this.isTriggerable)
		{
			return;
		}
		this.isTriggered = true;
		if (this.objectToDisable != null)
		{
			this.objectToDisable.SetActive(false);
		}
		// Blue gates give effect level 1, black gates 2, and every other type 0.
		int effectLevel = 0;
		if (this.gateType == GateType.PointsBlue)
		{
			effectLevel = 1;
		}
		if (this.gateType == GateType.PointsBlack)
		{
			effectLevel = 2;
		}
		if (this.group != null)
		{
			// The list is created on first use, and each id is added only once however many times
			// it triggers.
			if (this.group.disabledEntries == null)
			{
				this.group.disabledEntries = new List<int>();
			}
			if (!this.group.disabledEntries.Contains(this.collectibleId))
			{
				this.group.disabledEntries.Add(this.collectibleId);
			}
			if (CollectibleManager.instance != null)
			{
				bool completedSet;
				bool completedAllInOne;
				CollectibleManager.instance.collectibleData.Collect(this.group.groupId, this.group.collectibleType, this.group.collectibleCount, this.collectibleId, this.group.AllowAllInOne(), out completedSet, out completedAllInOne);
			}
		}
		// Needs Skater.instance and a SnowboardEffects component on it.
		Skater.instance.GetComponent<SnowboardEffects>().Gate(effectLevel);
		Gate.triggeredGates.Add(this);
		if (Gate.CollectibleCollected != null)
		{
			Gate.CollectibleCollected();
		}
	}

	public void OnDestroy()
	{
		this.effectToSpawn = null;
	}

	private const int cashValue = 5;

	private const int pointsValue = 150;

	private const int pointsblackValue = 300;

	private const int pointsblueValue = 150;

	private const int pointsgreenValue = 75;

	private const float multiplierValue = 0.5f;

	private const string cashAnalyticsString = "Gates.Cash";

	private const string pointsAnalyticsString = "Gates.Points";

	private const string multiplierAnalyticsString = "Gates.Multiplier";

	private const string quickComboAnalyticsString = "Gates.QuickCombo";

	internal bool isTriggered;

	public int collectibleId = -1;

	public GateType gateType;

	public GameObject objectToDisable;

	public Transform effectToSpawn;

	public bool isTriggerable = true;

	public CollectibleManager.CollectibleGroup group;

	private static List<Gate> triggeredGates = new List<Gate>();
}
