/*
 * Game-wide settings object loaded from Resources under its class name. It holds references to an
 * item, several UI states, a mountain, a default item list and two textures, each tagged with the
 * entry or asset type it must point to.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalOptions : GlobalCommonOptions {

	private static GlobalOptions _instance;
  //ice
  [RequireType(typeof(ItemEntry))]
  public ManagedEntryRef diamondItemEntry;
  [RequireType(typeof(UIStateEntry))]
  public ManagedEntryRef inGameUIState;
  [RequireType(typeof(UIStateEntry))]
  public ManagedEntryRef resultsUIState;
  [RequireType(typeof(UIStateEntry))]
  public ManagedEntryRef resultsPracticeUIState;
  [RequireType(typeof(UIStateEntry))]
  public ManagedEntryRef loginUIState;
  [RequireType(typeof(UIStateEntry))]
  public ManagedEntryRef loginBackgroundState;
  [RequireType(typeof(MountainEntry))]
  public ManagedEntryRef tutorialMountain;
  
  [RequireType(typeof(ItemEntry))]
  public List<ManagedEntryRef> defaultItems;
  
  [RequireType(typeof(QUALARATextureAsset))]
  public AssetManagerRef portraitAlphaTexture;
  [RequireType(typeof(QUALARATextureAsset))]
  public AssetManagerRef defaultPortrait;  
  
  public static GlobalOptions instance {
		get {
			// Loads on first use; when no resource is found, the result stays null, is returned as
			// null, and the load is tried again on the next access.
			if(_instance == null) {
        var type = typeof(GlobalOptions);
				_instance = Util.ResourcesLoad(typeof(GlobalOptions).Name, type) as GlobalOptions;
				if(_instance == null) {
				}
			}
			return _instance;
		}
	}
  
}
