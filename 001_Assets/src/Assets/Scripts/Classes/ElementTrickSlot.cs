/*
 * Button for one equipped trick slot that spawns the trick popup from the pool and marks itself on
 * when clicked; the handler is added on spawn and removed on despawn, so a reused slot is hooked
 * only once.
 */
using UnityEngine;
//-------------------------------------------------------------------------------------------------
// ElementTrickSlot:  one of the trick slots on the equipped trick for the store
//-------------------------------------------------------------------------------------------------
[AddComponentMenu("")]
[JsonDataClass(true,true,true)]
public class ElementTrickSlot : PoolJson
{
    public QUALARAButton trickSlotButton;
    [JsonDataField][DefaultNameField] public QUALARAText trickText;
    [DefaultNameField][JsonDataField] public int trickNum;
   
    /// <summary>
    /// Static, so every slot shares one reference, and each click overwrites it with the newest
    /// popup.
    /// </summary>
    internal static PoolRef popupRef;

    public override void OnJsonSpawn()
    {
        trickSlotButton.clickCallback += openTrickWindow;
    }


    public override void OnDespawn()
    {
        trickSlotButton.clickCallback -= openTrickWindow;
    }

    public void openTrickWindow()
    {

        popupRef = PoolObject.Spawn("ScreenTrickPopup");
        trickSlotButton.SetOn(true);
    }
}
