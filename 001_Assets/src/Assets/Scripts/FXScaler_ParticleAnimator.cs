/*
 * Blends a sibling ParticleAnimator's colour ramp, rotation axes, growth, forces and damping
 * between min_ and max_ settings. UpdateScale squares and clamps pct, then interpolates each
 * value. In the editor it fetches the animator on demand, because Start never ran.
 */
using UnityEngine;

[AddComponentMenu("FX/FXScaler - ParticleAnimator")]
public class FXScaler_ParticleAnimator : FXScaler_Base {
	private ParticleAnimator pa;

	/// <summary>
	/// The loop reads indices 0 to 4 from both colour arrays, so each array must keep at least five
	/// entries.
	/// </summary>
	public Color[] min_colorAnimation = new Color[5];
	public Vector3 min_worldRotationAxis = Vector3.zero;
	public Vector3 min_localRotationAxis = Vector3.zero;
	public float min_sizeGrow = 0;
	public Vector3 min_rndForce = Vector3.zero;
	public Vector3 min_force = Vector3.zero;
	public float min_damping = 0;

	public Color[] max_colorAnimation = new Color[5];
	public Vector3 max_worldRotationAxis = Vector3.zero;
	public Vector3 max_localRotationAxis = Vector3.zero;
	public float max_sizeGrow = 0;
	public Vector3 max_rndForce = Vector3.zero;
	public Vector3 max_force = Vector3.zero;
	public float max_damping = 0;

	/// <summary>
	/// This is a reusable buffer for the blended colours. It is filled on every call and then
	/// handed to the animator, so no new array is allocated per update.
	/// </summary>
	private Color[] curColors = new Color[5];

	private void Start() {
		pa = (ParticleAnimator)GetComponent( "ParticleAnimator" );
		if ( pa == null ) {
			GeneratedPlugin.DebugLogWarning( "FXScaler_ParticleAnimator found on object " + gameObject.name + " with no ParticleAnimator component!" );
		}
	}

	public override void UpdateScale( float pct ) {
		if ( !Application.isPlaying && pa == null ) {
			pa = (ParticleAnimator)GetComponent( "ParticleAnimator" );
		}

		if ( pa == null ) {
			return;
		}

		// For example, an input of 0.5 gives 0.25, so each colour moves a quarter of the way from
		// its min_ value to its max_ value.
		pct = Mathf.Clamp( pct * pct, 0.0f, 1.0f );
		for ( int i = 0; i < 5; ++i ) {
			curColors[i] = Color.Lerp( min_colorAnimation[i], max_colorAnimation[i], pct );
		}
		pa.colorAnimation = curColors;
		pa.worldRotationAxis = Vector3.Lerp( min_worldRotationAxis, max_worldRotationAxis, pct );
		pa.localRotationAxis = Vector3.Lerp( min_localRotationAxis, max_localRotationAxis, pct );
		pa.sizeGrow = Mathf.Lerp( min_sizeGrow, max_sizeGrow, pct );
		pa.rndForce = Vector3.Lerp( min_rndForce, max_rndForce, pct );
		pa.force = Vector3.Lerp( min_force, max_force, pct );
		pa.damping = Mathf.Lerp( min_damping, max_damping, pct );
	}
}
