/*
 * Declares the serialized data of a shop item: icon, localized name and description, coin and USD
 * prices, coin credit, slot, linked data entry and bundled items. It also holds UI references for
 * the buy button, id text, price text and icon image.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class BaseItem : PoolJson {
  
  [RequireType(typeof(QUALARATextureAsset))]
  [HideInInspector]
  [JsonDataField]
  public AssetManagerRef icon;

  [DefaultNameField]
  [RequireType(typeof(LocalizedStringEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef itemName;
  [RequireType(typeof(LocalizedStringEntry))]
  [HideInInspector]
  [JsonDataField]
  public ManagedEntryRef description;
  [HideInInspector]
  [JsonDataField("0", true)]
  public int PriceCoins = 0;
  [HideInInspector]
  [JsonDataField("0", true)]
  public int PriceUSD = 0;
  [HideInInspector]
  [JsonDataField("0", true)]
  public int coinCredit = 0;
 
  [RequireType(typeof(ItemSlotEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef slot;
  
  [RequireType(typeof(ManagedEntry))]
  [HideInInspector]
  [JsonDataField]
  public ManagedEntryRef itemDataEntry;

  [RequireType(typeof(ItemEntry))]
  [HideInInspector]
  [JsonDataField(true)]
  public ManagedEntryRef[] bundleItems;

  /// <summary>
  /// These scene references are set in the inspector and are not part of the JSON data, since they
  /// carry no JsonDataField attribute.
  /// </summary>
  public QUALARAButton button_buy;
  public QUALARAText text_itemID;
  public QUALARAText text_price;
  public QUALARAImage image_icon;
}
