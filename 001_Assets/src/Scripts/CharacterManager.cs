/*
 * Chooses which equipment skins the CharacterBuilder of the player and of other skaters is built
 * from. Start fills hard-coded debug id lists, then a coroutine waits for
 * RaceManager.playerSkater. The player is built from the profile's equipped items, or from the
 * debug boarder list when no profile is loaded. Static helpers build default and replay skaters.
 * GetSkinIdsFromItems turns equipped items into the skin ids that BuildModelFromInventoryIds
 * expects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SharedGameData;

public class CharacterManager : MonoBehaviour {
	
	public static CharacterManager instance
	{
		get
		{
			return Singleton<CharacterManager>.instance;
		}
	}
	
	CharacterBuilder builder;

	/// <summary>
	/// These lists are static and shared by all instances, and Start only appends, so each run of
	/// Start adds another copy of the debug ids.
	/// </summary>
	internal static List<int> player_skins = new List<int>();
	internal static List<int> debug_boarder_items = new List<int>();
	internal static List<int> debug_skier_items = new List<int>();
	internal static List<int> store_boarder_items = new List<int>();
	static List<int> debug_replay_items = new List<int>();
	private void Start()
	{
		debug_boarder_items.Add(761619917); //Helmet
		debug_boarder_items.Add(1269175236); //Goggles
		debug_boarder_items.Add(186888845); //Hair
		debug_boarder_items.Add(397614866); //Facemask
		debug_boarder_items.Add(273841843); //Board
		debug_boarder_items.Add(2005924177); //Jacket
		debug_boarder_items.Add(415187672); //Hood
		debug_boarder_items.Add(438902282); //Gloves
		debug_boarder_items.Add(1409699324); //Pants

		debug_replay_items.Add(761619917); //Hell meow
		debug_replay_items.Add(1269175236); //Goggles
		debug_replay_items.Add(186888845); //Hair
		debug_replay_items.Add(397614866); //Facemask
		debug_replay_items.Add(273841843); //Board
		debug_replay_items.Add(2005924177); //Jacket
		debug_replay_items.Add(2054037233); //Dank red 
		debug_replay_items.Add(438902282); //Gloves
		debug_replay_items.Add(1409699324); //Pants
		
		debug_skier_items.Add(761619917); //Helmet
		debug_skier_items.Add(1931924446); //Beanie
		debug_skier_items.Add(649254543); //Hair
		debug_skier_items.Add(397614866); //Facemask
		debug_skier_items.Add(273841843); //Board
		debug_skier_items.Add(2005924177); //Jacket
		debug_skier_items.Add(415187672); //Hood
		debug_skier_items.Add(438902282); //Gloves
		debug_skier_items.Add(7859020); //Pants
		
		StartCoroutine(WaitForSkater());
	}
	
	void Update()
	{
		// Debug toggle: G flips googles_down and rebuilds from the debug boarder list, with the
		// flag selecting alternate prefabs. It does nothing until builder has been set.
		if (builder != null && InputEx.GetKeyDown(KeyCode.G))
		{
			googles_down = !googles_down;
			builder.BuildModelFromInventoryIds(debug_boarder_items, googles_down);
		}
	}
	public List<int> skinIds = new List<int>();
	
	bool googles_down = false;
	public bool isSkier = true;

	/// <summary>
	/// Polls every frame until a player skater exists, then builds it once. The profile is used
	/// only when BaseGame.instance and its profile data are both present.
	/// </summary>
	IEnumerator WaitForSkater()
	{
		//Wait until we have a skater
		while (RaceManager.playerSkater == null) 
			yield return 0;

		if (RaceManager.playerSkater != null)
		{
			builder = RaceManager.playerSkater.gameObject.GetComponent<CharacterBuilder>();
			if (BaseGame.instance != null && BaseGame.MySecureProfileData != null) {
				player_skins = GetSkinIdsFromItems(EquipmentManager.GetEquippedItems(), BaseGame.MySecureProfileData.isSkier);
				builder.BuildModelFromInventoryIds(player_skins, googles_down);
			} else {
				builder.BuildModelFromInventoryIds(debug_boarder_items, googles_down);
			}
		}

		yield return 0;
	}

	//Hack: to make sure the skater gets skate when the skater is made after the inventory
	internal void BuildSkater() {
		// Makes the same choice as WaitForSkater immediately, and does nothing if the player
		// skater does not exist yet.
		if (RaceManager.playerSkater != null)
		{
			builder = RaceManager.playerSkater.gameObject.GetComponent<CharacterBuilder>();
			if (BaseGame.instance != null && BaseGame.MySecureProfileData != null) {
				player_skins = GetSkinIdsFromItems(EquipmentManager.GetEquippedItems(), BaseGame.MySecureProfileData.isSkier);
				builder.BuildModelFromInventoryIds(player_skins, googles_down);
			} else {
				builder.BuildModelFromInventoryIds(debug_boarder_items, googles_down);
			}
		}
	}

	internal static void buildDefaultSkater(Skater skater) {
		// This skater was created without a profile. Build boarder "debug_boarder_items" with alt.
		CharacterBuilder builder = skater.gameObject.GetComponent<CharacterBuilder>();
		if (builder != null) {
			builder.BuildModelFromInventoryIds(debug_boarder_items, true);
		}
	}

	internal static void buildReplaySkater(Skater skater) {
		CharacterBuilder builder = skater.gameObject.GetComponent<CharacterBuilder>();
		if (builder != null) {
			// Uses the ids stored in the replay when there are any; otherwise it uses the debug
			// replay list with alt and LOD prefabs.
			if (skater.replay != null && skater.replay.replayData != null && skater.replay.replayData.skinIds.Count > 0) {
				builder.BuildModelFromInventoryIds(skater.replay.replayData.skinIds, true);
			} else {
				builder.BuildModelFromInventoryIds(debug_replay_items, true, true);
			}
		}
	}

	internal static List<int> GetSkinIdsFromItems(List<ManagedEntryRef> items, bool is_skier) {

		List<int> skin_ids = new List<int>();
		foreach (ManagedEntryRef item_ref in items) {
			ItemEntry item_entry = JsonManager.GetEntry<ItemEntry>(item_ref.id);
			if (item_entry != null && item_entry.skin != null) {
				// Collects skin ids, not item ids. Skiers drop board, destroyed board and
				// suspension skins; boarders drop binding, destroyed binding and pants skins.
				// Items with no entry or skin are left out.
				if (is_skier && item_entry.skinSlot != SkinSlot.Board && item_entry.skinSlot != SkinSlot.Destroyedboard && item_entry.skinSlot != SkinSlot.Suspension) {
					skin_ids.Add(item_entry.skin.id);
				} else if(!is_skier && item_entry.skinSlot != SkinSlot.Binding && item_entry.skinSlot != SkinSlot.Destroyedbinding && item_entry.skinSlot != SkinSlot.Pants) {
					skin_ids.Add(item_entry.skin.id);
				}
			}
		}
		return skin_ids;
	}

	void InventoryLoaded(SecureProfileData whatever)
	{
		if (BaseGame.MySecureProfileData == null)
		{
			GeneratedPlugin.DebugLogWarning("Game.MySecureProfileData is null");
			return;
		}

		// Logs slot values 1 through 19 from the profile passed in, although the null check above
		// is on the global profile.
		for (int slot = 0x01; slot < 0x14; ++slot)
		{
			int item = whatever.GetEquipment((SkinSlot)slot);

			GeneratedPlugin.DebugLog("SkinSlot: "+((SkinSlot)slot)+", inventory id = "+item);
		}
	}
}
