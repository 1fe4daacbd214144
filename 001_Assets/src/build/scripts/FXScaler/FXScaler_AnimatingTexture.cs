/*
 * Drives a sibling Animating_Texture_Script's framesPerSecond from the scale percentage passed to
 * UpdateScale, easing quadratically between the min and max fields and doing nothing when that
 * script is absent.
 */
using UnityEngine;

[AddComponentMenu("FX/FXScaler - AnimatingTexture")]
public class FXScaler_AnimatingTexture : FXScaler_Base
{
	//references
	private Animating_Texture_Script	ats;

	//parameters
	public float	min_framesPerSecond	= 12f;
	public float	max_framesPerSecond	= 12f;


	private void Start()
	{
		this.ats = this.GetComponent<Animating_Texture_Script>();
		if(this.ats==null)
		{
			GeneratedPlugin.DebugLogWarning("FXScaler_AnimatingTexture found on object " + this.name + " with no Animating_Texture_Script component!");
			return;
		}
	}

	public override void UpdateScale(float pct)
	{
		// Start does not run outside play mode, so the script reference is looked up here on
		// demand.
		if(!Application.isPlaying && this.ats==null)
		{
			this.ats = this.GetComponent<Animating_Texture_Script>();
		}
		if(this.ats==null)
			return;

		// Squaring eases the curve and makes a negative pct act like its positive: pct 0.5 gives
		// 0.25, so with 12 and 24 fps the result is 15.
		pct = Mathf.Clamp(pct*pct,0f,1f);

		this.ats.framesPerSecond = Mathf.Lerp(this.min_framesPerSecond,this.max_framesPerSecond,pct);
	}
}
