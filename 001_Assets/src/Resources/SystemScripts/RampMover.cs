using UnityEngine;

public class RampMover : MonoBehaviour {

	public Vector3 target;
	public float lerpTime;
	public float startDelay;

	private Vector3 startingPos;

	private float timer;
	private float delayTimer;

	// Use this for initialization
	void Start () {
		startingPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		//delay start
		delayTimer += Time.deltaTime;	
		if (delayTimer < startDelay) return;

		//move the ramp
		timer += Time.deltaTime;
		if (timer > lerpTime) timer -= lerpTime;
		
		float lerper;
		if (timer < lerpTime/2f)
		{
			lerper = timer/(lerpTime/2f);			
		}
		else
		{
			lerper = 2f-timer/(lerpTime/2f);
		}
		transform.position = Vector3.Lerp(startingPos, startingPos + target, lerper);
	}
}
