/*
 * Depth equals spacerSize element depths: the default 25 gives 0.125.
 */
using UnityEngine;

public class QUALARADepthSpacer : MonoBehaviour
{
	public int spacerSize = 25;

	public QUALARADepthSpacer()
	{
	}

	public float GetDepth()
	{
		return 0.0050000004f * (float)this.spacerSize;
	}
}
