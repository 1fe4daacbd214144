/*
 * Store screen for real-currency offers. On spawn it moves the main camera to the HUD store
 * camera's pose when a HudCameraHolder exists, marks currency as viewed and spawns the shop
 * player, which OnDespawn removes again. RebuildListCustom fills the list with two spacer rows and
 * then one row per store entry whose slot is Resource or StoreButton, skipping every other slot
 * and null entries. The slot filters choose which entries belong in this store and which slots
 * dress the preview skater.
 */
using UnityEngine;
using System.Collections.Generic;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenRealCurrencyStore : ScreenStore
{
	/// <summary>
	/// Prefab used for Resource entries; StoreButton entries use the inherited listItemPrefabRef
	/// instead.
	/// </summary>
	public AssetManagerRef listRealCurrencyPrefabRef;
	
	public override void OnScreenSpawn ()
	{
		base.OnScreenSpawn ();
		
		if (HudCameraHolder.instance)
		{
			Camera.main.transform.position = HudCameraHolder.instance.storeCamera.transform.position;
			Camera.main.transform.rotation = HudCameraHolder.instance.storeCamera.transform.rotation;
		}
		
		ScreenStoreCategories.CurrencyViewed = true; //no longer show currency alert, but do keep alert for other categories
		SpawnShopPlayer();	
	}
	
	public override void OnDespawn(){
		
		base.OnDespawn();
		this.DespawnShopPlayer();

	}
	
	/// <summary>
	/// The skier set includes Head but not Body, and the non-skier set includes Body but not Head;
	/// the other six slots are shared.
	/// </summary>
	public override bool IsStoreSkaterItem(SharedGameData.SkinSlot slot)
	{
		if(BaseGame.MySecureProfileData.isSkier)
		{
			return slot == SkinSlot.Board || slot == SkinSlot.Bottom || slot == SkinSlot.Feet || slot == SkinSlot.Hair || slot == SkinSlot.Hand || slot == SkinSlot.Head || slot == SkinSlot.Top;
		}
		else
		{
			return slot == SkinSlot.Body || slot == SkinSlot.Board || slot == SkinSlot.Bottom || slot == SkinSlot.Feet || slot == SkinSlot.Hair || slot == SkinSlot.Hand || slot == SkinSlot.Top;
		}
	}
	
	public override bool IsStoreItem(SharedGameData.SkinSlot slot)
	{
		// Only Resource and StoreButton entries count as items of this store; every other slot
		// returns false.
		if(slot == SharedGameData.SkinSlot.Resource || slot == SharedGameData.SkinSlot.StoreButton)
		{
			return true;
		}
		
		return false;
	}

	public override void RebuildListCustom()
	{
		listItems.Clear();
		
		// Both spacers are built from the first spacer entry, so the spacer data must hold at
		// least one entry.
		ElementStoreSpacersEntries entry = (ElementStoreSpacersEntries)JsonManager.GetJsonData( typeof(ElementStoreSpacersEntries));
		listItems.AddListElement(PoolJson.SpawnOrStub(spacerPrefabRef, Vector3.zero, Quaternion.identity, null,entry.entries[0]));
		listItems.AddListElement(PoolJson.SpawnOrStub(spacerPrefabRef, Vector3.zero, Quaternion.identity, null, entry.entries[0]));
		
		foreach(KeyValuePair<int, ItemEntry> pair in EquipmentManager.StoreEntries)
		{
			ItemEntry item = pair.Value;
			if (item == null)
				continue;
			
			if(item.skinSlot == SharedGameData.SkinSlot.Resource)
			{
				PoolRef itemRef = PoolJson.SpawnOrStub(listRealCurrencyPrefabRef, Vector3.zero, Quaternion.identity, null, item);
				listItems.AddListElement(itemRef);
			}
			else if(item.skinSlot == SharedGameData.SkinSlot.StoreButton)
			{
				// StoreButton rows are created with PoolJson.Stub, while Resource rows and spacers
				// go through SpawnOrStub.
				PoolRef itemRef = PoolJson.Stub(listItemPrefabRef, Vector3.zero, Quaternion.identity, null, item);
				listItems.AddListElement(itemRef);
			}
		}
	}
}
