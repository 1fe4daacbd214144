/*
 * Declares an item slot whose only serialized field is its name.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class BaseItemSlot : PoolJson {

  [DefaultNameField]
  [JsonDataField]
  public string slotName;
}
