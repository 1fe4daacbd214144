/*
 * Scales this object's transform between min_scale and max_scale using the eased, clamped pct.
 */
using UnityEngine;

[AddComponentMenu("FX/FXScaler - Mesh")]
public class FXScaler_Mesh : FXScaler_Base {
	public Vector3 min_scale = Vector3.one;
	public Vector3 max_scale = Vector3.one;

	public override void UpdateScale( float pct ) {
		pct = Mathf.Clamp( pct * pct, 0.0f, 1.0f );
		transform.localScale = Vector3.Lerp( min_scale, max_scale, pct );
	}
}
