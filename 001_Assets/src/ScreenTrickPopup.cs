using UnityEngine;

/// <summary>
/// trick store popup
/// </summary>
[AddComponentMenu("")]
public class ScreenTrickPopup : PoolScreen
{
    #region class member and property declarations
    /// <summary>
    /// eat input button on pop up
    /// </summary>
    public QUALARAButtonInvisible eatInput;

    /// <summary>
    /// button that takes you to trick store
    /// </summary>
    public QUALARAButton trickStore;

    /// <summary>
    /// cancel button to cancel the popup
    /// </summary>
    public QUALARAButton cancel;
    #endregion // class member and property declarations

    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTrickPopup"/> class.
    /// </summary>
    public ScreenTrickPopup() : base()
    {
        this.depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
        this.eatInput.clickCallback += this.EatInput;
        this.trickStore.clickCallback += this.TrickStore;
        this.cancel.clickCallback += this.EatInput;
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
        this.eatInput.clickCallback -= this.EatInput;
        this.trickStore.clickCallback -= this.TrickStore;
        this.cancel.clickCallback -= this.EatInput;
    }

    #region event handler
    /// <summary>
    /// event handler for pop up screen
    /// </summary>
    public void EatInput()
    {
        ElementTrickSlot.popupRef.Despawn();
    }

    /// <summary>
    /// event handler for trick store
    /// </summary>
    public void TrickStore()
    {
        ElementTrickSlot.popupRef.Despawn();
        ScreenStack.ChangeScreen<ScreenStore>();
    }
    #endregion // event handler
}
