/*
 * Scaler base whose UpdateScale does nothing; play-mode enables call it with 0.
 */
using UnityEngine;

public class FXScaler_Base : MonoBehaviour
{
	public bool isInitialized = false;

	private void OnEnable()
	{
		if(Application.isPlaying)
		{
			this.UpdateScale(0f);
		}
	}

	public virtual void UpdateScale(float pct)
	{
	}
}
