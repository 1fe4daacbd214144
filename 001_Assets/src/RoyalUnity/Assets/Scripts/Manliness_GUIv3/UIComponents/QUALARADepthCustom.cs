/*
 * Holds only data, a reference Transform and an integer depth offset, with no logic.
 */
using UnityEngine;

[AddComponentMenu("")]
public class QUALARADepthCustom : MonoBehaviour
{
	public Transform depthReference;

	public int depthOffset;

	public QUALARADepthCustom()
	{
	}
}
