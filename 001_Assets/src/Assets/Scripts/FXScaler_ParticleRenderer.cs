/*
 * Blends a sibling ParticleRenderer's camera-velocity, length, velocity and maximum-particle-size
 * settings between min_ and max_ values. UpdateScale squares and clamps pct before interpolating.
 * Outside play mode it looks the renderer up on demand, since Start has not cached it.
 */
using UnityEngine;

[AddComponentMenu("FX/FXScaler - ParticleRenderer")]
public class FXScaler_ParticleRenderer : FXScaler_Base {
	private ParticleRenderer pr;

	public float min_cameraVelocityScale = 0;
	public float min_lengthScale = 0;
	public float min_velocityScale = 0;
	public float min_maxParticleSize = 0;

	public float max_cameraVelocityScale = 0;
	public float max_lengthScale = 0;
	public float max_velocityScale = 0;
	public float max_maxParticleSize = 0;

	private void Start() {
		pr = (ParticleRenderer)GetComponent( "ParticleRenderer" );
		if ( pr == null ) {
			GeneratedPlugin.DebugLogWarning( "FXScaler_ParticleRenderer found on object " + gameObject.name + " with no ParticleRenderer component!" );
		}
	}

	public override void UpdateScale( float pct ) {
		if ( !Application.isPlaying && pr == null ) {
			pr = (ParticleRenderer)GetComponent( "ParticleRenderer" );
		}

		if ( pr == null ) {
			return;
		}

		// Squaring eases the change in: an input of 0.5 moves each value only 25 percent of the
		// way toward its max_ value.
		pct = Mathf.Clamp( pct * pct, 0.0f, 1.0f );
		pr.cameraVelocityScale = Mathf.Lerp( min_cameraVelocityScale, max_cameraVelocityScale, pct );
		pr.lengthScale = Mathf.Lerp( min_lengthScale, max_lengthScale, pct );
		pr.velocityScale = Mathf.Lerp( min_velocityScale, max_velocityScale, pct );
		pr.maxParticleSize = Mathf.Lerp( min_maxParticleSize, max_maxParticleSize, pct );
	}
}
