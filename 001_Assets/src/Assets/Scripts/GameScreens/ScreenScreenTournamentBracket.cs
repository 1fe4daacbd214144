using UnityEngine;

[AddComponentMenu("")]
public class ScreenScreenTournamentBracket : PoolScreen {

	/// <summary>
	/// Initializes a new instance of the <see cref="ScreenScreenTournamentBracket"/> class.
	/// </summary>
	public ScreenScreenTournamentBracket() 
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}
	
	/// <summary>
	/// Raises the screen spawn event.
	/// </summary>
	public override void OnScreenSpawn ()
	{
	}
	
	/// <summary>
	/// Raises the despawn event.
	/// </summary>
	public override void OnDespawn ()
	{
	}
}
