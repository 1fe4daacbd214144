using UnityEngine;

[AddComponentMenu("")]
public class ScreenStorePopUp : PoolScreen
{
    //UI
    public QUALARAButton cash;
    public QUALARAButton ice;
    public QUALARAButton cancel;
    public QUALARAText description;
    public QUALARAText title;
    public QUALARAText cashPrice;
    public QUALARAText icePrice;
    public ElementStoreClothes element;  // the brains in the gear item population
    public ElementStoreTricks elementTricks; // the brains behind the item population for tricks

    public ScreenStorePopUp()
    {
       depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    //start a screen
    public override void OnScreenSpawn()
    {
        // listen for the click of the button
        cash.clickCallback  += buttonClicked;
        ice.clickCallback += buttonClicked;
    }

    // unsubscribe
    public override void OnDespawn()
    {
        cash.clickCallback = null;
        ice.clickCallback = cancel.clickCallback = null;
    }

    void buttonClicked()
    {
        ScreenStack.DespawnPersistentScreen<ScreenStorePopUp>();
    }
}
