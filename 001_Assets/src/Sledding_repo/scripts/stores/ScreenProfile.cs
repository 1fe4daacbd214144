/*
 * Profile screen that shows the player's trick slots, buff slots and six stat bars, lets them
 * spend stat points, and displays a preview skater. On spawn it rebuilds the trick slots,
 * schedules the skater one frame later, places the main camera at the HUD profile camera, binds
 * button callbacks and subscribes RefreshProfile to MySecureProfileUpdated; OnDespawn removes the
 * skater and undoes the += subscriptions. Spending a point changes local stats first, redraws, and
 * then sends IncrementStat to the server. A wrong reply or a failure starts a profile re-fetch,
 * and two flags keep those fetches to one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SharedGameData;
using PlayerIOClient;

[AddComponentMenu("")]
public class ScreenProfile : PoolScreen
{
	internal Animation skater_anim;
	public AssetManagerRef listItemPrefabRef;
	public QUALARAButton trickHelp;
	public QUALARAButton statHelp;
	public QUALARAButton buffHelp;
	
	/// <summary>
	/// Per-slot trick widgets are indexed by slot. refreshTrickSlots resets indices below
	/// maxTrickSlotCount and then reads indices 0 to 5, so each array needs at least as many
	/// elements as the larger of those two counts.
	/// </summary>
	public QUALARAImage[] trickSlotLocks;
	public QUALARAText[] trickSlotText;
	public QUALARAText[] trickLockedText;
	public QUALARAText[] trickLockedLevelText;
	public QUALARAText[] trickJustLockedText;
	public QUALARAImage[] panelFilledSlots;
	public QUALARAButton[] purchaseButtons;
	
	/// <summary>
	/// Per-slot item entries whose levelUnlock decides whether an unowned trick slot can be bought.
	/// </summary>
	[RequireType(typeof(ItemEntry))]
	public ManagedEntryRef[] trickSlotItems;

	public QUALARAText statAcceleration;
	public QUALARAText statEdging;
	public QUALARAText statSpeed;
	public QUALARAText statSpin;
	public QUALARAText statReflexes;
	public QUALARAText statTricks;
	public QUALARAText statPoints;

	public QUALARAButton BTN_ToStore;

	public QUALARAButton BTN_Acceleration;
	public QUALARAButton BTN_Edging;
	public QUALARAButton BTN_Speed;
	public QUALARAButton BTN_Spin;
	public QUALARAButton BTN_Reflexes;
	public QUALARAButton BTN_Tricks;
	
	public QUALARAButton BTN_SkierToggle;
	
	internal GameObject storeSkater;

    public string profileIdleAnimation = string.Empty;
    /// <summary>
    /// World position where the preview skater is placed.
    /// </summary>
    public Vector3 screenOffset;

	//stats
	public QUALARAImage statBarEmpty;
	/// <summary>
	/// Bar widths are computed as multiples of statBarEmpty.width, and bars are left-aligned to
	/// statBarEmpty.
	/// </summary>
	public QUALARAImage statBarAcceleration;
	public QUALARAImage statBarAccelerationBonus;
	public QUALARAImage statBarEdging;
	public QUALARAImage statBarEdgingBonus;
	public QUALARAImage statBarSpeed;
	public QUALARAImage statBarSpeedBonus;
	public QUALARAImage statBarSpin;
	public QUALARAImage statBarSpinBonus;
	public QUALARAImage statBarReflexes;
	public QUALARAImage statBarReflexesBonus;
	public QUALARAImage statBarTricks;
	public QUALARAImage statBarTricksBonus;

	/// <summary>
	/// Buff widgets are indexed 0 to 2 by RefreshProfile, so each array needs at least three
	/// elements.
	/// </summary>
	public QUALARAImage[] buffSlotEmpty;
	public QUALARAImage[] buffSlotFilled;
	public QUALARAImage[] buffSlotLocked;
	public QUALARAImage[] buffSlotLockedStars;
	public QUALARAImage[] buffSlotImages;
	public QUALARAImage[] buffSlotCashImages;
	public QUALARAImage[] buffSlotXPImages;
	public QUALARAButton[] buffPurchaseButtons;
	[RequireType(typeof(ItemEntry))]
	public ManagedEntryRef[] buffSlotItems;

	/// <summary>
	/// gettingProfile is true while a profile fetch is in flight, and needProfileGet records a
	/// fetch request that arrived in the meantime.
	/// </summary>
	private bool gettingProfile = false;
	private bool needProfileGet = false;
	
	/// <summary>
	/// Pooled handle to the preview skater; it is checked through GetPoolObject before any spawn or
	/// despawn.
	/// </summary>
	internal PoolRef pcRef;

	public static new ScreenProfile instance{get{ return Singleton<ScreenProfile>.instance; }}
	
	public override void OnScreenSpawn()
	{
		refreshTrickSlots();
		
		// The skater spawns one frame later instead of inside this call.
		StartCoroutine(SpawnPlayerDelayed());

		trickHelp.clickCallback += TrickHelp;
		statHelp.clickCallback += StatHelp;
		buffHelp.clickCallback += BuffHelp;

		if (HudCameraHolder.instance)
		{
			Camera.main.transform.position = HudCameraHolder.instance.profileCamera.transform.position;
			Camera.main.transform.rotation = HudCameraHolder.instance.profileCamera.transform.rotation;
			Camera.main.fieldOfView = HudCameraHolder.instance.profileCamera.fieldOfView;
		}
		else
		{
			GeneratedPlugin.DebugLog ("Hud Camera Holder is NUll");
		}
		
		// Stat buttons are assigned with = rather than +=, so a repeated spawn replaces their
		// handlers instead of stacking them; OnDespawn leaves them in place.
		this.BTN_Acceleration.clickCallback = new QUALARACallback(() => { OnStatButtonClicked(SharedGameData.Stat.Acceleration); });
		this.BTN_Edging.clickCallback = new QUALARACallback(() => { OnStatButtonClicked(SharedGameData.Stat.Edging); });
		this.BTN_Speed.clickCallback = new QUALARACallback(() => { OnStatButtonClicked(SharedGameData.Stat.Speed); });
		this.BTN_Spin.clickCallback = new QUALARACallback(() => { OnStatButtonClicked(SharedGameData.Stat.Spin); });
		this.BTN_Reflexes.clickCallback = new QUALARACallback(() => { OnStatButtonClicked(SharedGameData.Stat.Reflexes); });
		this.BTN_Tricks.clickCallback = new QUALARACallback(() => { OnStatButtonClicked(SharedGameData.Stat.Tricks); });
		
		this.BTN_ToStore.clickCallback += GoToStore;

		Game.MySecureProfileUpdated += RefreshProfile;
		
		// Draws the profile once immediately instead of waiting for the first update event.
		RefreshProfile();
	
	}

	public override void OnDespawn ()
	{
		this.DespawnProfilePlayer();

		BTN_ToStore.clickCallback -= GoToStore;
		
		trickHelp.clickCallback -= TrickHelp;
		statHelp.clickCallback -= StatHelp;
		buffHelp.clickCallback -= BuffHelp;
		
		Game.MySecureProfileUpdated -= RefreshProfile;

	}

	public void GoToStore()
	{
		ScreenStack.ChangeScreen<ScreenStoreCategories>(true, true);
	}
	
	public void GoToTrickStore()
	{
		// The skater is removed before the screen changes, which GoToStore leaves to OnDespawn.
		this.DespawnProfilePlayer();
		ScreenStack.ChangeScreen<ScreenStoreTricks>(true, true);
	}
	
	public void SwitchSuccess(Message message)
	{
		BaseScreenProgressIndicator.Hide();
		// isSkier is flipped locally only on success, and only the trick slots are redrawn
		// afterwards.
		BaseGame.MySecureProfileData.isSkier = !BaseGame.MySecureProfileData.isSkier;
		this.refreshTrickSlots();
	}
	
	public void SwitchFailure()
	{
		BaseScreenProgressIndicator.Hide();
	}

	void StatHelp()
	{
		ScreenStack.ChangeScreen<ScreenStatHelp2>(true, true);
	}
	
	void TrickHelp()
	{
		ScreenStack.ChangeScreen<ScreenTrickHelp>(true, true);
	}
	void BuffHelp()
	{
		ScreenStack.ChangeScreen<ScreenHelpBuffs>(true, true);
	}
	
	/// <summary>
	/// Any skater still alive is despawned first, so at most one preview skater exists. A new one
	/// is then spawned from the pool by name, placed at screenOffset and turned to face the camera.
	/// </summary>
	public void SpawnProfilePlayer()
	{
		if (pcRef.GetPoolObject<PoolObject>() != null)
		{
			GeneratedPlugin.DebugLog("two skaters");
			pcRef.Despawn(false);
		}
		
		pcRef = PoolObject.Spawn ("skaterManStore", Vector3.zero, default(Quaternion), null);
		
		storeSkater = pcRef.gameObject;
		storeSkater.transform.position = this.screenOffset;
		storeSkater.transform.rotation = Quaternion.Euler(0, 180, 0);
		storeSkater.transform.Rotate (Vector3.up, Mathf.PI);

		StoreSkater.instance.SetSkaterForStore();
	}

	/// <summary>
	/// Accepts all eight listed slots, Body and Head included, without checking whether the player
	/// is a skier.
	/// </summary>
	public bool IsStoreSkaterItem(SharedGameData.SkinSlot slot)
	{
		return slot == SkinSlot.Body || slot == SkinSlot.Board || slot == SkinSlot.Bottom || slot == SkinSlot.Feet || slot == SkinSlot.Hair || slot == SkinSlot.Hand || slot == SkinSlot.Head || slot == SkinSlot.Top;
	}
	
	public void DespawnProfilePlayer()
	{
		if (pcRef.GetPoolObject<PoolObject>() != null)
		{
			pcRef.Despawn (false);
		}
	}

	/// <summary>
	/// Uses the same rule that shows the plus button in SetStatBar: a point must be available and
	/// the native stat below 100. For example, with 3 points and Speed at 40, the result is 2
	/// points and Speed at 41, the screen is redrawn, and then the server is asked to add 1. The
	/// server reply is not awaited.
	/// </summary>
	public void OnStatButtonClicked(SharedGameData.Stat stat)
	{
		if (Game.MyStatPoints > 0 && Game.MyStats.GetCappedNative(stat) < 100)
		{
			Game.MyStatPoints--;
			Game.MyStats.SetNative(stat, Game.MyStats.GetCappedNative(stat) + 1);
			RefreshProfile();
			LobbyManager.Send(ReceiveIncrementMessage, IncrementFailed, "IncrementStat", (int)stat, 1f);
		}
	}
	
	private void ReceiveIncrementMessage(Message message)
	{
		// Only a "StatUpdated" reply counts as success; any other type is logged and handled like
		// a failure.
		switch(message.Type)
		{
			case "StatUpdated":
				break;
			default:
				GeneratedPlugin.DebugLogError("Wrong message type came from increment message: "+message.Type);
				IncrementFailed();
				return;
		}
	}

	private void IncrementFailed()
	{
		// The flag is set before the call, so a request made while a fetch is already running is
		// still honored.
		needProfileGet = true;
		GetProfileIfNeeded();
	}

	/// <summary>
	/// Runs at most one fetch at a time. If a request arrives during a fetch, needProfileGet stays
	/// set, and the completion callback calls this method again, giving exactly one more fetch.
	/// Both the success and error callbacks clear gettingProfile first, and the fetched profile is
	/// not read here.
	/// </summary>
	private void GetProfileIfNeeded()
	{
		if(needProfileGet && !gettingProfile)
		{
			gettingProfile = true;
			needProfileGet = false;
			
			SecureProfileDataManager.GetSecureProfileData((id, profile) => 
			{
				gettingProfile = false;
				GetProfileIfNeeded();
			},
			err =>
			{
				gettingProfile = false;
				GetProfileIfNeeded();
				GeneratedPlugin.DebugLogError("Failed to get secure profile data for stat refresh: "+err);
			});
		}
	}
	
	/// <summary>
	/// All trick widgets are hidden first, then the fixed six slots are walked.
	/// </summary>
	public void refreshTrickSlots()
	{
		//loop through locks
		for (int i = 0; i < BaseGame.GameSettings.maxTrickSlotCount; i++)
		{
			trickSlotLocks[i].gameObject.SetActive(false);
			trickSlotText[i].gameObject.SetActive(false);
			trickJustLockedText[i].gameObject.SetActive(false);
			trickLockedText[i].gameObject.SetActive(false);
			panelFilledSlots[i].gameObject.SetActive(false);
			purchaseButtons[i].gameObject.SetActive(false);
		}
		
		List<int> trickOrder = BaseGame.MySecureProfileData.GetEquippedTricks();
		
		// Ensures only the first unowned slot the player has reached the level for gets a purchase
		// button.
		bool foundOpenPurchase = false;
		//loop through tricks
		for (int trickSlots = 0; trickSlots < 6; trickSlots++)
		{
			// Example: with numTrickSlots 3, trickOrder [12, 0] and level 5, slot 0 shows item
			// 12's name, slot 1 keeps its cleared state because its id is 0, and slot 2 shows an
			// empty filled panel.
			if(trickSlots < BaseGame.MySecureProfileData.numTrickSlots) //player owns the slot
			{
				if(trickSlots < trickOrder.Count)
				{
					int trickItemId = trickOrder[trickSlots];
					// An id of 0, or an unknown entry on the next check, leaves the slot exactly
					// as the reset loop left it.
					if (trickItemId == 0)
						continue;

					ItemEntry item = JsonManager.GetEntry<ItemEntry>(trickItemId);
					if(item == null)
						continue;

					trickSlotText[trickSlots].gameObject.SetActive(true);
					trickSlotText[trickSlots].SetText(item.itemName);
					trickSlotLocks[trickSlots].gameObject.SetActive(false);
					trickLockedText[trickSlots].gameObject.SetActive(false);
					panelFilledSlots[trickSlots].gameObject.SetActive(true);

					
				}
				else //this slot doesnt have a trick
				{
					trickSlotText[trickSlots].gameObject.SetActive(true);
					trickSlotText[trickSlots].SetUnlocalizedText(string.Empty);
					trickSlotLocks[trickSlots].gameObject.SetActive(false);
					trickLockedText[trickSlots].gameObject.SetActive(false);
					panelFilledSlots[trickSlots].gameObject.SetActive(true);
				}
			}
			else
			{
				bool playerCanBuy = false;

				// Continuing the example, if slots 3 to 5 unlock at levels 4, 4 and 8, slot 3 gets
				// the purchase button, slot 4 gets a lock with a blank price plus the just-locked
				// text, and slot 5 gets a lock showing 8. A missing entry cannot be bought and
				// shows a lock with no price.
				ItemEntry item = JsonManager.GetEntry<ItemEntry>(trickSlotItems[trickSlots].id);
				if (item != null && Game.CurrentLevel >= item.levelUnlock)
				{
					playerCanBuy = true;
				}

				if (playerCanBuy && !foundOpenPurchase)
				{
					//for now only one trick slot can be purchased at a time
					foundOpenPurchase = true;
					purchaseButtons[trickSlots].gameObject.SetActive (true);
					// Assigned with =, so each refresh replaces the previous handler.
					purchaseButtons[trickSlots].clickCallback = () => {this.GoToTrickStore();};
				}
				else if(playerCanBuy)
				{
					//can buy with coins but were already considering another purchase
					trickJustLockedText[trickSlots].gameObject.SetActive(true);
					trickSlotLocks[trickSlots].gameObject.SetActive(true);
					QUALARAText lockPrice = trickSlotLocks[trickSlots].gameObject.GetComponentInChildren<QUALARAText>();
					if (lockPrice != null)
					{
						lockPrice.SetUnlocalizedText(string.Empty);
					}
				}
				else //player cannot buy this trick slot
				{
					trickSlotLocks[trickSlots].gameObject.SetActive(true);
					QUALARAText lockPrice = trickSlotLocks[trickSlots].gameObject.GetComponentInChildren<QUALARAText>();
					if (lockPrice != null && item != null)
					{
						lockPrice.SetUnlocalizedText(item.levelUnlock.ToString());
					}
					panelFilledSlots[trickSlots].gameObject.SetActive(false);
					trickLockedText[trickSlots].gameObject.SetActive(true);
					trickSlotText[trickSlots].SetUnlocalizedText(string.Empty);
					
				}
			}
		}
	}

	public void RefreshProfile()
	{
		// Returns early while the game, its settings or the profile are missing, since the update
		// event can call this at any time.
		if (null == BaseGame.instance || null == BaseGame.GameSettings || null == BaseGame.MySecureProfileData)
		{
			return;
		}

		statPoints.SetUnlocalizedText(Game.MyStatPoints.ToString());

		//stat bars
		SetStatBar(statAcceleration, statBarAcceleration, statBarAccelerationBonus, BTN_Acceleration, Stat.Acceleration);
		SetStatBar(statEdging, statBarEdging, statBarEdgingBonus, BTN_Edging, Stat.Edging);
		SetStatBar(statSpeed, statBarSpeed, statBarSpeedBonus, BTN_Speed, Stat.Speed);
		SetStatBar(statSpin, statBarSpin, statBarSpinBonus, BTN_Spin, Stat.Spin);
		SetStatBar(statReflexes, statBarReflexes, statBarReflexesBonus, BTN_Reflexes, Stat.Reflexes);
		SetStatBar(statTricks, statBarTricks, statBarTricksBonus, BTN_Tricks, Stat.Tricks);
		
		//loop tabs
		for(int i = 0; i < 3; i++)
		{
			buffSlotEmpty[i].gameObject.SetActive(false);
			buffSlotFilled[i].gameObject.SetActive(false);
			buffSlotLocked[i].gameObject.SetActive(false);
			buffSlotImages[i].gameObject.SetActive(false);
			buffSlotCashImages[i].gameObject.SetActive(false);
			buffSlotXPImages[i].gameObject.SetActive(false);
			buffPurchaseButtons[i].gameObject.SetActive(false);
		}

		List<int> buffOrder = BaseGame.MySecureProfileData.buffSlot;
		
		//loop through buffs
		for(int trickSlots = 0; trickSlots < 3; trickSlots++)
		{
			// Slot 0 counts as owned whatever numBuffSlots is. Slots the player doesn't own match
			// no branch, so they keep the hidden state from the reset loop.
			if(trickSlots == 0 || trickSlots < BaseGame.MySecureProfileData.numBuffSlots) //player owns the slot
			{
				if(trickSlots < buffOrder.Count)
				{
					int trickItemId = buffOrder[trickSlots];
					if(trickItemId == 0)
					{
						continue;
					}

					ItemEntry item = JsonManager.GetEntry<ItemEntry>(trickItemId);
					if(item == null)
					{
						continue;
					}

					this.buffSlotEmpty[trickSlots].gameObject.SetActive(false);
					this.buffSlotFilled[trickSlots].gameObject.SetActive(true);
					this.buffSlotLocked[trickSlots].gameObject.SetActive(false);
					// The icon is chosen from the item's first stat only: AffectsXP selects the XP
					// image, AffectsCash selects the cash image, and anything else or null stats
					// selects the generic image.
					if (item.stats != null && item.stats[0].stat == Stat.AffectsXP)
					{
						this.buffSlotImages[trickSlots].gameObject.SetActive(false);
						this.buffSlotCashImages[trickSlots].gameObject.SetActive(false);
						this.buffSlotXPImages[trickSlots].gameObject.SetActive(true);
					}
					else if (item.stats != null && item.stats[0].stat == Stat.AffectsCash)
					{
						this.buffSlotImages[trickSlots].gameObject.SetActive(false);
						this.buffSlotCashImages[trickSlots].gameObject.SetActive(true);
						this.buffSlotXPImages[trickSlots].gameObject.SetActive(false);
					}
					else
					{
						this.buffSlotImages[trickSlots].gameObject.SetActive(true);
						this.buffSlotCashImages[trickSlots].gameObject.SetActive(false);
						this.buffSlotXPImages[trickSlots].gameObject.SetActive(false);
					}
					this.buffPurchaseButtons[trickSlots].gameObject.SetActive(false);
				}
				else //this slot doesnt have a trick
				{
					this.buffSlotEmpty[trickSlots].gameObject.SetActive(true);
					this.buffSlotFilled[trickSlots].gameObject.SetActive(false);
					this.buffSlotLocked[trickSlots].gameObject.SetActive(false);
					this.buffSlotImages[trickSlots].gameObject.SetActive(false);
					this.buffSlotCashImages[trickSlots].gameObject.SetActive(false);
					this.buffSlotXPImages[trickSlots].gameObject.SetActive(false);
					this.buffPurchaseButtons[trickSlots].gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Draws one stat row. The label shows the capped native value truncated to an int, and the
	/// base bar's width is statBarEmpty.width times (native + 1). The bonus bar's width is
	/// statBarEmpty.width times the capped sum.
	/// </summary>
	private void SetStatBar(QUALARAText text, QUALARAImage bar, QUALARAImage BonusBar, QUALARAButton addStat, Stat stat)
	{
		float statfloat = Game.MyStats.GetCappedNative(stat);
		float statBonus = Game.MyStats.GetCappedSum(stat);
		
		text.SetUnlocalizedText((((int)statfloat).ToString()));
		
		bar.SetWidth(this.statBarEmpty.width * (statfloat + 1));
		// Moves each bar's center so its left edge lines up with statBarEmpty's left edge. For
		// example, with the empty bar at x 0 and width 2, its left edge is -1, so a bar of width
		// 22 is centered at 10.
		float position = this.statBarEmpty.transform.position.x - (this.statBarEmpty.width / 2f) + (bar.width / 2f);
		bar.transform.position = new Vector3(position, bar.transform.position.y, bar.transform.position.z);
		
		BonusBar.SetWidth(this.statBarEmpty.width * statBonus);
		position = this.statBarEmpty.transform.position.x - (this.statBarEmpty.width / 2f) + (BonusBar.width / 2f);
		BonusBar.transform.position = new Vector3(position, BonusBar.transform.position.y, BonusBar.transform.position.z);
		
		// The plus button is shown only when spending a point would pass the guard in
		// OnStatButtonClicked.
		if (Game.MyStatPoints > 0 && Game.MyStats.GetCappedNative(stat) < 100)
		{
			addStat.gameObject.SetActive(true);
		}
		else
		{
			addStat.gameObject.SetActive(false);
		}
	}

	public IEnumerator SpawnPlayerDelayed()
	{
		// Yielding once delays the spawn by one frame.
		yield return 0;
		SpawnProfilePlayer();
	}
}
