using UnityEngine;

/// <summary>
/// Select between syncing from this device, or to this device.
/// </summary>
[AddComponentMenu("")]
public class ScreenSyncOptions : PoolScreen
{
    #region class members
    public QUALARAButton button_syncFromThisDevice;
    public QUALARAButton button_syncToThisDevice;
    public QUALARAButton button_back;
    #endregion // class members

    /// <summary>
    /// Creates a new instance of the <see cref="ScreenSyncOptions"/> class.
    /// </summary>
    public ScreenSyncOptions() : base()
    {
    }

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
        this.button_syncFromThisDevice.clickCallback += this.SyncFromThisDevice;
        this.button_syncToThisDevice.clickCallback += this.SyncToThisDevice;
        this.button_back.clickCallback += this.Back;
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
        this.button_syncFromThisDevice.clickCallback -= this.SyncFromThisDevice;
        this.button_syncToThisDevice.clickCallback -= this.SyncToThisDevice;
        this.button_back.clickCallback -= this.Back;
    }

    /// <summary>
    /// Event handler for syncing from this device.
    /// </summary>
    private void SyncFromThisDevice()
    {
        ScreenStack.ChangeScreen<ScreenSyncFromThisDevice>();
    }

    /// <summary>
    /// Event handler for syncing to this device.
    /// </summary>
    private void SyncToThisDevice()
    {
        ScreenStack.ChangeScreen<ScreenSyncToThisDevice>();
    }

    /// <summary>
    /// Event handler for going back to main screen.
    /// </summary>
    private void Back()
    {
        ScreenStack.BackButtonClicked();
    }
}
