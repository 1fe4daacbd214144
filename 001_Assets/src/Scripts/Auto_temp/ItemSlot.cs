/*
 * An item slot component that adds nothing to BaseItemSlot beyond its class attributes.
 */
using UnityEngine;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class ItemSlot : BaseItemSlot
{
}
