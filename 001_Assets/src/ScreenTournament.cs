using UnityEngine;

/// <summary>
/// ScreenTournament allows the player to pick tournament rules during setup before they start a tournament match.
/// </summary>
[AddComponentMenu("")]
public class ScreenTournament : PoolScreen
{
    #region class members
    public QUALARAButton buttonOK;
    #endregion // class members

    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTournament"/> class.
    /// </summary>
    public ScreenTournament() : base()
    {
    }

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
        this.buttonOK.clickCallback += this.ToNextScreen;
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
        this.buttonOK.clickCallback -= this.ToNextScreen;
    }

    /// <summary>
    /// Start the tournament
    /// </summary>
    private void ToNextScreen()
    {
        this.Despawn();
    }
}
