/*
 * Moves and aims a camera that trails a skater or another target, one step per LateTick call.
 * UpdateParamsFromState first runs a small mode state machine from the skater's locomotion state
 * and eases the current target and base offsets toward per-state ideals. SetPositionAndRotation
 * then builds a look-at point and a camera position for the mode, pushes the position through
 * three collision passes in a fixed order (target line, floor pitch, wall yaw), and writes the
 * transform. pullbackRot, leadPitch, lastCamTarget and the wall-collision timer and flag carry
 * over between frames. SetTarget must run first, since LateTick does nothing without a target.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Needs a Camera on the same object; Awake lets only one such camera survive, and that one
/// persists across scene loads.
/// </summary>
[AddComponentMenu("Third Person Camera/SkaterCam")]
[RequireComponent(typeof(Camera))]
class SkaterCam : MonoBehaviour {

	/// <summary>
	/// UpdateParamsFromState moves only among DRAG, VERT, FALL, OLLIE and GRIND, but its locomotion
	/// switch can force DRAG or GRIND from any mode; the other modes come from SetTarget or direct
	/// writes to the field.
	/// </summary>
	public enum Mode { LEAD_MODE, RAGDOLL_MODE, DRAG_MODE, GRIND_MODE, VERT_MODE, OLLIE_MODE, FALL_MODE, WIN_MODE, FIXED_ROT, FIXED_POS, STATIC }

	/// <summary>
	/// SetTarget points this at the "Skater/SkaterRoot" child when the given transform has a Skater
	/// and that child exists, otherwise at the given transform.
	/// </summary>
	internal Transform target;
	/// <summary>
	/// Null in RAGDOLL_MODE; several placement methods dereference it without checking, so they
	/// rely on the mode matching.
	/// </summary>
	internal Skater skater;
	/* input */
	public bool debug                       = false;
	public bool bVertMode                    = true;
	public bool bVertNoPitch                 = true;
	public bool bVertHalfPitch               = true;
	public bool bVertRightOffset             = true;
	public bool bOllieTargetFloor            = true;
	public bool bDebugLines                  = false;
	public bool bGroundPitchAndRoll          = false;
	public bool bVertAirPitchAndRoll         = false;
	public bool bOllieTargetUpBaseFloor      = false;
	public bool experimentalCameraDirectMode = false;

	//placement, in coords local to the skater.
	// constant distances
	public Vector3 speedBaseOffset = new Vector3( 0, -0.1f, -0.7f );
	public Vector3 phoneBaseOffset = new Vector3( 0, 0, -0.5f );
	// fov modified, scales up as player goes faster
	public float slowFOV = 60f;
	public float fastFOV = 70f;
	public float powderFOV = 60f;
	// speed range
	public float slow = 7f;
	public float fast = 10f;
	// where cam looks and derives offset position from
	public Vector3 carvingTargetOffset = new Vector3( .5f,  .9f, 0f );
	public Vector3 rollingTargetOffset = new Vector3( .75f, .9f, 0f );
	public Vector3 crouchingTargetOffset = new Vector3( .5f, .3f, 0f );
	public Vector3 airTargetOffset = new Vector3( 0f, .4f, 0f );
	public Vector3 grindingTargetOffset = new Vector3( .75f, .4f, 0f );
	public Vector3 endRunBaseOffset = new Vector3( .75f,0f, 3f );
	public Vector3 rollingBaseOffset = new Vector3( 0f,0f, -2f );
	public Vector3 crouchingBaseOffset = new Vector3( 0f, 0f, -2f );
	public Vector3 kickingTargetOffset = new Vector3( .75f, .8f, 0f );
	public Vector3 manualTargetOffset = new Vector3( 0f, .25f, 0f );
	public Vector3 vertTargetOffset = new Vector3( 0f, .4f, 0f );
	public Vector3 vertBaseOffset = new Vector3( 1.4f, 0f, -1.4f );
	public Vector3 kickingBaseOffset = new Vector3( 0f, 0f, -2.5f );
	public Vector3 ollieBaseOffset = new Vector3( 0f, 0f, -2.5f );
	public Vector3 manualBaseOffset = new Vector3( 1, 0.25f, -1.5f );
	public Vector3 bigAirOffset = new Vector3( .5f,.5f,-10f );
	public float landingImpactToJogCamera = 5f;

	//lerp, t refers to time unless otherwise specified
	public float targetBaseLerp = 1f;
	/// <summary>
	/// targetBaseLerp is used as a per-frame blend fraction after dividing by 30: the default 1
	/// moves the offsets 1/30 of the way each frame, a landing's 10 moves them a third.
	/// </summary>
	public float landingTargetBaseLerp = 10f;
	public float ollieTargetBaseLerp = 5f;
	public float crouchTargetBaseLerp = .25f;
	public float crouchToCameraDuckDelay = 2f;
	public float ollieRayDist = 1.8f;

	/// <summary>
	/// These three are rewritten by UpdateParamsFromState according to the locomotion state.
	/// </summary>
	internal float currentStartRotAngle = 30f;
	internal float currentStopRotAngle = 10f;
	internal float currentRotLerp = 0.25f;

	public float vertOutRotLerp = 5f;
	public float rollingRotAngle = 30f;
	public float airRotAngle = 360f;
	public float standingTurnRotAngle = 60f;
	public float carvingRotAngle = 60f;
	public float powerSlideRotAngle = 120f;
	public float rollingRotLerp = 1f;
	public float turningRotLerp = 3f;
	public float crouchingRotLerp = 3f;

	//collision controls
	public float collsionRadius = .25f;
	/// <summary>
	/// floorCollisionMaxPitchAdust is both the decay rate of floorPitchOffset per second and twice
	/// the first pitch step of the floor search; with 48 and a minimum of .01 the search takes 12
	/// halving steps, 24 degrees down to about 0.012.
	/// </summary>
	public float floorCollisionTargetOffset = .1f;
	public float floorCollisionBaseOffset = .1f;
	public float floorCollisionMaxPitchAdust = 48f;
	public float floorCollisionMinPitchAdjust = .01f;
	public int numArrows = 16;
	public float wallCollisionTargetOffset = .2f;
	public float wallCollisionBaseOffset = .5f;
	/// <summary>
	/// With 180 and 15 the wall search tries 12 coarse yaw steps, then halves from 7.5 degrees down
	/// past wallCollisionMinYawAdjust (.1), which is 7 refinement steps.
	/// </summary>
	public float wallCollisionMaxYawFirstStep = 15f;
	public float wallCollisionMaxYawAdjust = 180f;
	public float wallCollisionMinYawAdjust = .1f;
	public float landingTime = .25f;
	public float landingDip = .5f;
	/// <summary>
	/// Added to the drag base only when bOllieTargetFloor is off and bOllieTargetUpBaseFloor is on;
	/// CalculateGrindTargetPos zeroes it.
	/// </summary>
	Vector3 lastOllieOffset = Vector3.zero;

	/// <summary>
	/// CalculateLeadPitch probes the terrain this many units ahead of the look-at point along the
	/// camera's flattened view direction.
	/// </summary>
	public float targetLead = 10f; //looks at the spot in front of the skater by this much

	/// <summary>
	/// Rate used to ease leadPitch; SetTarget sets 30 so the next CalculateLeadPitch snaps instead
	/// of easing, and that method puts it back to 2 after every call.
	/// </summary>
	internal float pitchLeadLerpRate = 2f;

	/// <summary>
	/// Modulus for cycling bigAirType on each new air state; with 2 it alternates between 0 and 1.
	/// </summary>
	internal int numBigAirTypes = 2;

	public float fieldOfView = 80;

	//big air mode camera cuts
	public float bigAirMinTime = 3f;
	/// <summary>
	/// A jump uses the big-air framing only when its predicted airTime exceeds bigAirMinTime, and
	/// only between launch and land trims: with airTime 5 and both trims 1, from timeInAir 1 to 4.
	/// </summary>
	public float bigAirLaunchTime = 1f;
	public float bigAirLandTime = 1f;
	public float bigAirLerp = 2.5f;
	public float bigAirSideDist = 3f;
	public float bigAirFrontDist = 7f;

	/// <summary>
	/// Blend fraction between the carried-forward point and the fresh one in the drag and grind
	/// calculations; StartReplayEditCam sets 1, which makes the result equal the fresh point.
	/// </summary>
	float lerpRate = .1f;

	/// <summary>
	/// Any positive value pins the main camera FOV every frame; -1 leaves the speed-based FOV in
	/// charge.
	/// </summary>
	internal float fieldOfViewOverride = -1f;
	public float pitchFromTerrainMultiplier = 1.1f;

	Transform myTransform;
	internal Mode mode; // camera states
	/// <summary>
	/// Set when geometry lies between the skater and the look-at point; while set, the next frame
	/// skips smoothing so the corrected positions are used directly.
	/// </summary>
	bool wallCollisionBetweenTargetAndOffset = false;
	internal bool bigAirMode;
	internal bool replayCameraOverrides; // enable replay camera controlling, overrides normal update
	internal bool replayCameraEditing;
	internal Vector3 replayTargetOffsetOverride; // replay camera variable
	internal Vector3 replayBaseOffsetOverride;   // replay camera variable
	/// <summary>
	/// Mirrors the turn side: exactly -1 flips the lateral target offset in UpdateParamsFromState.
	/// </summary>
	private float turnCommitment { get { return skater.riding.actualCommitment; } }

	/* private */
	internal Vector3 currentTargetOffset;
	Vector3 currentBaseOffset;

	Vector3 idealTargetOffset;
	Vector3 idealBaseOffset;

	float originalTargetBaseLerp;
	internal float crouchingTimer = 0f;

	/// <summary>
	/// Rotation written to the camera each frame; lead and vert placement fall back to it when
	/// there is no skater.
	/// </summary>
	Quaternion qrot = Quaternion.identity; //current ideal rot

	float ragDollDist;

	/// <summary>
	/// Orientation that swings currentBaseOffset around the look-at point; eased toward the
	/// skater's heading each frame, given lead pitch, and overwritten by grind placement and the
	/// wall search.
	/// </summary>
	internal Quaternion pullbackRot;
	float timeInAir = 0f;
	float dT;
	float transitionTime;
	float timeIntoCurrentTransition;
	bool inTransition = false;
	bool grindingLastFrame;

	/// <summary>
	/// Target position at the end of the previous LateTick that ran; deltaSkater is measured from
	/// it.
	/// </summary>
	Vector3 lastTargetPosition;
	/// <summary>
	/// Look-at point chosen last frame after collision; shifted by deltaSkater and blended with the
	/// fresh point so the view follows smoothly.
	/// </summary>
	Vector3 lastCamTarget;

	/// <summary>
	/// Decays toward zero in UpdateGroundCollision; while positive, a clear view still rebuilds the
	/// base at zero pitch.
	/// </summary>
	float floorPitchOffset;
	bool wallCollisionLastFrame;
	/// <summary>
	/// True from SetTarget until the end of the next LateTick that runs; it disables smoothing so
	/// the camera does not drift in from its previous subject.
	/// </summary>
	bool firstFrameWithThisTarget = false;
	float landingTimer;
	bool crouching;
	Vector3 deltaSkater;
	Quaternion oldPullbackRot;
	/// <summary>
	/// Seconds during which smoothing and pullbackRot easing are skipped; set to 0.5 by the wall
	/// search and 1 on bounces, and counted down only while the skater moves faster than
	/// epsilonSpeed.
	/// </summary>
	float wallCollisionTimer = 0f;

	RaycastHit hit;

	/// <summary>
	/// Set by UpdateWallCollision when both sides are blocked; SetPositionAndRotation then puts the
	/// look-at point straight over the skater.
	/// </summary>
	bool uglyTargetOverride;
	/// <summary>
	/// Terrain pitch in radians from CalculateLeadPitch; drag and vert placement convert it to
	/// degrees and negate it into pullbackRot's x angle.
	/// </summary>
	float leadPitch;
	bool bigAirJump;
	/// <summary>
	/// Eased 10% toward the board's ground normal on every UpdateIdealRot call, and that runs three
	/// times per normal frame, so it moves three steps a frame.
	/// </summary>
	Vector3 interpedGroundNormal;

	/// <summary>
	/// When Camera.main already belongs to another object this one destroys itself; otherwise it is
	/// kept through scene loads.
	/// </summary>
	void Awake () {
		myTransform = transform;
		// Destroy this camera if another main camera already exists
		if (Camera.main != null &&  Camera.main.gameObject != gameObject) {
			UnityEngine.Object.Destroy(gameObject);
		} else {
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
	}

	void Start () {
		myTransform = transform;
		mode = Mode.DRAG_MODE;
		// UpdateParamsFromState overwrites targetBaseLerp every frame, so the inspector value is
		// kept here and restored each time.
		originalTargetBaseLerp = targetBaseLerp;
		// Only the camera's yaw is kept; pitch and roll start at zero.
		pullbackRot = Quaternion.Euler(0, myTransform.rotation.eulerAngles.y, 0);
		floorPitchOffset = 0;
		wallCollisionTimer = 0;
		currentBaseOffset = rollingBaseOffset;
		currentTargetOffset = rollingTargetOffset;
		GetComponent<Camera>().fieldOfView = fieldOfView;
		if ( target != null ) lastTargetPosition = target.position;
		// Starts at 1 so the first air state advances it to 0 when numBigAirTypes is 2.
		bigAirType = 1;
	}
		

	public void RestoreDefaults() {

	}

	public void LateTick () {
		// When this returns early lastTargetPosition is not updated, so the first deltaSkater
		// after resuming spans the whole paused interval.
		if ( target != null && target.gameObject.activeSelf && enabled ) {
			if ( skater != null ) {
				// At the gate or below 3 units per second the camera holds still.
				if ( skater.lState == Skater.Loco.Gate || skater.velocity.magnitude < 3) return;
			}
			// Uses the skater's own step when there is one, so easing matches the skater's
			// simulation.
			dT = skater != null ? skater.dT : Time.deltaTime;

			deltaSkater = target.position-lastTargetPosition;

			// During ollie states the carried-forward points shift only horizontally, so they do
			// not follow jump height directly.
			if ( skater != null && skater.OllieState(skater.lState) ) {
				deltaSkater.y = 0;
			}

			// Offsets and mode must be current before placement reads them.
			UpdateParamsFromState();
			if (experimentalCameraDirectMode)
			{
				SetPositionAndRotationCameraFirst();
			}
			else
			{
				SetPositionAndRotation();
			}
			// Saved only after placement, because placement used the old value through
			// deltaSkater.
			lastTargetPosition = target.position;
			firstFrameWithThisTarget = false;
		}
	}
	int bigAirType;

	/// <summary>
	/// Sets mode and the per-state ideal offsets, lerp rates and timers, adds the carve offset and
	/// mirroring, updates FOV, and finally eases the current offsets toward the ideals. Returns
	/// without changes when there is no skater.
	/// </summary>
	void UpdateParamsFromState () {
		if ( skater == null ) return;

		// Both flags are recomputed below every frame and read later by CalculateDragBasePos.
		bigAirMode = false;
		bigAirJump = false;

		///if we started a new vert air state, then switch to the next one
		if(numBigAirTypes >= 0)
		{
			// Rising edge only: the skater is in the air now and was not last frame.
			if (skater.AirState() && !skater.AirState(skater.lastFrameLstate))
			{
				bigAirType = (bigAirType + 1) % numBigAirTypes;
			}
		}

		// DRAG goes to VERT on a vert launch that is not an acid drop (with bVertMode on), to FALL
		// otherwise, and to OLLIE or FALL in the air; VERT returns to DRAG on ground snap; OLLIE
		// and FALL return to DRAG once no longer airborne.
		switch ( mode ) {
			case Mode.DRAG_MODE:

				if ( skater.lState == Skater.Loco.VertLaunch ) {
					if ( !skater.jumping.acidDrop && bVertMode ) {
						mode = Mode.VERT_MODE;
					} else {
						mode = Mode.FALL_MODE;
					}
				} else if ( skater.AirState(skater.lState) ) {
					if ( skater.OllieState(skater.lState) && !skater.jumping.jumpFromRamp ) {
						mode = Mode.OLLIE_MODE;
						// timeInAir restarts on entering ollie mode and accumulates in OLLIE and
						// FALL.
						timeInAir = 0;
					} else {
						mode = Mode.FALL_MODE;
					}
				} 
				break;
			case Mode.VERT_MODE:
				if ( skater.groundSnapping ) {
					mode = Mode.DRAG_MODE;
				} else if ( skater.jumping.acidDrop ) {
					mode = Mode.FALL_MODE;
				}
				break;
			case Mode.GRIND_MODE:
					if ( skater.lState == Skater.Loco.Dismounting ) {
						mode = Mode.FALL_MODE;
					}
					if ( skater.lState == Skater.Loco.OllieFromGrind || skater.lState == Skater.Loco.NollieFromGrind ) {
						mode = Mode.OLLIE_MODE;
				}
				break;
			case Mode.OLLIE_MODE:
			case Mode.FALL_MODE:
				timeInAir += dT;
				if ( !skater.AirState(skater.lState) ) {
					mode = Mode.DRAG_MODE;
				}
				break;
		}

		// Defaults for this frame; the switch below overrides only what each state needs.
		targetBaseLerp = originalTargetBaseLerp;
		idealBaseOffset = rollingBaseOffset;
		idealTargetOffset = rollingTargetOffset;
		crouching = false;
		switch ( skater.lState ) {
			case Skater.Loco.RunningOut:
			case Skater.Loco.Bailing:
				// Running out or bailing forces DRAG whatever the transition above chose.
				mode = Mode.DRAG_MODE;
				break;
			case Skater.Loco.ToeBouncing:
			case Skater.Loco.ChestBouncing:
			case Skater.Loco.AirBouncing:
				// Bounces hold off smoothing and rotation easing for one second of movement.
				wallCollisionTimer = 1f;
				break;
			case Skater.Loco.Ollie:
			case Skater.Loco.Nollie:
			case Skater.Loco.OllieFromGrind:
			case Skater.Loco.NollieFromGrind:
			case Skater.Loco.Dismounting:
			case Skater.Loco.VertLaunch:
			case Skater.Loco.VertAir:
			case Skater.Loco.AirSwitchFeet:
			case Skater.Loco.VertSwitchFeet:
			case Skater.Loco.Falling:
				// Acid drops and transfers use the vert target offset and leave the base at its
				// default.
				if ( skater.jumping.acidDrop || skater.jumping.transferOut ) {
					idealTargetOffset = vertTargetOffset;
					GeneratedPlugin.DebugLogError ("acid drop?");
				} else {
					// Airborne: target centred laterally with the air depth, camera at the ollie
					// distance.
					idealTargetOffset.z = airTargetOffset.z;
					idealTargetOffset.x = 0;
					idealBaseOffset = ollieBaseOffset;

					if(numBigAirTypes >= 0)
					{
						if ( skater.jumping.airTime > bigAirMinTime && skater.timeInAir > bigAirLaunchTime && skater.timeInAir < skater.jumping.airTime - bigAirLandTime ) {
							// Writes the public bigAirOffset itself; with bigAirSideDist 3 its z
							// becomes -3 and stays so.
							bigAirOffset.z = -bigAirSideDist;
							idealBaseOffset = bigAirOffset;
							bigAirMode = true;
						}
					}
					// Short jumps turn at the turning rate; long jumps use a slower base blend,
					// the big-air rotation rate and the air target height.
					if ( skater.jumping.airTime <= bigAirMinTime ) {
						currentRotLerp = turningRotLerp;
					} else {
						targetBaseLerp = 1f;
						currentRotLerp = bigAirLerp;
						bigAirJump = true;
						idealTargetOffset.y = airTargetOffset.y;
					}
				}
				break;
			case Skater.Loco.LandingGood:
			case Skater.Loco.LandingUnknown:
				targetBaseLerp = landingTargetBaseLerp;
				// Only landings harder than landingImpactToJogCamera arm landingTimer.
				if ( skater.jumping.landingImpact > landingImpactToJogCamera ) {
					landingTimer = landingTime;
				} else {
					landingTimer = 0f;
				}
				break;
			case Skater.Loco.Grinding:
				idealTargetOffset = grindingTargetOffset;
				if ( skater.grindLeft ) idealTargetOffset.x *= -1;
				idealBaseOffset = crouchingBaseOffset;
				targetBaseLerp = 1;
				// During replays the grind offsets are used without forcing GRIND_MODE.
				if(!RaceManager.instance.IsReplay())
					mode = Mode.GRIND_MODE;
				break;
			default:
				currentRotLerp = rollingRotLerp;
				currentStartRotAngle = rollingRotAngle;
				break;
		}
		// On the ground the target offset is replaced by the carving offset scaled by the carve
		// input, e.g. x 0.5 with carveValue -0.6 gives -0.3, negated again when fakey.
		if ( skater.AirState() ) {
		} else {
			idealTargetOffset = carvingTargetOffset;
			idealTargetOffset.x *= skater.input.carveValue*( skater.fakey ?-1:1 );
		}
		//sorta speed cam fov adjust
		if(fieldOfViewOverride > 0) {
			// Writes Camera.main, not necessarily this object's camera.
			Camera.main.fieldOfView = fieldOfViewOverride;
		}
		else
		if(RaceManager.instance.IsRacing())
		{
			if ( skater.riding.speedBoost > 0 ) {
				// Example: slowFOV 60, fastFOV 70 and speedBoost at half its maximum aim at 65,
				// approached at 5·deltaTime per frame; without boost it eases back to slowFOV at
				// deltaTime per frame.
				Camera.main.fieldOfView = Mathf.Lerp( Camera.main.fieldOfView, slowFOV + (fastFOV-slowFOV)*(skater.riding.speedBoost/skater.riding.speedBoostMaxSpeedBonus), 5f*Time.deltaTime );
			} else {
				Camera.main.fieldOfView = Mathf.Lerp( Camera.main.fieldOfView, slowFOV, Time.deltaTime );
			}
		}

		// Carving or power sliding widens the lateral offset by 1+|commitment|, e.g. -0.3 with
		// commitment 0.5 becomes -0.45; commitment of exactly -1 and fakey each flip the sign.
		if ( skater.lState != Skater.Loco.Grinding ) {
			if ( skater.IsCarving(skater.lState) || skater.IsPowerSliding(skater.lState) ) {
				idealTargetOffset.x *= (1+Mathf.Abs( turnCommitment ));
			}
			if ( turnCommitment == -1f ) {
				idealTargetOffset.x *= -1;
			}
			if ( skater.fakey ) {
				idealTargetOffset.x *= -1;
			}

		}
		// crouchingTimer counts seconds while crouching and is zeroed otherwise.
		if ( crouching ) {
			crouchingTimer += dT;
		} else {
			crouchingTimer = 0;
		}
		// Frame-count easing capped at 1: targetBaseLerp 1 closes 1/30 of the gap per frame, 30 or
		// more jumps straight to the ideal.
		currentBaseOffset = Vector3.Lerp( currentBaseOffset, idealBaseOffset, Mathf.Min( 1, targetBaseLerp/30f) );
		currentTargetOffset = Vector3.Lerp( currentTargetOffset, idealTargetOffset, Mathf.Min( 1, targetBaseLerp/30f) );
		// Replay overrides replace the eased values outright.
		if(replayCameraOverrides)
		{
			currentTargetOffset = replayTargetOffsetOverride;
			currentBaseOffset = replayBaseOffsetOverride;
		}
	}

	/// <summary>
	/// Builds the fresh look-at point and camera position for the current mode, then runs
	/// target-line, floor and wall collision in that order, because each later pass works from the
	/// earlier one's result and the target pass can move the look-at point. The final rotation is
	/// computed from the corrected pair.
	/// </summary>
	void SetPositionAndRotation() {
		// While bailing the camera holds its transform.
		if ( skater != null && skater.lState == Skater.Loco.Bailing ) return;

		uglyTargetOverride = false;

		Vector3 newBasePos = Vector3.zero;
		Vector3 newTargetPos = Vector3.zero;

		// The timer counts down only while moving, so a skater stopped against a wall keeps
		// smoothing disabled.
		if ( skater && skater.velocity.magnitude > skater.riding.epsilonSpeed) {
			wallCollisionTimer = Mathf.Max(0, wallCollisionTimer-dT);
		}

		Quaternion targetQrot = Quaternion.identity;

		switch ( mode ) {
			case Mode.LEAD_MODE:
				if ( skater ) {
					// In lead mode grind-related states use a fixed offset rotated by qrot and
					// look at the target directly.
					if ( skater.lState == Skater.Loco.Grinding || skater.lState == Skater.Loco.Dismounting || skater.lState == Skater.Loco.OllieFromGrind) {
						newBasePos = target.position + qrot*currentBaseOffset;
						newTargetPos = target.position;
						break;
					}
				}
				if ( skater != null ) {
					qrot = target.rotation;
				}
				newTargetPos = CalculateLeadTargetPos();
				newBasePos = CalculateLeadBasePos( newTargetPos );
				break;
			case Mode.GRIND_MODE:
				newTargetPos = CalculateGrindTargetPos();
				newBasePos = CalculateGrindBasePos( newTargetPos );
				break;
			case Mode.DRAG_MODE:
			case Mode.OLLIE_MODE:
			case Mode.FALL_MODE:
			case Mode.WIN_MODE:
				newTargetPos = CalculateDragTargetPos();
				CalculateLeadPitch( newTargetPos ); // affects leadPitch
				newBasePos = CalculateDragBasePos( newTargetPos );
				break;
			case Mode.VERT_MODE:
				newTargetPos = CalculateDragTargetPos();
				CalculateLeadPitch( newTargetPos ); // affects leadPitch
				newBasePos = CalculateVertBasePos( newTargetPos );
				break;
			case Mode.RAGDOLL_MODE:
				newTargetPos = target.position;
				// Ragdoll keeps the distance measured in SetTarget along the current line of sight
				// to the target.
				targetQrot = Quaternion.LookRotation( newTargetPos - myTransform.position );
				newBasePos = newTargetPos - targetQrot*Vector3.forward*ragDollDist;
				break;
			case Mode.FIXED_ROT:
				newTargetPos = CalculateDragTargetPos();
				newBasePos = newTargetPos + pullbackRot*currentBaseOffset;
				break;
			case Mode.FIXED_POS:
				newTargetPos = CalculateDragTargetPos();
				newBasePos = myTransform.position;
				break;
			case Mode.STATIC:
				newBasePos = myTransform.position;
				newTargetPos = newBasePos + myTransform.forward*10;
				break;
		}

		// This pass may move the look-at point; the out argument replaces newTargetPos before the
		// floor and wall passes.
		newBasePos = UpdateTargetToOffsetCollision( newTargetPos, newBasePos, out newTargetPos );
		newBasePos = UpdateGroundCollision( newTargetPos, newBasePos );
		newBasePos = UpdateWallCollision( newTargetPos, newBasePos );

		if(uglyTargetOverride)
		{
			//hard cut of the target back over the skater, prevents the camera from looking through a wall
			Vector3 n = Vector3.zero;
			n.y = currentTargetOffset.y;
			// The override drops the lateral and depth target offsets and keeps only the height.
			newTargetPos = target.position + skater.myTransform.rotation*(n);
		}

		targetQrot = UpdateIdealRot( newTargetPos, newBasePos );
		qrot = targetQrot;

		// Stored after collision, so next frame's smoothing starts from the corrected look-at
		// point.
		lastCamTarget = newTargetPos;

		myTransform.position = newBasePos;
		myTransform.rotation = qrot;
	}

	/// <summary>
	/// Estimates the slope ahead: a ray runs targetLead units from the look-at point along the
	/// flattened view direction, then rays cast 8 units down at its end and under the camera
	/// shifted by the skater's motion. Pitch is atan2(rise, run) times pitchFromTerrainMultiplier,
	/// clamped to ±π/3: a point 2 higher over 10 gives 0.197 rad, 0.217 after ×1.1. Layer mask 1
	/// limits every ray to layer 0.
	/// </summary>
	void CalculateLeadPitch( Vector3 idealTarget ) {
		float newPitch;
		// The local shadows the lerpRate field, so this never changes the drag blend.
		float lerpRate = pitchLeadLerpRate;

		if ( target ) {
			Vector3 up = Vector3.up;
			Vector3 horzF = (idealTarget-myTransform.position); 
			horzF = MathUtil.ProjectOntoPlane( horzF, up ).normalized;

			Vector3 sFor = deltaSkater;
			// When the skater barely moved, its forward vector offsets the under-camera probe
			// instead.
			if ( deltaSkater.magnitude < 0.01f ) {
				sFor = skater.transform.forward;
			}
			Vector3 forwardPoint = idealTarget + horzF*targetLead;

			bool hitFor = Physics.Raycast( idealTarget, (forwardPoint-idealTarget).normalized, out hit, (forwardPoint-idealTarget).magnitude, 1 );

			// When the forward ray hits something, leadPitch keeps last frame's value.
			if ( hitFor ) {
				newPitch = 0f;
			} else {
				if ( Physics.Raycast( forwardPoint, -up, out hit, 8f, 1 ) ) {
					if(debug) GeneratedPlugin.DebugLog ("temp camera pitch predict forward point "+hit.point);
					if(debug) MathUtil.DrawCross(hit.point, Color.magenta);
					Vector3 forward = hit.point;
					if ( Physics.Raycast( myTransform.position+sFor, -up, out hit, 8f, 1 ) ) {
						Vector3 back = hit.point;
						Vector3 dist = forward-back;
						float y = dist.y;
						dist.y = 0f;
						float x = dist.magnitude;
						newPitch = Mathf.Atan2( y,x );
						newPitch *= pitchFromTerrainMultiplier;

						if(skater.groundSnapping) {
							newPitch = Mathf.Max(-Mathf.PI/3, newPitch);
						}
						else
						{
							newPitch = Mathf.Max(-Mathf.PI/3, newPitch);
						}
						newPitch = Mathf.Min( Mathf.PI/3, newPitch);
						if(debug) GeneratedPlugin.DebugLog( "temp camera pitch predict under point "+back+" pitch "+newPitch );
						if(debug) MathUtil.DrawCross( back, Color.cyan );
					} else {
						if(debug) GeneratedPlugin.DebugLog( "temp camera pitch predict under point MISSES" );
						// No ground under the camera: a fixed π/6.
						newPitch = Mathf.PI/6;
					}
				} else {
					if(debug) GeneratedPlugin.DebugLog( "temp camera pitch predict forward point MISSES" );
					//once we get into aerial territory, look up a little more as time gets bigger
					if ( skater.lState == Skater.Loco.Ollie || skater.lState == Skater.Loco.Falling || skater.lState == Skater.Loco.VertAir ) {
						if ( skater.timeInAir > 1f ) {
							if ( skater.timeInAir > 3f ) {
								newPitch = -Mathf.PI/3;
							} else {
								// Longer air looks further: timeInAir 2 gives amount 0.5 and -π/6
								// - 0.5·π/6 = -π/4; over 3 seconds it stays at -π/3.
								float amount = (skater.timeInAir-1f)/2f;
								newPitch = -Mathf.PI/6 - amount*Mathf.PI*(1f/6f);
							}
						} else {
							newPitch = -Mathf.PI/6;
						}
					} else {
						// Other states with nothing below the forward point aim at -π/3 with a
						// slower rate of 1.
						newPitch = -Mathf.PI/3;
						lerpRate = 1f;
					}
				}

				// 30 or more, set by SetTarget, snaps instead of easing.
				if ( lerpRate >= 30f ) {
					leadPitch = newPitch;
				} else {
					leadPitch = Mathf.Lerp( leadPitch, newPitch, dT*lerpRate );
				}

			}
		}
		pitchLeadLerpRate = 2;
	}

	/// <summary>
	/// Orbits the camera around world up only while ground snapping, by carve input over the slide
	/// touch offset times facingSpeed and fixedDeltaTime, then puts it at the target plus both
	/// offsets rotated by the camera. It runs no collision passes and does not update
	/// lastCamTarget.
	/// </summary>
	void SetPositionAndRotationCameraFirst()
	{
		if (skater.groundSnapping) {//no orbit off ground
			float tf = skater.input.carveValue/skater.input.GetSlideTouchOffset();
			myTransform.rotation = Quaternion.AngleAxis (tf * skater.facingSpeed * Time.fixedDeltaTime, Vector3.up) * myTransform.rotation;
		}
		myTransform.position = myTransform.rotation * currentBaseOffset + target.position + myTransform.rotation * currentTargetOffset;
	}

	/// <summary>
	/// Fresh point from the camera-rotated offset, blended only 10% toward it from the
	/// carried-forward previous look-at point unless smoothing is suspended.
	/// </summary>
	Vector3 CalculateLeadTargetPos() {
		Vector3 newTargetPos = target.position;
		newTargetPos += myTransform.rotation*currentTargetOffset;
		if (!firstFrameWithThisTarget && wallCollisionTimer <= 0f && !wallCollisionBetweenTargetAndOffset ) {
			Vector3 idealTarget = lastCamTarget+deltaSkater;
			newTargetPos = Vector3.Lerp( idealTarget, newTargetPos, 0.1f );
		}
		return newTargetPos;
	}

	/// <summary>
	/// Same blend as the lead version but at lerpRate, and the height always comes from the fresh
	/// point, so only horizontal motion is smoothed; e.g. lerpRate 0.1 moves a 1-unit horizontal
	/// gap 0.1 per frame.
	/// </summary>
	Vector3 CalculateDragTargetPos() {
		Vector3 newTargetPos = target.position;
		// Covers calls made before Awake or Start assigned myTransform.
		if ( myTransform == null ) {
			newTargetPos += transform.rotation*currentTargetOffset;
		} else {
			newTargetPos += myTransform.rotation*currentTargetOffset;
		}
		Vector3 idealTarget = newTargetPos;
		if ( !firstFrameWithThisTarget && wallCollisionTimer <= 0f && !wallCollisionBetweenTargetAndOffset ) {
			Vector3 lastTarget = lastCamTarget+deltaSkater;
			idealTarget = Vector3.Lerp( lastTarget, newTargetPos, lerpRate );
			idealTarget.y = newTargetPos.y;
		}
		return idealTarget;
	}

	Vector3 CalculateGrindTargetPos() {
		// The offset is rotated into the rail direction, so lateral offsets are relative to the
		// grind.
		Vector3 newTargetPos = target.position + Quaternion.LookRotation(skater.grindVect)*currentTargetOffset;
		Vector3 idealTarget = lastCamTarget; 
		idealTarget += deltaSkater;

		// Grind always blends from the carried-forward point, ignoring the first-frame and
		// collision flags.
		idealTarget = Vector3.Lerp( idealTarget, newTargetPos, lerpRate );

		lastOllieOffset = Vector3.zero;
		return idealTarget;
	}

	Vector3 CalculateLeadBasePos( Vector3 idealTarget ) {
		Vector3 newBasePos = idealTarget;
		if ( skater!=null) {
			// Uses only the skater's yaw, so its pitch and roll never tilt the offset.
			newBasePos += Quaternion.Euler(0f,skater.myTransform.rotation.eulerAngles.y,0f)*currentBaseOffset;
		} else {
			newBasePos += qrot*currentBaseOffset;
		}
		return newBasePos;
	}

	/// <summary>
	/// Eases pullbackRot toward the skater's heading: the landing direction while prelanding,
	/// horizontal velocity above 1 unit per second, or perpendicular to it in big air. It then adds
	/// lead pitch, places the base from the look-at point, and blends from last frame's camera
	/// position moved with the skater.
	/// </summary>
	Vector3 CalculateDragBasePos( Vector3 idealTarget ) {
		Vector3 newBasePos = idealTarget;
		if ( !bOllieTargetFloor && bOllieTargetUpBaseFloor ) {
			newBasePos += lastOllieOffset;
		}
		// Kept so the smoothing step below can move the old base by exactly the change the new
		// rotation makes to the offset.
		oldPullbackRot = pullbackRot;
		if ( skater != null && !replayCameraEditing ) {
			// Easing runs unless the ground normal is nearly horizontal while snapped, and only
			// when the wall timer is exactly zero, which the Max clamp on the countdown reaches.
			if ( Mathf.Abs( skater.board.GetGroundNormal().y )>0.01f || !skater.groundSnapping ) {
				if ( wallCollisionTimer == 0) {
					Quaternion idealRot = Quaternion.Euler(0f,skater.myTransform.rotation.eulerAngles.y,0);

					if ( skater.lState == Skater.Loco.Prelanding || skater.lState == Skater.Loco.VertPrelanding ) {
						Vector3 forw = skater.jumping.landForward;
						forw.y = 0;
						idealRot = Quaternion.LookRotation( forw );
					} else if ( skater.velocity.magnitude>skater.riding.epsilonSpeed || bigAirJump ) {
						Vector3 horzVelocity = skater.velocity;
						horzVelocity.y = 0;
						if ( horzVelocity.magnitude > 1f ) {
							if ( bigAirMode ) {
								// Big air looks across the velocity; bigAirType 1 looks from the
								// opposite side of the path.
								idealRot = Quaternion.LookRotation( Vector3.Cross( -horzVelocity.normalized, Vector3.up ) );
								if ( bigAirType == 1 ) {
									idealRot = Quaternion.LookRotation( Vector3.Cross( horzVelocity.normalized, Vector3.up ) );
								}
							} else if ( horzVelocity.magnitude>0 ) {
								idealRot = Quaternion.LookRotation( MathUtil.ProjectOntoPlane( horzVelocity, Vector3.up ), Vector3.up );
							}
						} else {
							// Below 1 unit per second horizontally the current heading is kept, so
							// slow drift cannot swing the camera.
							idealRot = pullbackRot;
						}
					}
					float rotT = 0;
					rotT = rollingRotLerp;
					// Time-scaled and capped at 1: rollingRotLerp 1 at a 0.016 s step turns 1.6%
					// of the way per frame.
					rotT = Mathf.Min( 1, rotT*dT );
					// Only logs when pitch or roll lies between 90 and 270 degrees.
					if ( (Mathf.Abs( pullbackRot.eulerAngles.x ) >=  90 && Mathf.Abs( pullbackRot.eulerAngles.x ) <=  270) || (Mathf.Abs( pullbackRot.eulerAngles.z ) >=  90 && Mathf.Abs( pullbackRot.eulerAngles.z ) <=  270) ) {
						GeneratedPlugin.DebugLog("potential for camera fuck up, rot of "+pullbackRot.eulerAngles);
					}
					//kill pitch and roll
					pullbackRot = Quaternion.Euler( 0, pullbackRot.eulerAngles.y, 0 );
					// Pitch and roll were stripped just above, so this lerp works on yaw only.
					pullbackRot = Quaternion.Lerp( pullbackRot, idealRot, rotT );
				}
			}

			if ( !bigAirMode ) {
				// Lead pitch is applied after the yaw easing and is left off in big-air mode.
				pullbackRot = Quaternion.Euler( -leadPitch*180f/Mathf.PI, pullbackRot.eulerAngles.y, 0 );
			}
			newBasePos += pullbackRot*currentBaseOffset;
		} else {
			newBasePos += pullbackRot*currentBaseOffset;
		}
		Vector3 idealBase = newBasePos;
		// The carried-forward base is last camera position plus skater motion plus the change in
		// rotated offset, so a steady turn does not lag; the height always comes from the fresh
		// base.
		if ( !firstFrameWithThisTarget && wallCollisionTimer <= 0f && !wallCollisionBetweenTargetAndOffset ) {
			Vector3 lastBase = myTransform.position;
			if ( skater!=null ) {
				lastBase += deltaSkater;
				lastBase += oldPullbackRot*-currentBaseOffset + pullbackRot*currentBaseOffset;

			}
			idealBase = Vector3.Lerp( lastBase, newBasePos, lerpRate );
			Vector3 dir = idealBase-idealTarget;
			dir.y = 0;
			if ( dir.magnitude < currentBaseOffset.z ) {
				dir = dir.normalized*currentBaseOffset.z;
				idealBase = (idealTarget + dir);
				if(debug) GeneratedPlugin.DebugLog("Push cam back to "+currentBaseOffset.z);
			}
			idealBase.y = newBasePos.y;
		}
		// When the landing point raised by its normal can be seen from the target, the camera sits
		// there, pulled in to bigAirFrontDist: a landing 12 away with 7 lands 7 away along the
		// same line.
		if ( bigAirType == 2 && bigAirMode ) {
			if ( !Physics.Raycast( target.position, skater.jumping.landPos+skater.jumping.landNorm-target.position, (skater.jumping.landPos+skater.jumping.landNorm-target.position).magnitude, 1 ) ) {
				idealBase = skater.jumping.landPos+skater.jumping.landNorm;
				if ( (target.position-idealBase).magnitude > bigAirFrontDist ) {
					idealBase = target.position + (idealBase-target.position).normalized*bigAirFrontDist;

				}
			}
		}

		return idealBase;
	}

	/// <summary>
	/// Vert placement: orientation follows horizontal velocity with lead pitch (bVertNoPitch) or a
	/// half blend of velocity and skater rotation (bVertHalfPitch), and during a transfer is
	/// slerped toward a rail-parallel orientation. pullbackRot eases at 4·dT per frame and the base
	/// is added with no positional smoothing.
	/// </summary>
	Vector3 CalculateVertBasePos( Vector3 idealTarget ) {

		Vector3 newBasePos = idealTarget;
		oldPullbackRot = pullbackRot;
		if ( skater != null) {
			if ( wallCollisionTimer == 0) {
				bool transferState			= skater.jumping.acidDrop || skater.jumping.transferOut;
				bool newOrientationIsFlat	= false;
				Quaternion rawRot			= skater.myTransform.rotation;
				
				//orientation pitch follows the lead pitch, yaw follows horizontal velocity
				if ( bVertNoPitch ) {
					// A vertical-only velocity falls back to the skater's forward so LookRotation
					// gets a nonzero direction.
					Vector3 velHorz = MathUtil.ProjectOntoPlane( skater.velocity, Vector3.up );
					if ( velHorz == Vector3.zero ) {
						velHorz = skater.myTransform.forward;
					}
					rawRot = Quaternion.LookRotation( velHorz, Vector3.up );
					rawRot = Quaternion.Euler( -leadPitch*180f/Mathf.PI, rawRot.eulerAngles.y, 0 );
				} else if ( bVertHalfPitch ) {
					// With no horizontal velocity the orientation is flagged flat and pullbackRot
					// is left unchanged.
					Vector3 velHorz = skater.velNorm;
					velHorz.y = 0;
					if ( velHorz == Vector3.zero ) {
						newOrientationIsFlat = true;
					} else {
						//half way between the horizontal velocity and the skater rotation
						Quaternion rot = Quaternion.LookRotation( velHorz );
						rawRot = Quaternion.Lerp( rot, rawRot, 0.5f );
					}
				}

				Vector3 camToCurrPose			= idealTarget - myTransform.position;
				// Horizontal line across the skater's up vector; skater right is used when up is
				// vertical and the cross product is zero.
				Vector3 nHalfBoardHorzForward	= Vector3.Cross( skater.myTransform.up, Vector3.up );
				if ( nHalfBoardHorzForward == Vector3.zero ) {
					nHalfBoardHorzForward = skater.myTransform.right;
				}
				// Flipped so the rail-parallel rotation faces away from the camera.
				if ( Vector3.Dot( nHalfBoardHorzForward, camToCurrPose ) > 0 ) { // toward camera
					nHalfBoardHorzForward *= -1;
				}
				Quaternion railHorzForwardParallelRot = Quaternion.LookRotation( -nHalfBoardHorzForward, skater.myTransform.up );

				// No transfer in progress: ease straight toward the raw orientation.
				if ( Mathf.Abs( skater.jumping.transferTime ) == 0) {
					if ( !newOrientationIsFlat ) {
						pullbackRot = Quaternion.Lerp( pullbackRot, rawRot, 4f*dT );
					}
				} else {
					//peaks halfway through the transfer, back to 0 at the end
					float leftOverTransferTbeforeApplyOrientation = skater.jumping.timeInTransfer * 2 / skater.jumping.transferTime;
					// Triangle weight: with transferTime 2, timeInTransfer 0.5 gives 0.5, 1 gives
					// 1, and 1.5 exceeds 1 and is recomputed as (2-1.5)·2/2 = 0.5.
					if ( leftOverTransferTbeforeApplyOrientation > 1 ) {
						leftOverTransferTbeforeApplyOrientation = (skater.jumping.transferTime-skater.jumping.timeInTransfer)*2/skater.jumping.transferTime;
					}
					// Acid drops and transfers out keep the raw orientation with no rail blend.
					if ( transferState ) {
						leftOverTransferTbeforeApplyOrientation = 0;
					}
					leftOverTransferTbeforeApplyOrientation = Mathf.Max( 0, leftOverTransferTbeforeApplyOrientation );
					
					Quaternion transferRot = Quaternion.Slerp( rawRot, railHorzForwardParallelRot, leftOverTransferTbeforeApplyOrientation );
					if ( !newOrientationIsFlat ) {
						pullbackRot = Quaternion.Lerp( pullbackRot, transferRot, 4f*dT );
					}
					
				}
				
			}
			newBasePos += pullbackRot*currentBaseOffset;
		} else {
			// Without a skater the offset is rotated by qrot.
			newBasePos += qrot*currentBaseOffset;
		}
		Vector3 idealBase = newBasePos;
		return idealBase;
	}

	Vector3 CalculateGrindBasePos( Vector3 idealTarget ) {
		Quaternion targetQrot = Quaternion.LookRotation( skater.grindVect );
		// Both rotations are set so the drag smoothing after a grind sees no rotation change.
		pullbackRot = oldPullbackRot = targetQrot;
		Vector3 newBasePos = idealTarget + targetQrot*currentBaseOffset;
		// Blends from last frame's camera position moved with the skater, at lerpRate.
		Vector3 lastBase = myTransform.position+deltaSkater;
		Vector3 idealBase = Vector3.Lerp( lastBase, newBasePos, lerpRate );
		return idealBase;
	}

	/// <summary>
	/// Casts from a point over the skater at target height toward the look-at point, 0.1 past it.
	/// On a hit the look-at point moves to 0.1 off the surface along its normal and the base moves
	/// by the same amount, keeping the camera-to-target vector, and the flag is set to suspend
	/// smoothing.
	/// </summary>
	Vector3 UpdateTargetToOffsetCollision( Vector3 idealTarget, Vector3 idealBase, out Vector3 modifiedIdealTarget ) {
		Vector3 modifiedOffset = Vector3.zero;
		modifiedIdealTarget = idealTarget;
		Vector3 rnB = idealBase;
		modifiedOffset.y = currentTargetOffset.y;
		wallCollisionBetweenTargetAndOffset = false;
		if ( skater ) {
			Vector3 origin = target.position + skater.myTransform.rotation*modifiedOffset;
			Vector3 fwd = idealTarget - origin;
			if ( Physics.Raycast( origin, fwd.normalized, out hit, fwd.magnitude+0.1f, 1 ) ) {
				Vector3 idealOffset = idealBase-idealTarget;
				idealTarget = hit.point + hit.normal*0.1f;
				modifiedIdealTarget = idealTarget;
				rnB = idealTarget+idealOffset;
				wallCollisionBetweenTargetAndOffset = true;
			}
		}
		return rnB;
	}

	Vector3 UpdateGroundCollision( Vector3 idealTarget, Vector3 idealBase ) {
		// Uses the current pair's rotation as the starting pitch and yaw for the search.
		Quaternion camToTarget = UpdateIdealRot( idealTarget, idealBase );
		Quaternion basePitchRot = Quaternion.Euler( 0, camToTarget.eulerAngles.y, 0 );
		Vector3 camToBaseVec = idealTarget - idealBase;
		float dist = camToBaseVec.magnitude;
		//test rays slightly below the target and the base
		Vector3 checkForCollisionRayIdealTarget = idealTarget - camToTarget * Vector3.up * floorCollisionTargetOffset;
		// The slanted ray runs from just below the target to just below the base, so floor grazing
		// the line of sight also counts as blocked.
		Vector3 checkForCollisionRayIdealBase = idealBase - camToTarget * Vector3.up * floorCollisionBaseOffset;
		if ( bDebugLines ) Debug.DrawLine( idealTarget, checkForCollisionRayIdealTarget, Color.magenta );
		if ( bDebugLines ) Debug.DrawLine( checkForCollisionRayIdealTarget, checkForCollisionRayIdealBase, Color.magenta );
		// Decays with Time.deltaTime, not the skater step.
		floorPitchOffset = Mathf.Max( 0, floorPitchOffset-Time.deltaTime*floorCollisionMaxPitchAdust );
		float pitch = camToTarget.eulerAngles.x;
		// Clear when neither a short ray up from the target nor the slanted ray hits; the base is
		// kept, or rebuilt at zero pitch while floorPitchOffset is positive.
		if ( !Physics.Raycast( idealTarget, camToTarget * Vector3.up, floorCollisionTargetOffset, 1 ) ) {
			if ( !Physics.Raycast( checkForCollisionRayIdealTarget, (checkForCollisionRayIdealBase-checkForCollisionRayIdealTarget).normalized, (checkForCollisionRayIdealBase-checkForCollisionRayIdealTarget).magnitude, 1 ) ) {
				if ( floorPitchOffset > 0 ) {
					return idealTarget - basePitchRot*Vector3.forward * dist;
				}
				return idealBase;
			}
		}

		int c = 0;
		//binary search on the pitch, starting with half the max adjustment
		float dF = floorCollisionMaxPitchAdust / 2;
		// startLowerThanTarget holds whether the previous probe was blocked; foundIdeal stays true
		// only while no probe has been clear.
		bool startLowerThanTarget = true;
		bool foundIdeal = true;
		// Binary search on pitch at a fixed distance: step +24 first, halving each pass, with the
		// direction flipped whenever a probe's result differs from the previous one, so pitch
		// closes in on the clear/blocked boundary.
		for ( ; Mathf.Abs( dF ) > floorCollisionMinPitchAdjust; dF /= 2 ) {
			c++;
			pitch += dF;
			basePitchRot = Quaternion.Euler( pitch, camToTarget.eulerAngles.y, 0 );
			var newIdealBaseVec = idealTarget - basePitchRot * Vector3.forward * dist;
			checkForCollisionRayIdealTarget = idealTarget - basePitchRot * Vector3.up * floorCollisionTargetOffset;
			checkForCollisionRayIdealBase = newIdealBaseVec - basePitchRot * Vector3.up * floorCollisionBaseOffset;

			if ( !Physics.Raycast( idealTarget, basePitchRot * Vector3.up, floorCollisionTargetOffset, 1 ) ) {
				if ( !Physics.Raycast( checkForCollisionRayIdealTarget, (checkForCollisionRayIdealBase-checkForCollisionRayIdealTarget).normalized, (checkForCollisionRayIdealBase-checkForCollisionRayIdealTarget).magnitude, 1 ) ) {
					if ( bDebugLines ) Debug.DrawLine( idealTarget, checkForCollisionRayIdealTarget, Color.green );
					if ( bDebugLines ) Debug.DrawLine( checkForCollisionRayIdealTarget, checkForCollisionRayIdealBase, Color.green );
					// Clear after a blocked probe: reverse to approach the boundary from this
					// side.
					if ( startLowerThanTarget ) {
						dF *= -1;
					}
					startLowerThanTarget = false;
					foundIdeal = false;
					continue;
				}
			}
			if ( bDebugLines ) Debug.DrawLine( idealTarget, checkForCollisionRayIdealTarget, Color.yellow );
			if ( bDebugLines ) Debug.DrawLine( checkForCollisionRayIdealTarget, checkForCollisionRayIdealBase, Color.yellow );
			// Blocked after a clear probe: reverse again.
			if ( !startLowerThanTarget ) {
				dF *= -1;
			}
			startLowerThanTarget = true;
		}

		// No clear pitch found: logs and keeps the incoming base.
		if ( foundIdeal ) {
			GeneratedPlugin.DebugLog("camera floor collision catastrophic failure");
			return idealBase;
		}

		// One more step from the last probe, which can land just on the clear side of the
		// boundary.
		pitch += dF;
		basePitchRot = Quaternion.Euler( pitch, camToTarget.eulerAngles.y, 0 );
		var rB = idealTarget - basePitchRot * Vector3.forward * dist;

		return rB;
	}

	/// <summary>
	/// Ground collision variant that shifts target and base upwards instead of changing the pitch.
	/// </summary>
	/// <param name="idealTarget">the target, shifted up with the base when a free position was found</param>
	/// <param name="iT">the incoming target</param>
	/// <param name="idealBase">the incoming base</param>
	/// <returns>new ideal base</returns>
	Vector3 UpdateGroundCollision2( out Vector3 idealTarget, Vector3 iT, Vector3 idealBase ) {
		idealTarget = iT;
		Quaternion r = UpdateIdealRot( idealTarget, idealBase );

		Quaternion r0 = Quaternion.Euler( 0, r.eulerAngles.y, 0 );
		Vector3 origi = idealTarget - r*Vector3.up*floorCollisionTargetOffset;
		Vector3 end = idealBase - r*Vector3.up*floorCollisionBaseOffset;
		if ( bDebugLines ) Debug.DrawLine( idealTarget, origi, Color.magenta );
		if ( bDebugLines ) Debug.DrawLine( origi, end, Color.magenta );

		if ( !Physics.Raycast( idealTarget, r*Vector3.up, floorCollisionTargetOffset, 1 ) ) {
			if ( !Physics.Raycast( origi, (end-origi).normalized, (end-origi).magnitude, 1 ) ) {
				return idealBase;
			}
		}
		// Probes shift the floor rays upward: offset starts at 1 and moves by 1, 0.5, 0.25 and so
		// on over 8 probes, up or down, flipping on each change between clear and blocked.
		float amount = 1;

		bool startLowerThanTarget = true;
		bool foundIdeal = true;
		int it = 0;

		bool goUp = true;
		float offset = amount;
		for ( ; it<8; it++ ) {
			if ( goUp ) {
				offset += Mathf.Pow( 0.5f,it )*amount;
			} else {
				offset -= Mathf.Pow( 0.5f,it )*amount;
			}
			origi = idealTarget - r*Vector3.up*(floorCollisionTargetOffset-offset);
			end = idealBase - r*Vector3.up*(floorCollisionBaseOffset-offset);

			// The target probe here points along yaw-only up, while the slanted rays use the full
			// rotation.
			if ( !Physics.Raycast( idealTarget, r0*Vector3.up, floorCollisionTargetOffset, 1 ) ) {
				if ( !Physics.Raycast( origi, (end-origi).normalized, (end-origi).magnitude, 1 ) ) {
					if ( bDebugLines ) Debug.DrawLine( idealTarget, origi, Color.green );
					if ( bDebugLines ) Debug.DrawLine( origi, end, Color.green );
					if ( startLowerThanTarget ) {
						goUp = !goUp;
					}
					startLowerThanTarget = false;
					foundIdeal = false;
					continue;
				}
			}
			if ( bDebugLines ) Debug.DrawLine( idealTarget, origi, Color.yellow );
			if ( bDebugLines ) Debug.DrawLine( origi, end, Color.yellow );
			if ( !startLowerThanTarget ) {
				goUp = !goUp;
			}
			startLowerThanTarget = true;
		}

		if ( foundIdeal ) {
			idealTarget = idealTarget + r*Vector3.up*offset;
			idealBase += r*Vector3.up*offset;
			return idealBase;
		}
		return idealBase;
	}

	/// <summary>
	/// Yaws the camera around the target until the view rays on both sides no longer hit a wall.
	/// </summary>
	/// <param name="idealTarget">point the camera looks at</param>
	/// <param name="idealBase">camera position</param>
	/// <returns>new ideal base</returns>
	Vector3 UpdateWallCollision( Vector3 idealTarget, Vector3 idealBase ) {
		// Each side is tested by two rays: from the target sideways by wallCollisionTargetOffset,
		// then from there to the base pushed sideways by wallCollisionBaseOffset.
		bool hitLeft = false;
		bool hitRight = false;
		bool beVeryDirectlyAboveTarget = false;
		Quaternion r = UpdateIdealRot( idealTarget, idealBase );
		Quaternion r0 = Quaternion.Euler( 0, r.eulerAngles.y, 0 );
		float idealDist = (idealTarget-idealBase).magnitude;

		Vector3 idealLeftT = idealTarget - r*Vector3.right * wallCollisionTargetOffset;
		Vector3 idealLeftB = idealTarget + r*Vector3.right * wallCollisionTargetOffset;
		Vector3 idealB = idealBase - r*Vector3.right * wallCollisionBaseOffset;
		Vector3 idealRightB = idealBase + r*Vector3.right * wallCollisionBaseOffset;
		hitLeft = false;
		hitRight = false;
		if ( Physics.Raycast( idealTarget, (idealLeftT-idealTarget).normalized, (idealLeftT-idealTarget).magnitude, 1 ) ||
			Physics.Raycast( idealLeftT, (idealB-idealLeftT).normalized, (idealB-idealLeftT).magnitude, 1 ) ) {
			hitLeft = true;
		}

		if ( Physics.Raycast( idealTarget, (idealLeftB-idealTarget).normalized, (idealLeftB-idealTarget).magnitude, 1 ) ||
			Physics.Raycast( idealLeftB, (idealRightB-idealLeftB).normalized, (idealRightB-idealLeftB).magnitude, 1 ) ) {
			hitRight = true;
		}
		// A single blocked side triggers the yaw search; no hits, or hits on both sides, skip it.
		if ( (!hitLeft && !hitRight) || (hitLeft && hitRight) ) {
			if ( bDebugLines ) if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftT, Color.magenta );
			if ( bDebugLines ) Debug.DrawLine( idealLeftT, idealB, Color.magenta );
			if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftB, Color.magenta );
			if ( bDebugLines ) Debug.DrawLine( idealLeftB, idealRightB, Color.magenta );
			// Both sides blocked: move the target over the skater at target height, keep the
			// offset and retry once; the flag set here stops any further recursion.
			if ( hitLeft && hitRight && !wallCollisionBetweenTargetAndOffset && skater != null ) {
				//both sides blocked: pull the target back over the skater and try again
				Vector3 idealOffset = idealBase-idealTarget;
				Vector3 targetOffsetOfLowest = Vector3.zero;
				targetOffsetOfLowest.y = currentTargetOffset.y;
				idealTarget = target.position+skater.myTransform.rotation*targetOffsetOfLowest;

				idealBase = idealTarget + idealOffset;
				wallCollisionBetweenTargetAndOffset = true;
				uglyTargetOverride = true;
				return UpdateWallCollision( idealTarget, idealBase );
			} else {
				return idealBase;
			}
		} else {
			if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftT, Color.red );
			if ( bDebugLines ) Debug.DrawLine( idealLeftT, idealB, Color.red );
			if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftB, Color.red );
			if ( bDebugLines ) Debug.DrawLine( idealLeftB, idealRightB, Color.red );
		}

		// Holds off smoothing and easing for half a second of movement after a wall correction.
		wallCollisionTimer = 0.5f;

		float currentAngle = r.eulerAngles.y;
		// Coarse steps needed to cover wallCollisionMaxYawAdjust: 180/15 = 12.
		var c = (int) (wallCollisionMaxYawAdjust/wallCollisionMaxYawFirstStep);
		bool foundIdeal = true;
		for ( int a=c; a>0; a-- ) {
			// Yaw turns away from the blocked side at the current pitch and distance.
			if ( hitLeft ) {
				currentAngle -= wallCollisionMaxYawFirstStep;
			} else {
				currentAngle += wallCollisionMaxYawFirstStep;
			}
			r0 = Quaternion.Euler( r.eulerAngles.x, currentAngle, 0 );

			Vector3 i2 = idealTarget - r0*Vector3.forward*idealDist;
			idealLeftT = idealTarget - r0*Vector3.right * wallCollisionTargetOffset;
			idealB = i2 - r0*Vector3.right * wallCollisionBaseOffset;
			idealLeftB = idealTarget + r0*Vector3.right * wallCollisionTargetOffset;
			idealRightB = i2 + r0*Vector3.right * wallCollisionBaseOffset;

			if ( !Physics.Raycast( idealTarget, (idealLeftT-idealTarget).normalized, (idealLeftT-idealTarget).magnitude, 1 ) &&
				!Physics.Raycast( idealLeftT, (idealB-idealLeftT).normalized, (idealB-idealLeftT).magnitude, 1 ) ) {
				if ( !Physics.Raycast( idealTarget, (idealLeftB-idealTarget).normalized, (idealLeftB-idealTarget).magnitude, 1 ) &&
				!Physics.Raycast( idealLeftB, (idealRightB-idealLeftB).normalized, (idealRightB-idealLeftB).magnitude, 1 ) ) {
					if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftT, Color.green );
					if ( bDebugLines ) Debug.DrawLine( idealLeftT, idealB, Color.green );
					if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftB, Color.green );
					if ( bDebugLines ) Debug.DrawLine( idealLeftB, idealRightB, Color.green );
					foundIdeal = false;
					break;
				}
			}
			if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftT, Color.magenta );
			if ( bDebugLines ) Debug.DrawLine( idealLeftT, idealB, Color.magenta );
			if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftB, Color.magenta );
			if ( bDebugLines ) Debug.DrawLine( idealLeftB, idealRightB, Color.magenta );
		}

		// Logs the number of coarse steps available.
		GeneratedPlugin.DebugLog("wall collision "+c );
		// No clear yaw within the range: keep the incoming base.
		if ( foundIdeal ) {
			return idealBase;
		}

		//refine the yaw with a binary search
		float dF = -wallCollisionMaxYawFirstStep/2;
		// Starts half a coarse step back toward the blocked side, halves each pass, and reverses
		// whenever a probe's result changes, ending near the boundary.
		for ( ; Mathf.Abs( dF ) > wallCollisionMinYawAdjust; dF /= 2 ) {
			c += 1;
			if ( hitLeft ) {
				currentAngle -= dF;
			} else {
				currentAngle += dF;
			}
			r0 = Quaternion.Euler( r.eulerAngles.x, currentAngle, 0 );

			Vector3 i2 = idealTarget - r0*Vector3.forward*idealDist;
			idealLeftT = idealTarget - r0*Vector3.right * wallCollisionTargetOffset;
			idealB = i2 - r0*Vector3.right * wallCollisionBaseOffset;
			idealLeftB = idealTarget + r0*Vector3.right * wallCollisionTargetOffset;
			idealRightB = i2 + r0*Vector3.right * wallCollisionBaseOffset;
			if ( !Physics.Raycast( idealTarget, (idealLeftT-idealTarget).normalized, (idealLeftT-idealTarget).magnitude, 1 ) &&
				!Physics.Raycast( idealLeftT, (idealB-idealLeftT).normalized, (idealB-idealLeftT).magnitude, 1 ) ) {
				if ( !Physics.Raycast( idealTarget, (idealLeftB-idealTarget).normalized, (idealLeftB-idealTarget).magnitude, 1 ) &&
				!Physics.Raycast( idealLeftB, (idealRightB-idealLeftB).normalized, (idealRightB-idealLeftB).magnitude, 1 ) ) {
					if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftT, Color.green );
					if ( bDebugLines ) Debug.DrawLine( idealLeftT, idealB, Color.green );
					if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftB, Color.green );
					if ( bDebugLines ) Debug.DrawLine( idealLeftB, idealRightB, Color.green );
					if ( beVeryDirectlyAboveTarget ) {
						dF *= -1;
					}
					beVeryDirectlyAboveTarget = false;
					foundIdeal = false;
					continue;
				}
			}
			if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftT, Color.yellow );
			if ( bDebugLines ) Debug.DrawLine( idealLeftT, idealB, Color.yellow );
			if ( bDebugLines ) Debug.DrawLine( idealTarget, idealLeftB, Color.yellow );
			if ( bDebugLines ) Debug.DrawLine( idealLeftB, idealRightB, Color.yellow );
			if ( !beVeryDirectlyAboveTarget ) {
				dF *= -1;
			}
			beVeryDirectlyAboveTarget = true;
		}

		currentAngle += dF;
		// pullbackRot takes the found yaw, so next frame's base starts from the clear angle.
		pullbackRot = Quaternion.Euler( r.eulerAngles.x, currentAngle, 0 );
		Vector3 rB = idealTarget - pullbackRot*Vector3.forward*idealDist;

		return rB;
	}

	/// <summary>
	/// Up vector: skater up in vert mode (when bVertAirPitchAndRoll) and in grind and win modes,
	/// the eased ground normal on the ground when bGroundPitchAndRoll, otherwise world up. When the
	/// points coincide or there is no skater, the current rotation is returned instead of looking
	/// along a zero vector.
	/// </summary>
	Quaternion UpdateIdealRot( Vector3 idealTarget, Vector3 idealBase ) {
		if ( skater != null ) interpedGroundNormal = Vector3.Lerp( interpedGroundNormal, skater.board.GetGroundNormal(), 0.1f );
		if ( idealTarget != idealBase && skater!= null ) {
			if ( mode == Mode.VERT_MODE && bVertAirPitchAndRoll ) {
				return Quaternion.LookRotation( idealTarget-idealBase, skater.myTransform.up );
			} else if ( mode == Mode.GRIND_MODE || mode == Mode.WIN_MODE ) {
				return Quaternion.LookRotation( idealTarget-idealBase, skater.myTransform.up );
			} else if ( mode != Mode.VERT_MODE && mode != Mode.OLLIE_MODE && mode != Mode.FALL_MODE && bGroundPitchAndRoll ) {
				return Quaternion.LookRotation( idealTarget-idealBase, interpedGroundNormal );
			} else {
				return Quaternion.LookRotation( idealTarget-idealBase, Vector3.up );
			}
		} else {
			return myTransform.rotation;
		}
	}

	/// <summary>
	/// Returns true with the hit point when a layer-0 ray from start to end hits, otherwise false
	/// with end.
	/// </summary>
	bool UpdateHardCollision( Vector3 end, Vector3 start, out Vector3 idealBase ) {
		if ( Physics.Raycast( start,(end-start).normalized, out hit, (end-start).magnitude, 1 ) ) {
			idealBase = hit.point;
			return true;
		} else {
			idealBase = end;
			return false;
		}
	}

	public void SetTarget( Transform t ) {
		SetTarget( t, Mode.DRAG_MODE );
	}

	/// <summary>
	/// Resets smoothing state and places the camera at once. A non-null t is required in
	/// RAGDOLL_MODE.
	/// </summary>
	public void SetTarget( Transform t, Mode m ) {
		firstFrameWithThisTarget = true;
		target = null;
		mode = m;
		if ( t != null ) {
			lastTargetPosition = t.position;
		}
		if ( t != null ) {
			lastCamTarget = t.position;
		}
		if ( m == Mode.RAGDOLL_MODE ) {
			// Ragdoll keeps this distance and drops the skater, so placement skips skater logic.
			ragDollDist = (t.position-myTransform.position).magnitude;
			skater = null;
		} else if ( t != null ) {
			skater = t.GetComponent<Skater>();
			if ( skater ) {
				qrot = t.rotation;
				// If the child is missing Find returns null and the fallback below uses t.
				target = t.Find("Skater/SkaterRoot");
			}
			wallCollisionTimer = 0;
			pullbackRot = Quaternion.LookRotation( t.forward, t.up );
			Vector3 offset = rollingTargetOffset;
			offset.x = 0;
			currentTargetOffset = idealTargetOffset = offset;
			currentBaseOffset = idealBaseOffset = rollingBaseOffset;
			// Starting point is centred laterally (x zeroed) so the first frame is not offset to a
			// carve side.
			Vector3 pos = t.position + t.rotation*offset;

			// Seeds deltaSkater from this offset point rather than from target.position.
			lastTargetPosition = pos;
			pitchLeadLerpRate = 30; //reinit leadpitch to avoid invert

			// Snaps the camera straight to its pulled-back spot, looking at the start point.
			base.transform.position = pos + pullbackRot*currentBaseOffset;
			base.transform.rotation = Quaternion.LookRotation( pos-base.transform.position );

			Camera.main.fieldOfView = slowFOV;
		}

		// Covers a missing root child, a transform without a Skater, and ragdoll targets.
		if(null == target) {
			target = t;
		}
	}

	/// <summary>
	/// Walks up the parents and returns the first Skater found, or null.
	/// </summary>
	private Skater GetSkaterInParents(Transform t) {
		while (t != null) {
			Skater s = t.GetComponent<Skater>();
			if(s) {
				return s;
			}
			t = t.parent;
		}
		return null;
	}

	/// <summary>
	/// Freezes the current offsets as overrides, and lerpRate 1 makes the blends return fresh
	/// positions; while editing, pullbackRot is not eased toward the skater.
	/// </summary>
	public void StartReplayEditCam() {
		replayCameraOverrides = true;
		replayCameraEditing = true;
		replayTargetOffsetOverride = currentTargetOffset;
		replayBaseOffsetOverride = currentBaseOffset;
		lerpRate = 1f;
	}

	public void StopReplayEditCam() {
		// replayCameraOverrides stays true, so the frozen offsets keep replacing the eased ones
		// after editing stops.
		replayCameraEditing = false;
		lerpRate = 0.1f;
	}
}
