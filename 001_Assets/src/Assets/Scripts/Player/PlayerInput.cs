/*
 * Turns touch, tilt and arrow-key input into per-frame control flags on a Skater, and runs the
 * timing state machine for ramp-jump trick inputs. Each Update first clears the skater's per-frame
 * flags. It then records the pointer into a newest-first velocity history and takes a carve value
 * from the thumb control or the device tilt, which becomes turn, carve or slide flags. Swipe
 * directions come from the strongest recent samples, or from the arrow keys, and move the state
 * between RAMP, LAUNCH, LAND, GRAB_MISSED and NONE through SetTrickInputState. That method resets
 * the countdown and the state timer whenever the state changes. Outcomes go to the skater, its
 * SnowboardEffects and its replay.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(ActorBase))]
public class PlayerInput : MonoBehaviour {

	internal Skater	skater;
	
	/// <summary>
	/// Size of the touchVel history allocated in Start. The sampling loops index up to this count,
	/// so it must be set before Start and must not change afterwards.
	/// </summary>
	public int numTouchSamplesForVel = 30;
	
	/// <summary>
	/// Tilt only takes over carving after the finger is lifted. The normalized acceleration x is
	/// scaled and clamped to [-1, 1], so with a scale of 2.0 a tilt x of 0.3 gives a carve of 0.6.
	/// </summary>
	public float tiltDeadZone = 0.2f;
	public float tiltToCarve = 2.0f;
	
	/// <summary>
	/// Refreshed only on frames that add an on-screen velocity sample. ReadSwipe uses it in place
	/// of the touch velocity when its magnitude is above 0.5.
	/// </summary>
	internal Vector2 ControllerRightStick = Vector2.zero;
	
	internal float carveValue = 0;  // -1 far left, 1 max right, 0 centered
	
	internal SnowboardEffects fx;

	/// <summary>
	/// Window lengths are in seconds of stateTimer. A ramp or land window expires after
	/// windowLength - launchClip, which is 1 - 0.2 = 0.8 s with the defaults.
	/// </summary>
	internal float jumpWindowLength = 1f;
	internal float landWindowLength = 1f;
	internal float rampTrickTimerPercentClip = 0.1f;
	public float launchClip = 0.2f;
	
	/// <summary>
	/// One value per mid-air input entry: the timer percent on a hit, -1 on a timeout and -2 on a
	/// wrong direction. It is cleared when LAUNCH is entered.
	/// </summary>
	internal List<float> trickTiming = new List<float>();
	
	/// <summary>
	/// ReadSwipe multiplies this by the screen dpi to get the minimum swipe speed in pixels per
	/// second, e.g. 2.0 * 326 = 652.
	/// </summary>
	internal	float swipeThresholdPerFrame = 2.0f;
	public float slideThreshold = 0.15f;
	internal float	swipeAngle = -1.0f;
	
	/// <summary>
	/// Carve thresholds are tested from largest to smallest, so a value of 0.95 counts as a slide
	/// and not as a carve.
	/// </summary>
	public float slideTrigger = 0.9f;
	public float carveTrigger = 0.6f;
	public float turnTrigger = 0.3f;
	
	private float lastTouchDownTime;
	
	/// <summary>
	/// Nesting counter: input is on while it is above zero. Two DecreaseInputEnable calls need two
	/// IncreaseInputEnable calls to turn input back on, and ResetInputEnable returns it to 1.
	/// </summary>
	private int inputEnabledCount = 1;
	
	/* read-only properties are in the file for easy access, not for external use - don't set! */
	internal bool inputEnabled { get { return (inputEnabledCount > 0); } } // don't set directly, use IncreaseInputEnable/DecreaseInputEnable
	
	internal void IncreaseInputEnable()
	{
		inputEnabledCount++;
	}
	
	internal void DecreaseInputEnable()
	{
		inputEnabledCount--;
	}
	
	internal void ResetInputEnable()
	{
		inputEnabledCount = 1;
	}
	
	// struct used so we can store the time stamp for each sample
	public struct TouchSample
	{
		internal Vector2 touch;
		internal float timeStamp;
	}
	
	/// <summary>
	/// Index 0 holds the newest sample. Each entry is pointer velocity in pixels per second,
	/// stamped with Time.time.
	/// </summary>
	internal TouchSample[] touchVel;

	/// <summary>
	/// Average of the three newest samples, refreshed each frame while riding.
	/// </summary>
	internal Vector2 touchVelAvg;
	
	/// <summary>
	/// Pointer position from the previous frame. A y of zero means no position was read that frame.
	/// </summary>
	private Vector2 lastTouchPos;
	
	/// <summary>
	/// Set while carving with the thumb. After the finger lifts, it keeps the last thumb carve
	/// value until the tilt exceeds the dead zone.
	/// </summary>
	private bool carvingWithFingerOnScreen;
	/// <summary>
	/// Previous frame's carve value, so that carve flags stay on for one frame after the value
	/// drops below the carve threshold.
	/// </summary>
	private float lastCarveAvg = 0.0f;

	void Awake()
	{
		skater = GetComponent<Skater>();
	}
	
	
	// Use this for initialization
	void Start ()
	{
		touchVel = new TouchSample[numTouchSamplesForVel];
		for(int i = 0; i < 3; ++i)
		{
			touchVel[i].touch = Vector2.zero;
		}
		
		carveValue = 0.0f;

		fx = skater.GetComponent<SnowboardEffects>();
		
		Application.targetFrameRate = 30;
	}
	
	// for trick input scoring
	internal float trickTimerPercent;
	
	
	internal float trickTimer = 0;
	/// <summary>
	/// Seconds since the last state change, counted up in DetermineTricksFromTouch and reset by
	/// SetTrickInputState.
	/// </summary>
	internal float stateTimer;
	
	internal bool inTrickWindow;
	internal bool lastFrameInTrickWindow;
	internal TrickInput currentTrickInput;
	/// <summary>
	/// Length of the current window, used as the divisor of trickTimer. It must be set before
	/// SetTrickInputState enters RAMP or LAND, because both copy it into trickTimer.
	/// </summary>
	internal float timeToDisplayTrickInput;
	
	internal TrickInputState trickInputState;
	
	private float timeSinceLastTouch;
	/// <summary>
	/// Set to -1 while waiting on a ramp, to -2 on a failed or missed input, and otherwise to the
	/// trickTimerPercent at the moment of input.
	/// </summary>
	internal float jumpTiming;
	internal float landTiming;
	
	internal bool trickInputSuccess;
	internal bool trickInputFail;
	
	private int lastFrame;
	
	internal int trickInputIndex;
	/// <summary>
	/// Lets DetermineTricksFromTouch notice a move to a new trick entry, so that entry's countdown
	/// starts fresh.
	/// </summary>
	private TrickEntry.TrickInputEntry lastFrameEntry;
	
	internal  float launchTime;

    internal float debugTouchMagnitude;

	// Update is called once per frame
	public void Update()
	{
		if(!skater.racing)
			return;
		// Flags are cleared before they are worked out again, so a flag from an earlier frame
		// cannot carry over.
		ClearFrameWiseInputs();
		
		if (skater == null)
			return;
		
		if(inputEnabled)
		{
			if(!RaceManager.instance.IsPaused())
			{
				// This timer only grows while the race is unpaused.
				timeSinceLastTouch += Time.deltaTime;
			}
			
			UpdateTouch();

			if(InputEx.GetKey(KeyCode.Escape)) // escape.. for killing fullscreen mode
			{
				// exit fullscreen mode
				if (Screen.fullScreen)
				{
					Screen.fullScreen = false;
				}

				// The preference is set to 0 on every frame the key is held, even when the game is
				// already windowed.
				PlayerPrefs.SetInt("Full Screen", 0);
			}

			if(Input.GetKeyDown(KeyCode.G))
			{
				skater.iSilver = true;
			}
		}
	}
	
	void UpdateTouch()
	{
		if(InputEx.GetMouseButtonDown(0)) // touch began
		{
			// A second press within 0.3 s of real time counts as a double tap. That press does not
			// update lastTouchDownTime, so a third press still within 0.3 s of the first also
			// triggers a revert.
			if(Time.realtimeSinceStartup - lastTouchDownTime < 0.3f)
			{
				// a double tap
				skater.iRevert = true;
			}
			else
			{
				lastTouchDownTime = Time.realtimeSinceStartup;
			}
		}
		if (InputEx.GetKeyDown(KeyCode.B))
			skater.iBail = true;
		// Carve and velocity sampling run before trick detection, so ReadSwipe sees this frame's
		// sample.
		DetermineCarveAndVelFromTouch();
		DetermineTricksFromTouch();
		
		TranslateCarveStatusToSkaterInputs();
		
		// After a teleport or a landing the history is cleared, so a jump in pointer position or a
		// swipe made before touchdown is not read as a new swipe.
		if(skater.bTeleportedLastFrame)
		{
			TouchVelZero();
		}
		
		if(!skater.AirState(skater.lState) && skater.AirState(skater.lastFrameLstate))		// We left the air
		{
			TouchVelZero();
		}
	}
	
	/// <summary>
	/// Every timestamp is set to now, so all entries pass GetTouchVelBest's time window but add
	/// nothing.
	/// </summary>
	public void TouchVelZero()
	{
		for(int i=0;i<numTouchSamplesForVel;++i)
		{
			touchVel[i].touch = Vector2.zero;
			touchVel[i].timeStamp = Time.time;
		}
	}
	
	private void TouchVelAdd(Vector2 tv)
	{
		// move the values in the history array back in time one step - from zero
		for(int i = 0; i < numTouchSamplesForVel-1; ++i)
		{
			// Moves each sample one slot toward the end, starting from the end. The oldest sample
			// is overwritten and slot 0 is freed for the new one.
			touchVel[(numTouchSamplesForVel-1)-i] = touchVel[(numTouchSamplesForVel - 2)-i];
		}
		
		// add the new sample to our history queue
		touchVel[0].touch = tv;
		touchVel[0].timeStamp = Time.time;
	}
	
	/// <summary>
	/// Averages the steps newest samples, counting zeroed entries, e.g. (30,0), (0,0), (0,0) gives
	/// (10,0).
	/// </summary>
	private Vector2 GetTouchVelAvg(int steps)
	{
		if(steps > numTouchSamplesForVel)
			GeneratedPlugin.DebugLogError("can't sample more than we keep " + steps + "/" + numTouchSamplesForVel);
		
		Vector2 avg = Vector2.zero;
		for(int i=0;i<steps;++i)
		{
			avg+= touchVel[i].touch;
		}
		
		return (avg/(float)steps);
	}
	
	
	/// <summary>
	/// Averages the samples largest-magnitude velocities from the last duration seconds. Each pass
	/// scans a copy from newest to oldest, takes the largest sample, then zeroes it in the copy so
	/// the next pass finds the next largest. From (300,0), (100,0), (600,0), (50,0) with samples 3,
	/// the result is (1000/3, 0).
	/// </summary>
	public Vector2 GetTouchVelBest(float duration, int samples)
	{
		float min = Time.time - duration;
		TouchSample[] workingSet = new TouchSample[touchVel.Length];
		touchVel.CopyTo(workingSet, 0);
		int[] foundIndices = new int[samples];
		
		// find all 'samples' best points
		for(int i=0;i<samples;++i)
		{
			float best = float.MinValue;
			int bestIndex = -1;
			for(int j=0;j<workingSet.Length;++j)
			{
				// The history is ordered newest-first, so the first sample that is too old ends
				// the scan.
				if(workingSet[j].timeStamp < min)
					break;
				
				float val = workingSet[j].touch.sqrMagnitude;
				if(val > best)
				{
					best = val;				
					bestIndex = j;
				}
			}
			
			foundIndices[i] = bestIndex;
			if(bestIndex >= 0)
			{
				workingSet[bestIndex].touch = Vector2.zero;
			}
		}
		
		Vector2 res = Vector2.zero;
		for(int i=0;i<samples;++i)
		{
			if(foundIndices[i] < 0)
			{
				res += Vector2.zero;
			}
			else
			{
				res += touchVel[foundIndices[i]].touch;
			}
		}
		// The divisor is always samples, so slots without a found sample pull the result toward
		// zero.
		res /= samples;
		
		// use all 'samples' best points, good or bad, to get a feel for the time series of recent input swipes
		return res;
	}

	public bool HasRightStick()
	{
		if (Input.GetKey (KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.DownArrow))
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Vertical defaults to 0.1, so with no keys held the magnitude of 0.1 stays below ReadSwipe's
	/// 0.5 override. A left or right key alone gives a magnitude of about 1.005, which does take
	/// over swipe reading.
	/// </summary>
	public Vector2 GetRightStickInput()
	{
	    Vector2 stick = Vector2.zero;

        // Default to up
        stick.y += 0.1f;

        // Otherwise actually read the input
		if (Input.GetKey (KeyCode.LeftArrow))
		{
			stick.x = -1.0f;
		}
		else if (Input.GetKey (KeyCode.RightArrow))
		{
			stick.x = 1.0f;
		}
		
		if (Input.GetKey (KeyCode.UpArrow))
		{
			stick.y = 1.0f;
		}
		else if (Input.GetKey (KeyCode.DownArrow))
		{
			stick.y = -1.0f;
		}
		
		return stick;
	}
	
	void DetermineCarveAndVelFromTouch()
	{
		Vector2 touchPos = Vector2.zero;
		
		if(RaceManager.instance.IsPaused())
		{
			return;
		}

		
		// No carving is allowed while bailing, at the start, at the gate or in the air. The
		// pointer is still tracked, so swipes keep being sampled.
		if(skater.lState == Skater.Loco.Bailing || skater.lState == Skater.Loco.StartRun || skater.lState == Skater.Loco.Gate )
		{
			carveValue = 0;
			touchPos = InputEx.mousePosition;
		}
		else if (skater.AirState())
		{
			carveValue = 0;
			touchPos = InputEx.mousePosition;
		}
		else if(InputEx.GetMouseButton(0))
		{
			if (!skater.riding.usingSpine)
			{
				carveValue = 0;
			}
			carveValue = ScreenHud.instance.GetCarveFromThumb();
			
			touchPos = InputEx.mousePosition;
			carvingWithFingerOnScreen = true;
		}
		else if (Mathf.Abs(Input.acceleration.x) > tiltDeadZone || !carvingWithFingerOnScreen)
		{
			carvingWithFingerOnScreen = false;
			Vector3 tilt = Input.acceleration.normalized;		// get tilt 
			carveValue = tilt.x * tiltToCarve;
			carveValue = Mathf.Max(-1f, Mathf.Min(1f, carveValue));
		}

		// A sample is only added when this frame's and last frame's y are both nonzero, or both
		// zero, and the position must also be strictly inside the screen. This skips the large
		// jump between having no position and having one. A 20 px move at 30 fps gives 600 px/s.
		if (touchPos.y != 0f || lastTouchPos.y == 0f)
		{
			if (lastTouchPos.y != 0f || touchPos.y == 0f)
			{
				if (touchPos.x > 0f && touchPos.x < Screen.width && touchPos.y > 0f && touchPos.y < Screen.height)
				{
					Vector2 tv = (touchPos - lastTouchPos) / Time.deltaTime;
					TouchVelAdd(tv);

                    ControllerRightStick = GetRightStickInput();
				}
			}
		}
		lastTouchPos = touchPos;
	}
		
	void TranslateCarveStatusToSkaterInputs()
	{
		if(!skater.AirState())
		{
			TranslateCarveStatusToSkaterInputsWhileRiding();
		}
	}
	
	
	void TranslateCarveStatusToSkaterInputsWhileRiding()
	{
		// override default setting if we are carving
		float val = carveValue;

		// negative == left side
		if(val <= -GetSlideTouchOffset())
		{
			skater.iLeftDown = true;
			skater.iLeft = true;
		}
		else if(val >= GetSlideTouchOffset())
		{
			skater.iLeftDown = true;
			skater.iRight = true;
		}
		// positive == right side
		else if(val <= -GetCarveTouchOffset() || lastCarveAvg <= -GetCarveTouchOffset())
		{
			skater.iLeft = true;
			skater.iCarve = true;
		}
		else if(val >= GetCarveTouchOffset() || lastCarveAvg >= GetCarveTouchOffset())
		{
			skater.iRight = true;
			skater.iCarve = true;
		}
		else if(val <= -GetTurnTouchOffset())
		{
			skater.iLeft = true;
		}
		else if(val >= GetTurnTouchOffset())
		{
			skater.iRight = true;
		}
		
		lastCarveAvg = val;
		
		// velocity control
		touchVelAvg = GetTouchVelAvg(3);
	}

	void DetermineTricksFromTouch()
	{
		// trickTimer counts down while stateTimer counts up, both by the skater's own dT. The
		// percent therefore runs from 1 toward 0 across the window.
		stateTimer += skater.dT;
		trickTimer -= skater.dT;
		trickTimerPercent = trickTimer/timeToDisplayTrickInput;
		
		// On the first airborne frame the land trigger is cleared, so a new landing input can be
		// taken.
		if(skater.AirState() && !skater.AirState(skater.lastFrameLstate))
		{
			skater.iLandTriggered = false;
		}
		
		// The ramp window applies while on a ramp and not yet launched, or while it is still open
		// after leaving the ground, and only until the jump is released.
		if (((skater.board.isOnRamp && (trickInputState != TrickInputState.LAUNCH)) || 
			(trickInputState == TrickInputState.RAMP && (skater.AirState() || skater.lState == Skater.Loco.PreFalling))) &&
			!skater.iJumpReleased)
	    {
	        jumpTiming = landTiming = -1;
	        timeToDisplayTrickInput = jumpWindowLength;
	        SetTrickInputState(TrickInputState.RAMP);

	        TrickEntry trick = skater.activeTrick;
	        if (trick == null)
	        {
		        currentTrickInput = TrickInput.UP;
		        // With no trick queued, an upward swipe after 0.25 s is enough to launch.
		        if (stateTimer > 0.25f && ReadJump()) 
		        {
			        skater.iJumpReleased = true;
				    SetTrickInputState(TrickInputState.LAUNCH);
				    jumpTiming = trickTimerPercent;
				    trickInputSuccess = true;
				    if (skater.activeTrick != null)
				    {
					    skater.replay.RecordTrickEntry(skater.activeTrick.id, RaceManager.instance.raceTime, 0, 0);
				    }
		        }
	        }
	        else
	        {
		        currentTrickInput = trick.launchInput;
		        if (ReadTrickInput(trick.launchInput) && stateTimer > 0.20f)
		        {
			        skater.iJumpReleased = true;
			        jumpTiming = trickTimerPercent;
			        // Timing is scored on closeness to the middle of the window: 1 - |t - 0.5| is
			        // 1 at t = 0.5 and 0.5 at either end. The input counts as perfect when
			        // GetTrickPercentMod returns exactly 1.
			        bool perfect = skater.actorStats.GetTrickPercentMod(1f - Mathf.Abs(jumpTiming - 0.5f)) == 1f;
			        fx.TrickInputSuccess (0, perfect);
			        SetTrickInputState(TrickInputState.LAUNCH);
			        trickInputSuccess = true;
				    launchTime = Time.realtimeSinceStartup;
			        skater.jumping.jumpFromRamp = true;
				    
			        if (!skater.AirState())
					{
						skater.DetermineSpinAtLaunch(true, true);
					}
					else
					{
						skater.DetermineSpinAtLaunch(true, false);
					}
				    skater.replay.RecordTrickEntry(skater.activeTrick.id, RaceManager.instance.raceTime, 0, skater.trickRotation);
		        }
		        else if (ReadNotTrickInput(trick.launchInput) && stateTimer > 0.20f)
		        {
			        SetTrickInputState(TrickInputState.LAUNCH);
			        fx.TrickInputFail(true);
			        jumpTiming = -2;
			        trickInputFail = true;
			        skater.DetermineSpinAtLaunch(false, false);
			        skater.replay.RecordTrickEntry(skater.activeTrick.id, RaceManager.instance.raceTime, 1, 0);
		        }
		        else if (stateTimer > jumpWindowLength - launchClip)
		        {
				    if (skater.AirState() || skater.lState == Skater.Loco.PreFalling)
				    {
					    SetTrickInputState(TrickInputState.LAUNCH);
					    fx.TrickInputMissed();
					    jumpTiming = -2;
					    trickInputFail = true;
					    skater.DetermineSpinAtLaunch(false, false);
					    skater.replay.RecordTrickEntry(skater.activeTrick.id, RaceManager.instance.raceTime, 1, 0);
				    }
				
				    if (!skater.board.isOnRamp)
				    {
				        SetTrickInputState(TrickInputState.NONE);
					    skater.replay.RecordTrickEntry(-1, RaceManager.instance.raceTime, 0, 0);
				    }
			    }
			}
	    }
	    else if (skater.jumping.jumpFromRamp && (skater.AirState() || trickInputState == TrickInputState.LAND))
	    {
		    // The land window opens landWindowLength/2 + 0.1 s before the expected air time ends.
		    // For an air time of 2.0 s and the default 1 s window, it opens at 1.4 s in the air.
		    if (trickInputState == TrickInputState.LAND || 
			    (!skater.iLandTriggered && skater.timeInAir + landWindowLength/2f + 0.1f > skater.jumping.airTime))
		    {
			    timeToDisplayTrickInput = landWindowLength;
			    SetTrickInputState(TrickInputState.LAND);
			    if (ReadLand() && stateTimer>0.2f)
			    {
				    skater.iLandTriggered = true;
				    landTiming = trickTimerPercent;
				    trickInputSuccess = true;
				    SetTrickInputState(TrickInputState.NONE);
				    skater.replay.RecordTrickEntry(-1, RaceManager.instance.raceTime, 0, 0);

			    }
			    // A successful landing has already switched to NONE, which reset stateTimer to 0,
			    // so this expiry check cannot also fire on the same frame.
			    if (stateTimer > landWindowLength - launchClip)
			    {
				    landTiming = -2;
				    trickInputFail = true;
				    fx.TrickInputFail(true);
				    SetTrickInputState(TrickInputState.NONE);
				    skater.replay.RecordTrickEntry(-1, RaceManager.instance.raceTime, 0, 0);
			    }
		    }
		    else if (skater.AirState() && skater.jumping.jumpFromRamp)
		    {
			    inTrickWindow = false;
                
                if(skater.activeTrick != null)
                {
				    // Entries are only processed in LAUNCH. After GRAB_MISSED, no later entry is
				    // checked for this jump.
				    if (trickInputState == TrickInputState.LAUNCH)
				    {
					    if(!skater.AirState())
					    {
						    stateTimer = 0;
					    }
					    TrickEntry.TrickInputEntry currentTrickEntry = null;
					    if (trickInputIndex < skater.activeTrick.trickInputs.Length)
					    {
						    currentTrickEntry = skater.activeTrick.trickInputs[trickInputIndex];
						    // An entry whose window would run past airTime - landWindowLength is
						    // skipped, so it cannot overlap the land window.
						    if (currentTrickEntry.time + currentTrickEntry.windowHalfSize > skater.jumping.airTime - landWindowLength)
							    currentTrickEntry = null;
						    
					    }
					    // stateTimer counts from the launch. An entry at time 0.8 with a half size
					    // of 0.2 is open from 0.6 to 1.0 s and counts as missed after 1.0 s.
					    if (currentTrickEntry != null && stateTimer > currentTrickEntry.time + currentTrickEntry.windowHalfSize)
					    {
						    trickInputIndex++;
						    fx.TrickInputMissed();
						    trickInputFail = true;
						    SetTrickInputState(TrickInputState.GRAB_MISSED);
						    skater.replay.RecordTrickEntry(skater.activeTrick.id, RaceManager.instance.raceTime, 2, skater.trickRotation);
						    trickTiming.Add(-1);
					    }
				
					    if (currentTrickEntry != null)
					    {
						    if (stateTimer > currentTrickEntry.time - currentTrickEntry.windowHalfSize)
						    {
							    inTrickWindow = true;
							    // Entering a new entry's window restarts the countdown at twice
							    // the half size and clears the success and fail flags.
							    if (!lastFrameInTrickWindow || currentTrickEntry != lastFrameEntry)
							    {
								    trickTimer = currentTrickEntry.windowHalfSize * 2;
								    trickTimerPercent = 1;
								    trickInputSuccess = false;
								    trickInputFail = false;
							    }
						    }
						    else
						    {
							    inTrickWindow = false;
						    }
					    }
					    else
					    {
						    inTrickWindow = false;
					    }
				
					    if(inTrickWindow)
					    {
						    timeToDisplayTrickInput = currentTrickEntry.windowHalfSize * 2;
						    currentTrickInput = currentTrickEntry.input;
						    // Input is ignored during the first 10% of the window. With a 0.4 s
						    // window, it is accepted after 0.04 s.
						    if (ReadTrickInput(currentTrickEntry.input) && trickTimerPercent < 0.9f)            
						    {
							    trickTiming.Add(trickTimerPercent);
							    trickInputIndex++;
							    trickInputSuccess = true;
							    bool perfect = skater.actorStats.GetTrickPercentMod(1f - Mathf.Abs(trickTimerPercent - 0.5f)) == 1f;
							    fx.TrickInputSuccess (trickInputIndex, perfect);
						    }
						    else if (ReadNotTrickInput(currentTrickEntry.input) && stateTimer>0.20f)
						    {
							    SetTrickInputState(TrickInputState.GRAB_MISSED);
							    fx.TrickInputFail(false);
							    trickTiming.Add(-2);
							    trickInputIndex++;
							    trickInputFail = true;
							    skater.replay.RecordTrickEntry(skater.activeTrick.id, RaceManager.instance.raceTime, 1, skater.trickRotation);
						    }
					    }
				
					    lastFrameEntry = currentTrickEntry;
				    }
                }
                else
                {
                    if(skater.lastTrick == Skater.TrickType.Ollie)
                    {
                        SetTrickInputState(TrickInputState.NONE);
                    }
                    else
                    {
                        SetTrickInputState(TrickInputState.NONE);
                    }
                }
		    }
	    }
	    else if (!skater.AirState() && !skater.board.isOnRamp)
	    {
	        if (ReadSwipeAndRelease(45, 135))
		        skater.iJumpReleased = true;
	    }
	    lastFrameInTrickWindow = inTrickWindow;
	}

    public void SetTrickInputState(TrickInputState state)
	{
		if(state != trickInputState)
		{
			if (state == TrickInputState.NONE)
			{
				trickTimer = 0;
			}
			else
			{
				trickTimer = 0;
				trickTimerPercent = 0;
			}
			// RAMP starts a full countdown from timeToDisplayTrickInput and makes the next queued
			// trick the active one.
			if (state == TrickInputState.RAMP)
			{
				trickTimer = timeToDisplayTrickInput;
				trickTimerPercent = 1;
				trickInputSuccess = false;
				trickInputFail = false;
				
				if (skater.GetNextTrick() != null)
				{
					skater.SetActiveTrick (skater.GetNextTrick());
				}
				skater.trickBackwardsOnSkisLikeABoss = false;
			}
			if (state == TrickInputState.LAUNCH)
			{
				trickInputIndex = 0;
				trickInputSuccess = false;
				trickInputFail = false;
				trickTiming.Clear();
			}
			if (state == TrickInputState.LAND)
			{
				trickInputSuccess = false;
				trickInputFail = false;
				trickTimer = timeToDisplayTrickInput;
				trickTimerPercent = 1;
			}
		}
		// stateTimer only resets on a real change, so calling this with the same state every frame
		// keeps the timer running.
		if (state != trickInputState)
		{
			stateTimer = 0;
		}
		trickInputState = state;
	}
	
	/// <summary>
	/// Angles are in degrees counterclockwise from screen right, with up at 90. RIGHT spans the
	/// 0/360 wrap, so it is tested as two ranges.
	/// </summary>
	private bool ReadTrickInput(TrickInput input)
	{
		bool result = false;
		switch (input)
		{
			case TrickInput.TAP:
				result = ReadTap();
				break;
			case TrickInput.UP:
				result = ReadSwipe(45, 135);
				break;
			case TrickInput.DOWN:
				result = ReadSwipe(225, 315);
				break;
			case TrickInput.LEFT:
				result = ReadSwipe(135, 225);
				break;
			case TrickInput.RIGHT:
				result = ReadSwipe(0, 45) || ReadSwipe(315, 360);
				break;
		}
		return result;
	}
	
	/// <summary>
	/// Detects a swipe away from the expected direction, and only while the finger is held. TAP has
	/// no case, so it never counts as wrong.
	/// </summary>
	private bool ReadNotTrickInput(TrickInput input)
	{
		if (!InputEx.GetMouseButton(0))
			return false;
		bool result = false;
		switch (input)
		{
			case TrickInput.UP:
				result = ReadSwipe(0, 45) || ReadSwipe(135, 360);
				break;
			case TrickInput.DOWN:
				result = ReadSwipe(0, 225) || ReadSwipe(315, 360);
				break;
			case TrickInput.LEFT:
				result = ReadSwipe(0, 135) || ReadSwipe(225, 360);
				break;
			case TrickInput.RIGHT:
				result = ReadSwipe(45, 315);
				break;
		}
		return result;
	}
	                        
	private bool ReadSwipeAndRelease(float min, float max)
	{
		// The swipe is only judged when the button is released or the pointer is off screen. While
		// it is dragged on screen, the result is false.
		bool onScreen = (Input.mousePosition.x > 0) && (Input.mousePosition.x < Screen.width) && (Input.mousePosition.y > 0) && (Input.mousePosition.y < Screen.height);
		if (!InputEx.GetMouseButtonUp(0) && onScreen)
		{
			return false;
		}
		return ReadSwipe(min, max);
	}

	private bool ReadSwipe(float min, float max)
	{
		swipeAngle = -1;
		
		float dpi = Screen.dpi;
		// Screen.dpi can report 0, so 326 is used as a fallback for the speed threshold.
		if(dpi == 0)
		{
			dpi = 326.0f;
		}
		float threshold = swipeThresholdPerFrame * dpi;

		Vector2 trickVel = GetTouchVelBest(.25f, 3);

		if(ControllerRightStick.magnitude > 0.5f)
		{
		    threshold = 0.1f;
		    trickVel = ControllerRightStick;
		}

		// Atan2 returns -180 to 180, and negative angles are wrapped into 0–360 so the range
		// checks match.
		swipeAngle = Mathf.Atan2(trickVel.y, trickVel.x) * Mathf.Rad2Deg;
		if(swipeAngle < 0)
		{
			swipeAngle += 360;
		}

		if(trickVel.magnitude > threshold)
		{
			if(swipeAngle > min && swipeAngle < max)
			{
				return true;
			}
		}
		return false;
	}
	
	
	private bool ReadTap()
	{
		if(InputEx.GetMouseButtonDown(0))
		{
			return true;
		}
		
		return false;
	}
	
	private bool ReadJump()
	{
		
		return ReadSwipe(45, 135);
	}
	
	private bool ReadLand()
	{
		return ReadSwipe(225, 315);
	}
	
	public float GetSlideTouchOffset()
	{
		return (slideTrigger);
	}
	
	public float GetCarveTouchOffset()
	{
		return (carveTrigger);
	}
	
	public float GetTurnTouchOffset()
	{
		return (turnTrigger);
	}
	
	public float GetTweakOffset()
	{
		return (5.0f);
	}
	
	public float GetDeadTouch()
	{
		return (0.01f);
	}
	
	private void ClearFrameWiseInputs()
	{
		// These flags last one frame. iJumpReleased is only cleared on a new skater frame while
		// airborne, so it stays set on the ground until takeoff.
		skater.iJumpHeld = false;
		skater.iLeftUp = false;
		skater.iLeftDown = false;
		skater.iRight = false;
		skater.iLeft = false;
		skater.iCarve = false;
		skater.iRevert = false;
		skater.iTweakHeld = false;
		if (skater.currentFrame != lastFrame)
		{
			if (skater.AirState(skater.lState))
			{
				skater.iJumpReleased = false;
			}
		}
		lastFrame = skater.currentFrame;
	}

}
