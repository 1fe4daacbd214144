/*
 * Draws an on-screen replay camera panel and drives a SkaterCam from the mouse and keyboard each
 * frame. OnGUI holds the buttons: switch between orbit and free camera, set orbit offsets and
 * field of view, cycle camera modes, and hide the panel or the main UI. Update reads right-mouse
 * drags and movement keys. In orbit mode a drag turns cam.pullbackRot, and in free mode it turns
 * and moves the camera transform itself. The shared skaterTarget keeps the skater while the camera
 * is detached, so that leaving free cam or closing the panel can reattach it.
 */
using UnityEngine;
using System.Net.Mail;
using PlayerIOClient;

public class ReplayCameraInterface : MonoBehaviour {
	/// <summary>
	/// OnGUI and Update both use cam without a null check, so it must be assigned before either
	/// runs.
	/// </summary>
	internal SkaterCam cam;
	
	private bool bTargetOverride;
	private bool bBaseOverride;
	private bool freeCam;
	/// <summary>
	/// The Hide button sets this, and only the H key in Update clears it; while it is true, OnGUI
	/// draws nothing.
	/// </summary>
	private bool hideThis;
	private bool hideUI;
	private bool fovOverride;
	
	private Skater skaterTarget;
	
	private Vector3 mouseDown;
	
	Rect titleRect = new Rect(10, 10, 200, 20);
	Rect freeCamRect = new Rect(40, 35, 200, 20);
	Rect targetRect = new Rect (40,60,200,20);
	Rect baseRect = new Rect (40,85,200,20);
	/// <summary>
	/// The target and base offset sliders share these three rects, so with both toggles on, the two
	/// slider sets draw in the same place.
	/// </summary>
	Rect targetXRect = new Rect (240,35,100,20);
	Rect targetYRect = new Rect (350,35,100,20);
	Rect targetZRect = new Rect (460,35,100,20);
	Rect hideRect = new Rect (40,110,200,20);
	Rect uiRect = new Rect (40,135,200,20);
	Rect modeRect = new Rect (40,160,200,20);
	Rect fovRect = new Rect (40,185,200,20);
	Rect fovSliderRect = new Rect (240,185,200,20);
	Rect ghostQualityRect = new Rect (40,210,200,20);
	Rect resetRect = new Rect (40,245,200,20);
	
	/// <summary>
	/// Grows by 0.01 per frame while any movement key is held and is capped at 1, so full speed
	/// comes after 100 frames; releasing all keys drops it back to 0.
	/// </summary>
	private float momentum = 0;
	
	public float yawMultiplier = 1;
	
	void OnGUI () {
		if (hideThis) return;
		if (GUI.Button(titleRect, "Replay Camera Interface")) {
			if (skaterTarget != null)
				cam.SetTarget(skaterTarget.transform);
			RaceManager.instance.EnterExitReplayCameraSetting(false);
		}
		if (GUI.Button(freeCamRect, freeCam ? "Free Cam" : "Orbit Cam")) {
			freeCam = !freeCam;
			// Entering free cam stores the followed skater and detaches the camera; leaving it
			// reattaches the stored skater.
			if (freeCam) {
				skaterTarget = cam.skater;
				GeneratedPlugin.DebugLog("cam target stored " + skaterTarget);
				cam.SetTarget(null);
			}
			else  {
				GeneratedPlugin.DebugLog("cam target assigned " + skaterTarget);
				cam.SetTarget(skaterTarget.transform);
			}
		}
		
		if (!freeCam) {
			if (GUI.Button(targetRect, "Target Offset " + cam.replayTargetOffsetOverride))
				bTargetOverride = !bTargetOverride;
			if (GUI.Button(baseRect, "Base Offset " + cam.replayBaseOffsetOverride))
				bBaseOverride = !bBaseOverride;
			if (bTargetOverride) {
				cam.replayTargetOffsetOverride.x = GUI.HorizontalSlider(targetXRect, cam.replayTargetOffsetOverride.x, -10, 10);
				cam.replayTargetOffsetOverride.y = GUI.HorizontalSlider(targetYRect, cam.replayTargetOffsetOverride.y, -10, 10);
				cam.replayTargetOffsetOverride.z = GUI.HorizontalSlider(targetZRect, cam.replayTargetOffsetOverride.z, -10, 10);
			}
			if (bBaseOverride) {
				cam.replayBaseOffsetOverride.x = GUI.HorizontalSlider(targetXRect, cam.replayBaseOffsetOverride.x, -10, 10);
				cam.replayBaseOffsetOverride.y = GUI.HorizontalSlider(targetYRect, cam.replayBaseOffsetOverride.y, -10, 10);
				cam.replayBaseOffsetOverride.z = GUI.HorizontalSlider(targetZRect, cam.replayBaseOffsetOverride.z, -10, 10);
			}
		}
		else {
			GUI.Button(targetRect, "WASD Sht/Cntrl Mouse");
		}
		
		if (GUI.Button(hideRect, "Hide this"))
			hideThis = true;
		if (GUI.Button(uiRect, "Hide UI")) {
			hideUI = !hideUI;
			QUALARASystem.instance.camera.enabled = !hideUI;
		}
		
		// Any mode other than the three checked below, including DRAG_MODE, is labelled "follow".
		string m = "follow";
		if (cam.mode == SkaterCam.Mode.FIXED_ROT)
			m = "fixed rotation";
		if (cam.mode == SkaterCam.Mode.FIXED_POS)
			m = "fixed position";
		if (cam.mode == SkaterCam.Mode.STATIC )
			m = "static";
		// The cycle runs FIXED_ROT, FIXED_POS, STATIC, DRAG_MODE, then back to FIXED_ROT; any
		// other mode jumps to FIXED_ROT.
		if (GUI.Button(modeRect, m)) {
			if (cam.mode == SkaterCam.Mode.FIXED_ROT)
				cam.mode = SkaterCam.Mode.FIXED_POS;
			else if (cam.mode == SkaterCam.Mode.FIXED_POS)
				cam.mode = SkaterCam.Mode.STATIC;
			else if (cam.mode == SkaterCam.Mode.STATIC)
				cam.mode = SkaterCam.Mode.DRAG_MODE;
			else
				cam.mode = SkaterCam.Mode.FIXED_ROT;
		}
		if (GUI.Button(fovRect, fovOverride ? "FOV OVERRIDE OFF" : "FOV OVERRIDE")) 
			fovOverride = !fovOverride;
		
		if (fovOverride) {
			// A negative value means no override, so on first enable the slider starts from the
			// main camera's current FOV instead of -1.
			if (cam.fieldOfViewOverride < 0)
				cam.fieldOfViewOverride = Camera.main.fieldOfView;
			cam.fieldOfViewOverride = GUI.HorizontalSlider(fovSliderRect, cam.fieldOfViewOverride, 20, 120);
		}
		else 
			cam.fieldOfViewOverride = -1;
		
		if (GUI.Button(ghostQualityRect, "Ghosts on Full"))
			RaceManager.instance.GhostsOnFull(true);
		
		// This restores the rolling offsets and DRAG_MODE only; freeCam and the FOV override keep
		// their state.
		if(GUI.Button(resetRect, "Reset to Defaults")) {
			cam.replayTargetOffsetOverride = cam.rollingTargetOffset;
			cam.replayBaseOffsetOverride = cam.rollingBaseOffset;
			cam.replayCameraOverrides = false;
			cam.mode = SkaterCam.Mode.DRAG_MODE;
		}
	}
	
	void Update() {
		if (!freeCam) {
			if (InputEx.GetMouseButtonDown(1)) {
				mouseDown = InputEx.mousePosition;
			}
			else if (InputEx.GetMouseButton(1)) {
				
				float pullbackRotX = cam.pullbackRot.eulerAngles.x;
				float pullbackRotY = cam.pullbackRot.eulerAngles.y;
				// Only the larger drag axis applies. For example, 5 px right and 2 px up adds 5
				// times yawMultiplier to yaw and leaves pitch alone; equal movement on both axes
				// changes nothing.
				if (Mathf.Abs(InputEx.mousePosition.x - mouseDown.x) > Mathf.Abs(InputEx.mousePosition.y - mouseDown.y)) {
					pullbackRotY += (InputEx.mousePosition.x - mouseDown.x) * yawMultiplier;
				}
				if (Mathf.Abs(InputEx.mousePosition.x - mouseDown.x) < Mathf.Abs(InputEx.mousePosition.y - mouseDown.y)) {
					pullbackRotX += (InputEx.mousePosition.y - mouseDown.y) * yawMultiplier;
				}
				cam.pullbackRot = Quaternion.Euler(pullbackRotX, pullbackRotY, 0);
				// Resetting the anchor every frame makes each step a per-frame delta rather than
				// the distance from the first press.
				mouseDown = InputEx.mousePosition;
			}
		}
		if (freeCam) {
			if (InputEx.GetMouseButtonDown(1)) {
				mouseDown = InputEx.mousePosition;
			}
			else if (InputEx.GetMouseButton(1)) {
				
				float camRotX = cam.transform.rotation.eulerAngles.x;
				float camRotY = cam.transform.rotation.eulerAngles.y;
				if (Mathf.Abs(InputEx.mousePosition.x - mouseDown.x) > Mathf.Abs(InputEx.mousePosition.y - mouseDown.y)) {
					camRotY += (InputEx.mousePosition.x - mouseDown.x);
				}
				if (Mathf.Abs(InputEx.mousePosition.x - mouseDown.x) < Mathf.Abs(InputEx.mousePosition.y - mouseDown.y)) {
					// Unlike the orbit branch, free cam negates the vertical delta for pitch and
					// ignores yawMultiplier.
					camRotX += -(InputEx.mousePosition.y - mouseDown.y);
				}
				cam.transform.rotation = Quaternion.Euler(camRotX, camRotY, 0);
				mouseDown = InputEx.mousePosition;
			}
			
			// Shift and Control move the camera along its own up axis; opposite keys held together
			// cancel out but still build momentum.
			bool moved = InputEx.GetKey(KeyCode.W) || InputEx.GetKey(KeyCode.S) || InputEx.GetKey(KeyCode.A) || InputEx.GetKey(KeyCode.D) || InputEx.GetKey(KeyCode.LeftShift) || InputEx.GetKey(KeyCode.LeftControl);
			if (moved) {
				momentum = Mathf.Min(momentum + 0.01f, 1);
				if (InputEx.GetKey(KeyCode.W))
					cam.transform.position += cam.transform.forward * momentum;
				if (InputEx.GetKey(KeyCode.S))
					cam.transform.position -= cam.transform.forward * momentum;
				if (InputEx.GetKey(KeyCode.A))
					cam.transform.position -= cam.transform.right * momentum;
				if (InputEx.GetKey(KeyCode.D))
					cam.transform.position += cam.transform.right * momentum;
				if (InputEx.GetKey(KeyCode.LeftShift))
					cam.transform.position += cam.transform.up * momentum;
				if (InputEx.GetKey(KeyCode.LeftControl))
					cam.transform.position -= cam.transform.up * momentum;
			}
			else
				momentum = 0;
		}
		// This runs in either camera mode, so H always brings the hidden panel back.
		if (InputEx.GetKey(KeyCode.H))
			hideThis = false;
	}
}
