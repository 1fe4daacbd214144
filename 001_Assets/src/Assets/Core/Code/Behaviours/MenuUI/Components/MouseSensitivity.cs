/*
 * Maps the stored mouse sensitivity, from 0.1 to 1.0, onto a 0–1 slider and back, saving it in
 * PlayerPrefs.
 */
using UnityEngine;

[AddComponentMenu( "" )]
public class MouseSensitivity : SliderBase
{
	float maxSensitivity = 1.0f;
	float minSensitivity = 0.1f;

	public override float GetSliderValue(){

		float value = PlayerPrefs.GetFloat( "Mouse Sensitivity", InputEx.defaultSensitivity );
		// For example, a stored 0.55 gives (0.55 - 0.1) / 0.9 = 0.5. This is not clamped, so a
		// value outside 0.1–1.0 leaves the 0–1 range.
		float newVal = ( value - minSensitivity ) / ( maxSensitivity - minSensitivity );

		return newVal;
	}

	public override void OnSliderUpdated( float val ){

        float newVal = Mathf.Clamp01( val );
        newVal = Mathf.Lerp( minSensitivity, maxSensitivity, newVal );
        PlayerPrefs.SetFloat( "Mouse Sensitivity", newVal );
        InputEx.SetSensitivity();
	}
	
}
