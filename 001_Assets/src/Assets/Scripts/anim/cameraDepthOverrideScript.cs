/*
 * Sets this object's camera depth to cameraDepth once, at Start.
 */
using UnityEngine;

public class cameraDepthOverride : MonoBehaviour {	
	public int cameraDepth;
	void Start () 
	{
		camera.depth = cameraDepth;
	}
}
