/*
 * Drives a camera in one of several modes chosen by the public mode field, reading mouse movement
 * as a per-frame delta. Each Update computes that delta and binds the target from a SkaterCam on
 * the same object the first time. It then runs an enter step when the mode has changed, followed
 * by the current mode's update. Orbit and fixed modes copy the SkaterCam's current offset on entry
 * and share targetOffset and a kept distance. Free, orbit and fixed modes cast rays against layer
 * mask 1 so the camera stops at geometry.
 */
using UnityEngine;

public class DirectCameraControl : MonoBehaviour {

	public enum Mode
	{
		SkaterCam=0, //normal skater camera
		FreeCam, // basically like a flying camera
		OrbitCam, // like an orbital strike camera or something - orbits a specified thing, looking at it at all times
		FixedCam, // A camera looking at something from a static position
		ProfileCam, // A camera specific to the Profile
		NumModes
	}
	public Mode mode;
	/// <summary>
	/// Starts at SkaterCam (value 0), so a camera set to OrbitCam or FixedCam in the inspector runs
	/// its enter step on the first Update.
	/// </summary>
	internal Mode lastMode;
	float lastMouseX, lastMouseY;
	/// <summary>
	/// Hold the previous frame's deltas after the mode has thresholded, clamped or averaged them;
	/// orbit drags average against these.
	/// </summary>
	float lastDX,lastDY;
	public float cameraMoveSpeed = 5.0f;
	public float pitchSpeed = 0.1f;
	public float yawSpeed = -0.1f;
	public bool orbitMode = false;
	public float orbitPitchSpeed = -1.0f;
	public float orbitYawSpeed = -1.0f;
	/// <summary>
	/// Mouse deltas under this many pixels are ignored in free and orbit drags; mouseMaxThresh
	/// clamps orbit drags only.
	/// </summary>
	public int mouseThresh=3;
	public int mouseMaxThresh = 10;

	GameObject target;
	bool firstFrame;
	public bool fixedMode;
	
	/// <summary>
	/// Shared by orbit, fixed and profile modes: entering orbit or fixed copies it from the
	/// SkaterCam, and profile mode overwrites it every frame.
	/// </summary>
	internal Vector3 targetOffset = Vector3.zero;
	PlayerInput input;
	
	float fixedDist = 2;
	float deltaX;
	float deltaY;

	
	public float offset_forward = 2;
	public float offset_up = 1.5f;
	public float offset_right = 0.0f;

	public float look_offset_forward = 0.0f;
	public float look_offset_up = 2.0f;
	public float look_offset_right = .7f;

	SkaterCam skaterCam;

	/// <summary>
	/// Orbit radius from the offset pivot; w/s change it and a blocked ray shortens it.
	/// </summary>
	float orbitDistance;

	// Use this for initialization
	void Start () {
		lastMouseX = Input.mousePosition.x;
		lastMouseY = Input.mousePosition.y;
		lastDX = 0;
		lastDY = 0;

		targetOffset = Vector3.zero;
		firstFrame = true;
	}
	
	RaycastHit hit;

	// Update is called once per frame
	public void Update () {
		if (input==null)
		{
			input = GameObject.FindObjectOfType(typeof(PlayerInput)) as PlayerInput;
		}

		deltaX = Input.mousePosition.x - lastMouseX;
		deltaY = Input.mousePosition.y - lastMouseY;

		//don't do camera stuff if we clicked on the UI
		if(Input.mousePosition.y > Screen.height - 55)
		{
			// Mouse y counts up from the bottom, so movement in the top 55 pixels is ignored; on a
			// 1080-pixel screen that is y above 1025.
			deltaX = deltaY = 0;
		}

		// Runs before the enter step so OrbitEnter and FixedEnter have skaterCam and target on the
		// very first Update; when a SkaterCam exists it also replaces any target given to
		// SetTarget earlier.
		if (firstFrame)
		{
			firstFrame = false;
			skaterCam = this.GetComponent<SkaterCam>();
			if (skaterCam)
			{
				target= ((Component)skaterCam.target).gameObject;
			}
		}

		// The enter step runs once per change because lastMode is only updated after the mode's
		// update below.
		if (mode != lastMode)
		{
			//Transition ENTER
			switch (mode)
			{
			case Mode.OrbitCam:
				OrbitEnter();
				break;
			case Mode.FixedCam:
				FixedEnter();
				break;
			}
		}

		// Transition logic goes here
		switch (mode)
		{			
		case Mode.SkaterCam:
			skaterCam.LateTick();
			break;
		case Mode.FreeCam:
			UpdateFreeCam();
			break;
		case Mode.OrbitCam:
			UpdateOrbitCam();
			break;
		case Mode.FixedCam:
			UpdateFixedCam();
			break;
		case Mode.ProfileCam:
			UpdateProfileCam();
			break;
		}	
		lastMode = mode;

		// Stored after the mode update, so lastDX and lastDY keep the deltas as the mode changed
		// them, not the raw movement.
		lastMouseX = Input.mousePosition.x;
		lastMouseY = Input.mousePosition.y;
		lastDX = deltaX;
		lastDY = deltaY;
	}
	
	void UpdateFreeCam()
	{
		Vector3 oldpos = transform.position;
		if (Input.GetKey("w"))
			transform.position += (transform.forward) * cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("s"))
			transform.position -= (transform.forward) * cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("a"))
			transform.position -= (transform.right) * cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("d"))
			transform.position += (transform.right) * cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("q"))
			transform.position += (transform.up) * cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("e"))
			transform.position -= (transform.up) * cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("left"))
			transform.position -= (transform.right) * cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("right"))
			transform.position += (transform.right) * cameraMoveSpeed * Time.deltaTime;

		// Casts from the old position along this frame's movement to one unit past it; on a hit
		// the camera is put one unit short of the hit point.
		if (Physics.Raycast(oldpos, (transform.position-oldpos).normalized, out hit, (transform.position - oldpos).magnitude + 1 , 1))
		{
			transform.position = hit.point - (transform.position-oldpos).normalized;
		}
		
		if (Input.GetMouseButton(0))
		{

			// The drag turns by pitchSpeed and yawSpeed degrees per pixel and forces roll to zero;
			// deltaX 10 with yawSpeed -0.1 turns yaw by -1 degree.
			if (Mathf.Abs(deltaX) < mouseThresh)
				deltaX = 0;
			
			if (Mathf.Abs(deltaY) < mouseThresh)
				deltaY = 0;
			
			transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x + deltaY*pitchSpeed, transform.rotation.eulerAngles.y + deltaX * yawSpeed, 0);
		}
	}
	
	/// <summary>
	/// Needs skaterCam and target already set; the current distance to the target becomes the orbit
	/// radius.
	/// </summary>
	public void OrbitEnter()
	{
		targetOffset = skaterCam.currentTargetOffset;
		orbitDistance = (transform.position - target.transform.position).magnitude;
		GeneratedPlugin.DebugLog("target Offset "+targetOffset);
	}
	
	void UpdateOrbitCam()
	{
		if (Input.GetKey("w"))
			orbitDistance -= cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("s"))
			orbitDistance += cameraMoveSpeed * Time.deltaTime;
		
		if (Input.GetKey("a"))
			targetOffset.z -= 1 * Time.deltaTime;
		
		if (Input.GetKey("d"))
			targetOffset.z += 1 * Time.deltaTime;
		
		if (Input.GetKey("up"))
			targetOffset.y -= 1 * Time.deltaTime;
		
		if (Input.GetKey("down"))
			targetOffset.y += 1 * Time.deltaTime;
		
		if (Input.GetKey("left"))
			targetOffset.x -= 1 * Time.deltaTime;
		
		if (Input.GetKey("right"))
			targetOffset.x += 1 * Time.deltaTime;

		// The offset is in the target's local space, so a/d and the arrow keys move the pivot
		// relative to the target's facing at one unit per second.
		Vector3 targ_point = target.transform.position +  target.transform.rotation * targetOffset;
		
		if (Input.GetMouseButton(0))
		{
			if (Mathf.Abs(deltaX) < mouseThresh)
				deltaX = 0;
			
			if (Mathf.Abs(deltaY) < mouseThresh)
				deltaY = 0;
			
			// Clamp, then average with last frame's delta: deltaX 14 with mouseMaxThresh 10
			// becomes 10, and with lastDX 6 becomes 8.
			if (Mathf.Abs(deltaX) > mouseMaxThresh)
				deltaX = mouseMaxThresh * Mathf.Sign(deltaX);

			if (Mathf.Abs(deltaY) > mouseMaxThresh)
				deltaY = mouseMaxThresh * Mathf.Sign(deltaY);

			if (deltaX != 0)
				deltaX = (deltaX + lastDX)/2.0f;
			
			if (deltaY != 0)
				deltaY = (deltaY + lastDY)/2.0f;
			
			
			// The camera sits orbitDistance back along its forward and slides by an amount scaled
			// by distance, so a drag turns a similar angle at any range, then faces the pivot
			// again; the next frame re-places it at orbitDistance.
			transform.position = targ_point- (transform.rotation * Vector3.forward) * orbitDistance;
			fixedDist = (targ_point - transform.position).magnitude;
			transform.position += transform.right * deltaX * orbitYawSpeed * Time.deltaTime * (fixedDist);
			transform.position += transform.up * deltaY * orbitPitchSpeed * Time.deltaTime * (fixedDist);
			Vector3 dir = targ_point - transform.position;
			transform.rotation = Quaternion.LookRotation(dir.normalized);
		}
		else
		{
			transform.position = targ_point- (transform.rotation * Vector3.forward) * orbitDistance;
		}
		// A blocked ray moves the camera to the hit and shortens orbitDistance, so it stays closer
		// after the obstruction clears until w/s change it.
		if (Physics.Raycast(targ_point, (transform.position-targ_point).normalized, out hit, (transform.position-targ_point).magnitude, 1))
		{
			transform.position = hit.point;
			orbitDistance = (targ_point -transform.position).magnitude;
		}
	}
	
	public void FixedEnter()
	{
		targetOffset = skaterCam.currentTargetOffset;
		fixedDist = ((target.transform.position + target.transform.rotation * targetOffset) - transform.position).magnitude;
	}

	void UpdateFixedCam()
	{
		// The camera keeps its own rotation; the offset is rotated by the camera, not the target,
		// and fixedDist is measured back along the camera's forward.
		transform.position =  target.transform.position + transform.rotation * targetOffset - transform.rotation * Vector3.forward * fixedDist;
		// On a hit the camera moves to the hit point, but fixedDist is left alone, so the full
		// distance returns once the ray is clear.
		if (Physics.Raycast(target.transform.position + targetOffset, (transform.position - (target.transform.position + targetOffset)).normalized, out hit, (transform.position - (target.transform.position + targetOffset)).magnitude, 1))
		{
			transform.position = hit.point;
		}
	}
	
	void UpdateProfileCam()
	{
		// Offsets follow the target's forward, up and right axes, for both the camera position and
		// the point it looks at.
		targetOffset = target.transform.forward * offset_forward + offset_up * target.transform.up + offset_right * target.transform.right;
		transform.position = target.transform.position + targetOffset;
		transform.rotation = Quaternion.LookRotation((target.transform.position + (look_offset_up * target.transform.up + look_offset_right*target.transform.right + look_offset_forward*target.transform.forward)) - transform.position);
	}
	
	/// <summary>
	/// Replaced on the first Update when a SkaterCam is present.
	/// </summary>
	public void SetTarget(Transform t)
	{
		target = t.gameObject;
	}
}
