/*
 * Shows one of four state panels on a store header, chosen from equipped_state when the header
 * spawns. Each Set method records its state and turns on only its own panel. NONE or any unlisted
 * state leaves the panels as they are.
 */
using UnityEngine;
using SharedGameData;



[JsonDataClass(true, true, true)]
[UnityEngine.AddComponentMenu("")]
public class ElementStoreHeaders : PoolJson
{
	public GameObject panelBoughtNotEquipped;
	public GameObject panelEquipped;
	public GameObject panelLocked;
	public GameObject panelUnlockedNotBought;
	
	/// <summary>
	/// Read from the JSON data. OnJsonSpawn maps it to a Set method, and that method writes the
	/// state back, so after any Set call the field matches the visible panel.
	/// </summary>
	[JsonDataField(true)]
	public SharedGameData.ItemState equipped_state = SharedGameData.ItemState.NONE;
	public override void OnJsonSpawn()
	{
		switch(equipped_state)
		{
			case SharedGameData.ItemState.EQUIPPED:
				SetEquipped();
				break;
			case SharedGameData.ItemState.BOUGHT_BUT_NOT_EQUIPPED:
				SetBought();
				break;
			case SharedGameData.ItemState.UNLOCKED_BUT_NOT_BOUGHT:
				SetUnlocked();
				break;
			case SharedGameData.ItemState.LOCKED:
				SetLocked();
				break;
		}
	}
	
	public override void OnDespawn() {

	}
	
	public void SetEquipped()
	{
		equipped_state = SharedGameData.ItemState.EQUIPPED;
		
		panelBoughtNotEquipped.SetActive(false);
		panelEquipped.SetActive(true);
		
		panelLocked.SetActive(false);
		panelUnlockedNotBought.SetActive(false);
	}
	
	public void SetBought()
	{
		equipped_state = SharedGameData.ItemState.BOUGHT_BUT_NOT_EQUIPPED;
		
		panelBoughtNotEquipped.SetActive(true);
		
		panelEquipped.SetActive(false);
		panelLocked.SetActive(false);
		panelUnlockedNotBought.SetActive(false);
	}
	
	public void SetLocked()
	{
		equipped_state = SharedGameData.ItemState.LOCKED;
		
		panelBoughtNotEquipped.SetActive(false);
		panelEquipped.SetActive(false);
		panelLocked.SetActive(true);
		panelUnlockedNotBought.SetActive(false);
	}
	
	public void SetUnlocked()
	{
		equipped_state = SharedGameData.ItemState.UNLOCKED_BUT_NOT_BOUGHT;
		
		panelBoughtNotEquipped.SetActive(false);
		panelEquipped.SetActive(false);
		panelLocked.SetActive(false);
		panelUnlockedNotBought.SetActive(true);
	}
}
