using UnityEngine;

[AddComponentMenu("")]
public class ScreenTournamentPlayers : PoolScreen
{
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTournamentPlayers"/> class.
    /// </summary>
    public ScreenTournamentPlayers()
        : base()
    {
        this.depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
    }
}
