/*
 * Drives a sibling ParticleEmitter from one strength value by blending each of its settings
 * between an inspector-set min_ value and max_ value. Start caches the emitter and warns if there
 * is none. UpdateScale overrides the base hook: it eases the input by squaring it, clamps it to
 * 0..1, and writes every blended value back to the emitter. Outside play mode Start never runs, so
 * the emitter is looked up on demand there.
 */
using UnityEngine;

[AddComponentMenu("FX/FXScaler - EllipsoidParticleEmitter")]
public class FXScaler_EllipsoidParticleEmitter : FXScaler_Base {
	private ParticleEmitter pe;

	/// <summary>
	/// Each min_ field is the value applied when the eased pct is 0, and its max_ partner is the
	/// value applied when it is 1.
	/// </summary>
	public float min_minSize = 0;
	public float min_maxSize = 0;
	public float min_minEnergy = 0;
	public float min_maxEnergy = 0;
	public float min_minEmission = 0;
	public float min_maxEmission = 0;
	public Vector3 min_worldVelocity = Vector3.zero;
	public Vector3 min_localVelocity = Vector3.zero;
	public Vector3 min_rndVelocity = Vector3.zero;
	public float min_emitterVelocityScale = 0;
	public float min_angularVelocity = 0;
	public float min_rndAngularVelocity = 0;

	public float max_minSize = 0;
	public float max_maxSize = 0;
	public float max_minEnergy = 0;
	public float max_maxEnergy = 0;
	public float max_minEmission = 0;
	public float max_maxEmission = 0;
	public Vector3 max_worldVelocity = Vector3.zero;
	public Vector3 max_localVelocity = Vector3.zero;
	public Vector3 max_rndVelocity = Vector3.zero;
	public float max_emitterVelocityScale = 0;
	public float max_angularVelocity = 0;
	public float max_rndAngularVelocity = 0;

	private void Start() {
		pe = (ParticleEmitter)GetComponent( "ParticleEmitter" );
		if ( pe == null ) {
			GeneratedPlugin.DebugLogWarning( "FXScaler_EllipsoidParticleEmitter found on object " + gameObject.name + " with no ParticleEmitter component!" );
		}
	}

	public override void UpdateScale( float pct ) {
		// Start only runs in play mode, so editor previews fetch the emitter here the first time
		// they need it.
		if ( !Application.isPlaying && pe == null ) {
			pe = (ParticleEmitter)GetComponent( "ParticleEmitter" );
		}

		if ( pe == null ) {
			return;
		}

		// Squaring gives an ease-in: 0.5 becomes 0.25, so every value sits a quarter of the way
		// from min_ to max_. A negative input squares to a positive one, so -1 acts like 1.
		pct = Mathf.Clamp( pct * pct, 0.0f, 1.0f );


		// Emission stops only when the eased pct is exactly 0, which means an input of 0.
		pe.emit = pct > 0.0f;
		pe.minSize = Mathf.Lerp( min_minSize, max_minSize, pct );
		pe.maxSize = Mathf.Lerp( min_maxSize, max_maxSize, pct );
		pe.minEnergy = Mathf.Lerp( min_minEnergy, max_minEnergy, pct );
		pe.maxEnergy = Mathf.Lerp( min_maxEnergy, max_maxEnergy, pct );
		pe.minEmission = Mathf.Lerp( min_minEmission, max_minEmission, pct );
		pe.maxEmission = Mathf.Lerp( min_maxEmission, max_maxEmission, pct );
		pe.worldVelocity = Vector3.Lerp( min_worldVelocity, max_worldVelocity, pct );
		pe.localVelocity = Vector3.Lerp( min_localVelocity, max_localVelocity, pct );
		pe.rndVelocity = Vector3.Lerp( min_rndVelocity, max_rndVelocity, pct );
		pe.emitterVelocityScale = Mathf.Lerp( min_emitterVelocityScale, max_emitterVelocityScale, pct );
		pe.angularVelocity = Mathf.Lerp( min_angularVelocity, max_angularVelocity, pct );
		pe.rndAngularVelocity = Mathf.Lerp( min_rndAngularVelocity, max_rndAngularVelocity, pct );
	}
}
