/*
 * Keeps a private list of item references for a preview skater shown on the store or profile
 * screen, builds the character model from those items' skins, and plays its idle and equip
 * animations. SetSkaterForStore seeds the list from the equipped items and sets skater_anim, so it
 * must run before EquipItem or PlayEquipAnim. EquipItem swaps in an item for its skin slot and
 * rebuilds the model. Each rebuild raises the changed flag, and LateUpdate lowers it, so the flag
 * stays up only until the next LateUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class StoreSkater : MonoBehaviour
{
	#region PROPERTIES
	public static StoreSkater instance
	{
		get { return Singleton<StoreSkater>.instance; }
	}
	#endregion	// PROPERTIES
		
	#region MEMBERS
	private CharacterBuilder myBuilder;
	private List<ManagedEntryRef> store_items = new List<ManagedEntryRef>();
	private List<int> store_skins = new List<int>();
	
	internal Animation skater_anim;
	
	bool skater_has_changed;
	#endregion	// MEMBERS
	#region MONOBEHAVIOUR METHODS
	// Use this for initialization
	void Start ()
	{
	}
		
	public void SetSkaterForStore()
	{
		List<ManagedEntryRef> equippedItems = EquipmentManager.GetEquippedItems();
		store_items.Clear();
		foreach (ManagedEntryRef itemRef in equippedItems)
		{
			ItemEntry itemEntry = JsonManager.GetEntry<ItemEntry>(itemRef.id);
			
			if (itemEntry != null)
			{
				// An item is kept if its slot belongs to the current store and it has a skin, or
				// whenever a profile screen exists. The error is logged only when an item fails
				// that test and no store is set.
				if ((ScreenStore.IsCurrentStoreSkaterItem(itemEntry.skinSlot) && itemEntry.skin != null)
					|| ScreenProfile.instance != null)
					store_items.Add (itemRef);
				else if (ScreenStore.current_store == null)
					GeneratedPlugin.DebugLogError("ScreenStore.current_store is null. Make sure it is being set.");
			}
		}
		RebuildSkaterFromStoreItems();
		
		skater_anim = (Animation)GetComponentInChildren(typeof(Animation));
		
		// Play idle animation from store item first. Then profile second.
		if (ScreenStore.current_store != null && !string.IsNullOrEmpty(ScreenStore.current_store.shopIdleAnimation))
		{
			string anim = ScreenStore.current_store.shopIdleAnimation;
			// Skier profiles use clips with a "Skier_" prefix, so an idle name of "Idle" is played
			// as "Skier_Idle".
			if (BaseGame.MySecureProfileData.isSkier)
				anim = "Skier_" + anim;
			
			skater_anim.Play(anim);
		}
		else if (ScreenProfile.instance != null && !string.IsNullOrEmpty(ScreenProfile.instance.profileIdleAnimation))
		{
			string anim = ScreenProfile.instance.profileIdleAnimation;
			if (BaseGame.MySecureProfileData.isSkier)
				anim = "Skier_" + anim;
			
			skater_anim.Play(anim);
		}			
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	void LateUpdate()
	{
		// Clearing here lets other scripts see a rebuild only until the next LateUpdate.
		if (SkaterHasChanged())
			SetStoreSkaterChanged(false);
	}
	#endregion	// MONOBEHAVIOUR METHODS

	private void RebuildSkaterFromStoreItems()
	{
		store_skins.Clear();
		foreach (ManagedEntryRef itemRef in store_items)
		{
			ItemEntry itemEntry = JsonManager.GetEntry<ItemEntry>(itemRef.id);
			
			if (itemEntry != null)
			{
				// This filter is stricter than the one in SetSkaterForStore: items let in by the
				// profile screen still need a skin and a slot that the profile accepts before
				// their skin id is used.
				if ((ScreenStore.IsCurrentStoreSkaterItem(itemEntry.skinSlot) && itemEntry.skin != null)
					|| (ScreenProfile.instance != null && itemEntry.skin != null && ScreenProfile.instance.IsStoreSkaterItem(itemEntry.skinSlot)))
					store_skins.Add(itemEntry.skin.id);
			}
		}

		myBuilder = gameObject.GetComponent<CharacterBuilder>();
		// The model is built only from the skin ids gathered above, so items without a skin do not
		// change the model.
		myBuilder.BuildModelFromInventoryIds(
			store_skins,
			false,
			false);
		
		SetStoreSkaterChanged(true);
	}
	
	public void EquipItem(ItemEntry new_entry)
	{
		if (!IsItemEquipped(new_entry))
		{
			ManagedEntryRef item_to_remove = null;
			
			// The loop stops at the first item in the same slot, so at most one item is removed
			// before the new one is added.
			foreach (ManagedEntryRef itemRef in store_items)
			{
				ItemEntry itemEntry = JsonManager.GetEntry<ItemEntry>(itemRef.id);
				if (itemEntry != null)
				{
					if (itemEntry.skinSlot == new_entry.skinSlot)
					{
						item_to_remove = itemRef;
						break;
					}
				}
			}
			
			if (item_to_remove != null)
				store_items.Remove(item_to_remove);

			ManagedEntryRef new_ref = new ManagedEntryRef(new_entry.id);
			store_items.Add(new_ref);
			
			// Rebuild skater for multiple items
			RebuildSkaterFromStoreItems();

			// Play equip animation from store, if there is one.
			if (ScreenStore.current_store != null && !string.IsNullOrEmpty(ScreenStore.current_store.shopEquipAnimation))
				StartCoroutine(PlayEquipAnim(ScreenStore.current_store.shopEquipAnimation));
		}			
	}
	
	IEnumerator PlayEquipAnim(string anim_name)
	{
		string equip_anim = anim_name;
		if (BaseGame.MySecureProfileData.isSkier)
			equip_anim = "Skier_" + equip_anim;
		
		skater_anim.CrossFade(equip_anim);

		// Let the equip animation play all the way through first.
		while (skater_anim.IsPlaying(equip_anim))
			yield return 0;
		
		if (!string.IsNullOrEmpty(ScreenStore.current_store.shopIdleAnimation))
		{
			string anim = ScreenStore.current_store.shopIdleAnimation;
			if (BaseGame.MySecureProfileData.isSkier)
				anim = "Skier_" + anim;
			
			skater_anim.CrossFade(anim);
		}		
	}
	
	public bool IsItemEquipped(ItemEntry entry)
	{
		// A null entry counts as not equipped.
		if (entry != null && store_items.Contains(entry.id))
			return true;
		
		return false;
	}
	
	public bool SkaterHasChanged()
	{
		return skater_has_changed;
	}
	
	public void SetStoreSkaterChanged(bool changed)
	{
		skater_has_changed = changed;
	}
}
