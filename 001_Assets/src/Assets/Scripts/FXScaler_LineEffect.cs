/*
 * Blends a sibling LineEffect's geometry, colours, zig-zag, tracer and audio settings between
 * paired min_ and max_ values. Start caches the component and warns if it is missing. UpdateScale
 * eases its input by squaring it and clamping it to 0..1, then interpolates each field. Outside
 * play mode it looks the component up on demand.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("FX/FXScaler - Line Effect")]
public class FXScaler_LineEffect : FXScaler_Base {
	private LineEffect le;

	/// <summary>
	/// The two fixed-point lists are matched index by index, so the min_ and max_ lists need the
	/// same length for points to be blended.
	/// </summary>
	public List<Vector3> min_fixedPoints = new List<Vector3>();
	public float min_startWidth = 1.0f;
	public float min_endWidth = 1.0f;
	public Color min_startColor = Color.white;
	public Color min_endColor = Color.white;
	public int min_numZigs = 0;
	public float min_minZigScale = 0;
	public float min_maxZigScale = 0;
	public float min_minZigAmp = 0;
	public float min_maxZigAmp = 0;
	public float min_minTracerLength = 1.0f;
	public float min_maxTracerLength = 1.0f;
	public float min_volume = 1.0f;
	public float min_minPitch = 1.0f;
	public float min_maxPitch = 1.0f;
	public float min_minDistance = 5.0f;
	public float min_maxDistance = 50.0f;

	public List<Vector3> max_fixedPoints = new List<Vector3>();
	public float max_startWidth = 1.0f;
	public float max_endWidth = 1.0f;
	public Color max_startColor = Color.white;
	public Color max_endColor = Color.white;
	public int max_numZigs = 0;
	public float max_minZigScale = 0;
	public float max_maxZigScale = 0;
	public float max_minZigAmp = 0;
	public float max_maxZigAmp = 0;
	public float max_minTracerLength = 1.0f;
	public float max_maxTracerLength = 1.0f;
	public float max_volume = 1.0f;
	public float max_minPitch = 1.0f;
	public float max_maxPitch = 1.0f;
	public float max_minDistance = 5.0f;
	public float max_maxDistance = 50.0f;

	private void Start() {
		le = (LineEffect)GetComponent( "LineEffect" );
		if ( le == null ) {
			GeneratedPlugin.DebugLogWarning( "FXScaler_LineEffect found on object " + gameObject.name + " with no LineEffect component!" );
		}
	}

	public override void UpdateScale( float pct ) {
		// Start does not run in the editor, so an editor-time call finds the LineEffect here.
		if ( !Application.isPlaying && le == null ) {
			le = (LineEffect)GetComponent( "LineEffect" );
		}

		if ( le == null ) {
			return;
		}

		pct = Mathf.Clamp( pct * pct, 0.0f, 1.0f );
		// Points are blended only when both lists exist and hold the same nonzero count. Otherwise
		// the line keeps its current points. le.fixedPoints is written by index, so it must hold
		// at least that many entries.
		if ( min_fixedPoints != null && max_fixedPoints != null && min_fixedPoints.Count == max_fixedPoints.Count && max_fixedPoints.Count > 0 ) {
			for ( int i = 0; i < max_fixedPoints.Count; ++i ) {
				le.fixedPoints[i] = Vector3.Lerp( min_fixedPoints[i], max_fixedPoints[i], pct );
			}
		}
		le.lineStartWidth = Mathf.Lerp( min_startWidth, max_startWidth, pct );
		le.lineEndWidth = Mathf.Lerp( min_endWidth, max_endWidth, pct );
		le.lineStartColor = Color.Lerp( min_startColor, max_startColor, pct );
		le.lineEndColor = Color.Lerp( min_endColor, max_endColor, pct );
		// The zig count is blended as a float and then rounded. For example, with min 2, max 6 and
		// an eased pct of 0.25, the result is 3.0, which rounds to 3.
		le.numZigs = Mathf.RoundToInt( Mathf.Lerp( (float)min_numZigs, (float)max_numZigs, pct ) );
		le.minZigScale = Mathf.Lerp( min_minZigScale, max_minZigScale, pct );
		le.maxZigScale = Mathf.Lerp( min_maxZigScale, max_maxZigScale, pct );
		le.minZigAmp = Mathf.Lerp( min_minZigAmp, max_minZigAmp, pct );
		le.maxZigAmp = Mathf.Lerp( min_maxZigAmp, max_maxZigAmp, pct );
		le.minTracerLength = Mathf.Lerp( min_minTracerLength, max_minTracerLength, pct );
		le.maxTracerLength = Mathf.Lerp( min_maxTracerLength, max_maxTracerLength, pct );
		le.lineVolume = Mathf.Lerp( min_volume, max_volume, pct );
		le.minPitch = Mathf.Lerp( min_minPitch, max_minPitch, pct );
		le.maxPitch = Mathf.Lerp( min_maxPitch, max_maxPitch, pct );
		le.minDistance = Mathf.Lerp( min_minDistance, max_minDistance, pct );
		le.maxDistance = Mathf.Lerp( min_maxDistance, max_maxDistance, pct );
	}
}
