/*
 * Runs the ground-riding part of a skater's movement: per-state Enter, Update and Exit handlers,
 * steering from touch carve input, slope gravity, braking, sliding and skidding, and a timed speed
 * boost. It keeps no motion state of its own. Private properties forward velocity, board,
 * locomotion state, timers, dT and facingSpeed straight to the Skater fetched in Awake, so every
 * write here changes the Skater. Most movement math takes the board's effective axis from
 * BoardForward and then rebuilds velocity along it. Turn reads carve input, picks spline or band
 * steering, and applies gravity. Many tuning values are lerped between a min and max by
 * actorStats.
 */
using UnityEngine;

public class Riding : MonoBehaviour {

	/// <summary>
	/// Push vector set by PreFallEnter. It persists between calls, so when none of that method's
	/// cases match, the previous push (zero at first) is added again.
	/// </summary>
	Vector3 direction;

	internal float slideMinTime;
	internal float turnCommitment;
	internal float rollInfluence;

	public float coastAccel = -0.1f;
	/// <summary>
	/// Lerped by the acceleration stat, and Mathf.Lerp clamps t to 0..1. For example, a lerp of 0.5
	/// gives -0.075 + 0.5 * 0.035 = -0.0575.
	/// </summary>
	public float glideAccel { 
		get {
			return Mathf.Lerp(glideAccelMin,glideAccelMax,skater.actorStats.GetAccelerationLerp());
		}
	}

	internal float glideAccelMin = -0.075f;
	internal float glideAccelMax = -0.04f;

    /// <summary>
    /// Same scheme: stat 0 gives -0.4 and stat 1 gives -0.2, so a higher acceleration stat loses
    /// less speed. PowerCarveUpdate uses it as the slide accel in its early phase.
    /// </summary>
    public float carveAccel { 
		get {
			return Mathf.Lerp(carveAccelMin,carveAccelMax,skater.actorStats.GetAccelerationLerp());
		}
	}
    public float carveAccelMin = -0.4f; 
    public float carveAccelMax = -0.2f; 
	/// <summary>
	/// Bounds of the spline-steering turn rate, blended by the edging stat in
	/// TouchTurningUsingDownHillSpline.
	/// </summary>
	public float turnSpeedMin = 50f; 
	public float turnSpeedMax = 80f; 
    internal float powerCarveAccel = -0.6f; 
    internal float skidAccel = -0.2f;
	
	internal float quarterPipeBoostLevel1 = 0.1f;
	internal float quarterPipeBoostLevel100 = 0.2f;
	
	internal float normalHighSpeedLevel1 = 20f;
	internal float crouchedHighSpeedLevel1 = 20f;
	internal float normalHighSpeedLevel100 = 35f;
	internal float crouchedHighSpeedLevel100 = 35f;
	
	internal float highSpeedTurnPercentage = 0.5f;
	internal float downhillPowerslideHighSpeedTurnPercentage = 0.5f;
	
	/// <summary>
	/// Ground speed at or below this marks the skater stopped. It is also the speed cap when
	/// braking on steep ground, and both the accel and the target base for stand turns.
	/// </summary>
	internal float epsilonSpeed = 3f;
	internal float idleTurnSpeed = 180f;

    /// <summary>
    /// Turn rate for the smallest carve band, lerped by the edging stat: 10 at 0, 20 at 1.
    /// </summary>
    internal float subtleTurnSpeed {
        get {
			return Mathf.Lerp(subtleTurnSpeedMin,subtleTurnSpeedMax,skater.actorStats.GetEdgingLerp());
		}
	}
    internal float subtleTurnSpeedMin = 10f;
    internal float subtleTurnSpeedMax = 20f;
    internal float glideTurnSpeedMin = 20f;
    internal float glideTurnSpeedMax = 40f;
    internal float carveTurnSpeedMin = 40f; 
    internal float carveTurnSpeedMax = 60f; 
    internal float powerTurnSpeed = 120f; 
    internal float powerCarveMinSpeed = 5f;
    internal float slideTurnTime = 0.4f;
    /// <summary>
    /// Weight of the existing travel direction against board facing in PowerSlide. At 0.9 each call
    /// keeps 90% of the old direction.
    /// </summary>
    internal float powerSlideFactor = 0.9f;
    internal float skidSlideFactor = 0.99f;
    internal float slideFriction = 0.05f;
    internal float slideAccel = -2f;
	
	internal float curbBoardHeight = 0.1f;
	internal float curbPredictTime = 0.25f;
	internal float curbOverHeight = 0.25f;
	internal float curbOverPredictTime = 0.25f;
	internal float curbPopBoost = 4f;
	internal float curbPopTime = 0.25f;
	internal float curbPopReflectDot = 0.6f;
 
    internal float turnLength = 0.25f;
	
	internal float reTurnLength = 0.25f;
	internal float unTurnLength = 0.25f;

    /// <summary>
    /// Glide and carve rates use the same edging lerp as subtleTurnSpeed, giving 20..40 and 40..60
    /// across the stat range.
    /// </summary>
    internal float glideTurnSpeed {
	    get {
			return Mathf.Lerp(glideTurnSpeedMin,glideTurnSpeedMax,skater.actorStats.GetEdgingLerp());
		}
	}
    internal float carveTurnSpeed {
	    get {
			return Mathf.Lerp(carveTurnSpeedMin,carveTurnSpeedMax,skater.actorStats.GetEdgingLerp());
		}
	}
	
	// Backslide Stop

    internal float dripPush = 2f;

	// Manual
	
	internal float manualBalanceTime = 0.75f;
	public enum FacingMode { LINEAR, SQRT, SQR };
	/// <summary>
	/// ManualEnter switches currentfacingMode to SQRT; otherwise both start at SQR.
	/// </summary>
	internal FacingMode defaultFacingMode = Riding.FacingMode.SQR;
    internal Riding.FacingMode currentfacingMode = Riding.FacingMode.SQR;

	// Kick Flip
	
	internal float kickMinTime = 0.35f;
	internal float kickMaxTime = 0.6f;
	internal float kickInstantSpeed = 1f;
	
	// Dismount Vert Lip
	
	internal float vertLipDismountUpBoost = 0.75f;
	internal float vertLipDismountOutBoost = 0.5f;
	
	// Speed Cap
	private Skater skater; 
    public float speedCap_min = 30f;
    public float speedCap_max = 50f;
    public bool debug;

    /// <summary>
    /// Base cap lerped by the speed stat, plus the current speedBoost. A lerp of 0.5 with a boost
    /// of 10 gives 30 + 0.5 * 20 + 10 = 50.
    /// </summary>
    public float speedCap {
	    get {
	    	return Mathf.Lerp(speedCap_min,speedCap_max,skater.actorStats.GetSpeedLerp()) + speedBoost;
    	}
    }

	public float slushAccelFactor = 0.1f;
	public float slushMaxSpeedAdder = -5f;
    public float carveMaxSpeedAdder = -5f;
    public float iceSkidFactor = 0.995f;
	public float powerCarveTimeToBrake = 0.4f; 

	public float startRunSpeed = 5f; 
	public float manualSquirrelinessLevel1 = 0.75f;
	public float manualSquirrelinessLevel100 = 0.25f;

	// Used for Downhill control ( follows dragged)
	
	RaycastHit hit;
	/// <summary>
	/// Blend between the spline segment direction and the slope fall line; 0.5 weights them
	/// equally. The next value scales how fast the smoothed direction follows its target.
	/// </summary>
	public float downHillVsSplineFactor = 0.5f;
	public float downHillChangeInterpolation = 2f;
	
    /// <summary>
    /// These read and write straight through to the Skater, so they only work after Awake has set
    /// skater.
    /// </summary>
    private Vector3 velocity { get { return skater.velocity; } set { skater.velocity = value; } }
    private SkateBoard board { get { return skater.board; } set { skater.board = value; } }
    private Skater.Loco state { get { return skater.lState; } set { skater.lState = value; } }
    private float idealTurn { get { return skater.idealTurn; } set { skater.idealTurn = value; } }
    private float dT { get { return skater.dT; } set { skater.dT = value; } }
    private float timer { get { return skater.locoTimer; } set { skater.locoTimer = value; } }
    private float minTime { get { return skater.locoMinTime; } set { skater.locoMinTime = value; } }
    private float maxTime { get { return skater.locoMaxTime; } set { skater.locoMaxTime = value; } }
    private float gravity { get { return skater.gravity; } set { skater.gravity = value; } }
	internal float wallRideSenseTimer;
    private float facingSpeed { get { return skater.facingSpeed; } set { skater.facingSpeed = value; } }

	/// <summary>
	/// Every forwarding property and stat lerp depends on this Skater on the same GameObject.
	/// </summary>
	void Awake ( ) {
		skater = GetComponent<Skater>();
	}

	// Use this for initialization
	void Start() {
		

	}
	
	/// <summary>
	/// Clears only turnCommitment; all other riding state is left as is.
	/// </summary>
	public void Reset() {
		turnCommitment = 0f;
		
		
	}

	// Sensors in the environment for late turn adjustment

	public void UpdateSenses() {

	    if (debug) {
			Debug.DrawLine(transform.position + transform.up, transform.position + transform.up + transform.forward, Color.gray);
		}
		if (debug) {
			Debug.DrawLine(transform.position + transform.up, transform.position + transform.up + skater.velNorm, Color.yellow);
			Debug.DrawLine(transform.position + transform.up, transform.position + transform.up + skater.idealRotation * Vector3.forward, Color.magenta);
		}
		
		Vector3 groundUp = skater.myTransform.up;
					

		skater.atHighAngle = false;
		
		// Only speed within the ground plane counts, so motion along the normal does not keep the
		// skater moving. iStopped and iCanSlide are only ever set here, never cleared.
		if (MathUtil.ProjectOntoPlane(velocity, groundUp).magnitude <= epsilonSpeed) {
			skater.iStopped = true;
		}
		
		// While iLeftDown is held and the board nose points downward (forward.y < 0), sliding is
		// allowed.
		if (skater.iLeftDown) {
			if (skater.board.myTransform.forward.y < 0) {
				skater.iCanSlide = true;	
			}
		}
		
	}
	
	// ==================== Control functions =======================
	
	public Vector3 BoardForward() {
		
		// Starts from the board's own forward and replaces it by case. On two wheels it takes the
		// skater's forward. On a good landing it takes the skater's forward flattened onto the
		// ground. While ground snapping or in VertLaunch it takes the board forward flattened onto
		// the ground under the leading wheels.
		Vector3 bForward = board.myTransform.forward;

		if (skater.onBackWheels || skater.onFrontWheels) {
			bForward = skater.myTransform.forward; // mess with 3 wheel boards
		} else if (state == Skater.Loco.LandingGood) {
			bForward = MathUtil.ProjectOntoPlane(skater.myTransform.forward, board.GetGroundNormal());
		} else if (skater.groundSnapping || state == Skater.Loco.VertLaunch) {
			
			Vector3 modifiedGroundNorm = board.GetGroundNormal();
			// A negative dot means travel runs toward the board's back, so the back wheels lead
			// and their ground normal is used.
			if (Vector3.Dot(velocity, bForward) < 0) {
				modifiedGroundNorm = board.GetGroundNormalBackWheels();
			}
			
			bForward = MathUtil.ProjectOntoPlane(bForward, modifiedGroundNorm);
			
			if (skater.isSkier && skater.fakey) {
				bForward *= -1;
			}
		} 

		// Projection shortens the vector on slopes; normalizing lets callers multiply by a speed
		// directly.
		bForward.Normalize();	
		
		
		return bForward;
	}

	/// <summary>
	/// Changes the speed magnitude, then re-aims the whole velocity along the board axis while
	/// keeping the travel sign, so any sideways part is dropped.
	/// </summary>
	public void DecelSkaterAlongBoard(float accel) {
		
		float dot = Vector3.Dot(velocity, BoardForward());		
		
		float speed = velocity.magnitude;
		
		// On powder a braking accel is softened more for a low stability stat. At stability 0,
		// -0.4 becomes -0.3.
		if (accel < 0 && board.wheelTerrain == TerrainType.Powder) {
			accel += slushAccelFactor * (1 - skater.actorStats.GetStabilityLerp());
		}
		
		// An active boost adds up to +0.02 when the boost is at its full 10.
		if (speedBoost > 0f) {
			accel += 0.02f * (speedBoost / speedBoostMaxSpeedBonus);
		}
		
		if (speed > 0) {
			// The change scales with speed squared over 36. At speed 6 the factor is 2, so -0.4
			// acts as -0.8; at speed 12 it is 5.
			speed += accel * dT * (1 + speed * speed / 6 / 6);
		}

		float maxSpeed = this.speedCap;

		// Powder lowers the cap by 5 at stability 0 and by 2.5 at stability 1.
		if (board.wheelTerrain == TerrainType.Powder) {
			maxSpeed += slushMaxSpeedAdder * (1 - 0.5f * skater.actorStats.GetStabilityLerp());
		} 
		
		// Full carve input lowers the cap by another 5.
		maxSpeed += carveMaxSpeedAdder * Mathf.Abs(skater.input.carveValue);
		
		// The clamp comes after the accel, so a shrinking cap, such as a fading boost, pulls speed
		// down at once.
		if (speed > maxSpeed) {
			speed = maxSpeed;
		}
		
		// The sign comes from the dot taken before the change; a dot of exactly zero sends travel
		// backward.
		if (dot > 0) {
			velocity = BoardForward() * speed;
		} else {
			velocity = -BoardForward() * speed;
		}
	}
	
	/// <summary>
	/// Speeds up only while moving forward along the board and below toSpeed, never past it. In
	/// every case velocity is re-aimed forward along the board at its current speed, even when
	/// travel was backward.
	/// </summary>
	void AccelSkaterCappedBy(float accel, float toSpeed)
	{
		float dot = Vector3.Dot(velocity, BoardForward());		
		
		float speed = velocity.magnitude;
		
		if (dot >= 0 && speed < toSpeed) {
			speed = Mathf.Min(toSpeed, speed + accel * dT);
		} 
		
		velocity = BoardForward() * speed;
	}
	
	/// <summary>
	/// Bends the travel direction partly back toward the board while speed changes by accel. With
	/// slideFactor 0.9, the new direction is 10% facing plus 90% the old flat direction.
	/// </summary>
	void PowerSlide( float accel, float slideFactor) {
		
		float speed = velocity.magnitude;
		
		Vector3 flatVelocity = MathUtil.ProjectOntoPlane(velocity, board.GetGroundNormal());
		
		// When flat travel points behind the skater, the facing is reversed so the blend pulls
		// toward the travel side instead of against it.
		bool backSlideTired = Vector3.Dot(flatVelocity, skater.myTransform.forward) < 0;
		
		Vector3 facing = BoardForward();
		
		if (backSlideTired) {
			facing *= -1;
		}

		// slideDir is not normalized, so when facing and travel differ the blend is shorter than 1
		// and the speed drops further. The ground projection below has the same effect.
		Vector3 slideDir = facing * (1 - slideFactor) + flatVelocity.normalized * slideFactor;
		
		// Clamped at zero so strong braking stops the skater instead of reversing it.
		speed = Mathf.Max(0, speed + accel * dT);
		flatVelocity = slideDir * speed;
		
		flatVelocity = MathUtil.ProjectOntoPlane(flatVelocity, board.GetGroundNormal());
		
		skater.idealRotLerpSpeed = 5f;
		
		velocity = flatVelocity;
		
	}

	/// <summary>
	/// Splits flat travel into parts along and across the travel-side facing. It shrinks the across
	/// part by iceSkidFactor (half a percent per call) and then restores the original full speed,
	/// so only the direction changes.
	/// </summary>
	internal void ManageSkid() {
		
		float speed = velocity.magnitude;
		Vector3 flatVelocity = MathUtil.ProjectOntoPlane(velocity, board.GetGroundNormal());
		
		bool backSlideTired = Vector3.Dot(flatVelocity, skater.myTransform.forward) < 0;
		
		Vector3 facing = BoardForward();
		
		if (backSlideTired) {
			facing *= -1;
		}
		
		Vector3 projVeloc = Vector3.Project(flatVelocity, facing);
		Vector3 projNormVeloc = flatVelocity - projVeloc;
		projNormVeloc *= iceSkidFactor;
		Vector3 reProject = projVeloc + projNormVeloc;
		
		velocity = reProject.normalized * speed;
		
	}

	public void UpdateRollInfluence() {
		// Only when the board rolls so its right axis is more than half vertical; rollInfluence
		// then keeps accumulating and is never reset here.
		if (Mathf.Abs(board.myTransform.right.y) > 0.5f) {
			rollInfluence -= transform.right.y;
		}
	}
	
	public void UpdateGravity() {
	    // Measures how aligned flat travel is with the board axis, ignoring sign.
	    float dot = Mathf.Abs(Vector3.Dot(BoardForward(), MathUtil.ProjectOntoPlane(velocity.normalized, board.GetGroundNormal())));

		Vector3 gravityDirection = BoardForward();
		// Below 0.95, about 18 degrees off the axis, and above speed 2, the pull follows travel.
		// Slower riders keep the board axis.
		if (dot < 0.95f) {
			if (velocity.magnitude > 2f) { // make small velocities go down slopes to be courteous for startotravel
				gravityDirection = MathUtil.ProjectOntoPlane(velocity.normalized, board.GetGroundNormal()).normalized;
			}
		}

		// Vertical share of the chosen direction. Flat ground gives no pull, and a 30-degree
		// incline gives half of gravity.
		float landFactor = Vector3.Dot(gravityDirection, Vector3.up);
		float theGravity = gravity;

		if(skater.iLeftUp || state == Skater.Loco.OllieCrouch || state == Skater.Loco.NollieCrouch) {
			// With the current values, diagClimb = 0.1 + (0.2 - 0.1) / 10 = 0.11, so gravity is
			// scaled by 0.89 going up a pipe or 1.11 coming down.
			float diagClimb = quarterPipeBoostLevel1 + (quarterPipeBoostLevel100 - quarterPipeBoostLevel1) / 10;
			if(skater.iPipeUp) { 
				theGravity *= 1f - diagClimb;
			} else if (skater.iPipeDown) {
				theGravity *= 1f + diagClimb;
			}
		}
		
		velocity = velocity + gravityDirection * landFactor * theGravity * dT;
		
		// stop on rail like much earlier than linear
		float rollFactor = Vector3.Dot(board.myTransform.right, Vector3.up);
		
		// Only roll past 0.707, which is 45 degrees, pushes along the board's right axis. At 60
		// degrees, 0.866 - 0.707 = 0.159 of gravity applies.
		if (rollFactor > 0.707f) {
			rollFactor -= 0.707f;
			velocity += board.myTransform.right * rollFactor * gravity * dT;
		} else if (rollFactor < -0.707f) {
			rollFactor += 0.707f;
			velocity += board.myTransform.right * rollFactor * gravity * dT;
		}
		
	}
	
	public void PreFallEnter() {

		// Adds a dripPush (2) shove along the board when forward speed along it lies within ±1 and
		// the trailing end collided. Later checks overwrite earlier ones.
		float forwardness = Vector3.Dot(velocity, BoardForward());
		if (forwardness > 0 && forwardness < 1 && board.BackCollided()) {
			direction = BoardForward() * dripPush;
		} 
		if (forwardness < 0 && forwardness > -1 && board.FrontCollided()) {
		   direction = -BoardForward() * dripPush;
		}
		
		// On four-wheel boards, wheels 0 and 3 colliding push along the board's right, and wheels
		// 1 and 2 push along its left. The second check wins if both match.
		if (board.wheel.Length == 4 && board.wheel[0].collidedThisFrame && board.wheel[3].collidedThisFrame) {
			direction = board.myTransform.right * dripPush;
		}
		
		if (board.wheel.Length == 4 && board.wheel[1].collidedThisFrame && board.wheel[2].collidedThisFrame) {
			direction = -board.myTransform.right * dripPush;
		}
		
		// The shove applies only below speed 9.
		if (velocity.magnitude < 9f) {
			velocity += direction;
		}
		
		skater.DetermineSpinAtLaunch(false, false);
	}
	
	public void PrefallingUpdate() {
	
		
	}
	
	public void VertPrefallingUpdate() {
		// Pull back early so snappy ollie can be easier
		skater.idealRotation = Quaternion.LookRotation (velocity, board.myTransform.up);
		// Need a way to slow onto the new axis, this is too snappy but also might be easier to control
		// in many scenarios than ollie release and commit to vertical ride
		skater.idealRotLerpSpeed = 2f;
	}
	


    public void BrakingUpdate()
    {
        // Does nothing until locoTimer passes locoMinTime.
        if (timer > minTime)
        {
            Vector3 boardUp = board.GetGroundNormal();

            // A normal with y above 0.8, under about 37 degrees of slope, counts as near flat and
            // gets a hard -5 brake. Steeper ground lets a fifth of the in-plane gravity act.
            if (boardUp.y > 0.8f)
            {
                DecelSkaterAlongBoard(-5f);
            }
            else
            {
                Vector3 newGrav = Vector3.up * gravity * dT;
                Vector3 lateralComponent = MathUtil.ProjectOntoPlane(newGrav, boardUp);

                velocity += lateralComponent / 5;

                if (velocity.magnitude > epsilonSpeed)
                {
                    // Rescales to exactly epsilonSpeed while keeping the direction.
                    velocity *= epsilonSpeed / velocity.magnitude;
                }
            }
        }
    }
    public void ChatUpdate()
    {
        velocity = Vector3.zero;
	}
	
	public bool VertLipFind() {
		Vector3 norm;
		Vector3 pos;
		return VertLipFind(out norm, out pos);
	}

	/// <summary>
	/// Searches for the top of a wall. Starting half a board length out along the board's flattened
	/// up axis, it raycasts from heights that step up after a steep hit and down otherwise. The
	/// step halves each time over 7 passes, from 0.5 box length down to about 0.008.
	/// </summary>
	bool VertLipFind(out Vector3 norm, out Vector3 pos) {
		// This is going to sweep to find an edge on a surface. I wrote it for moving across ramps, but
		// it seems fine for walls too
		
		float xOffset = 0f;
		Vector3 dir;
		dir = MathUtil.ProjectOntoPlane(board.myTransform.up, Vector3.up).normalized * board.boxSize.z;

		bool good = true;
		
		int i = 1;
		int steps = 8;
		
		bool foundLevel = false;
		bool foundFloor = false;
		
		pos = skater.myTransform.position;
		norm = skater.myTransform.up;
			
		for(; i < steps; i++) {		
			Vector3 tryPos = skater.myTransform.position + dir * 0.5f + Vector3.up * (xOffset);
			
			// A hit steeper than 45 degrees (normal y < 0.707) counts as wall. The probe rises,
			// and that hit becomes the candidate edge, set out from the wall by an eighth of the
			// board length.
			if (MathUtil.Raycast(tryPos, tryPos - dir, out hit, 1, debug) ) {
				if (hit.normal.y < 0.707f) {
					xOffset += board.boxSize.z * Mathf.Pow(0.5f, (float)i);
					foundLevel = true;
					norm =  MathUtil.ProjectOntoPlane(hit.normal, Vector3.up).normalized;
					pos = hit.point + norm * (board.boxSize.z / 8);
					
					continue;
				}
			} 
			// A miss or a flat hit lowers the probe.
			xOffset -= board.boxSize.z * Mathf.Pow(0.5f, (float)i);
			foundFloor = true;
		}
		
		// Succeeds only when both outcomes occurred, so the edge lies between a wall hit and a
		// miss or flat hit. Otherwise pos and norm may still hold the skater's own position and
		// up.
		if (!foundFloor || !foundLevel) {
			good = false;
			GeneratedPlugin.DebugLog("temp lip could find edge");
		} 
		
		return good;
		
	}
	
	public void VertLipEnter() {
		Vector3 norm;
		Vector3 pos;
		VertLipFind(out norm, out pos);
		GeneratedPlugin.DebugLog ("vert prelip");
		if (debug) {
			MathUtil.DrawCross(pos, Color.magenta);
		}
		
		// Faces the skater into the wall, then lifts both skater and board 0.08 above the found
		// point.
		skater.idealRotation = Quaternion.LookRotation(-norm, Vector3.up);
		skater.idealRotLerpSpeed = 5f;
		skater.myTransform.position = pos + Vector3.up * .08f;
		board.myTransform.position = pos + Vector3.up * .08f;
	}
	
	public void VertLipUpdate() {
	
		velocity = Vector3.zero;
	
	}
	
	public void VertLipExit() {
		// add a little physics for smooth out with the world
		velocity += skater.myTransform.up * vertLipDismountUpBoost;
		// Adds 0.75 along the skater's up and 0.5 against its forward.
		velocity -= skater.myTransform.forward * vertLipDismountOutBoost;
		
	}
	
	public void VertLipDismountEnter() {
		
		// Turns around first; alignment to the predicted trajectory happens only when prediction
		// succeeds outside replay.
		skater.TurnAround();		
		
		if (skater.jumping.TrajectoryPrediction(false) && !skater.replay.runningFromReplay) {
			skater.jumping.AlignWithPredicted();
		}
	}
	
	public void CoastEnter() {
		
	}
	
	public void CoastExit() {
		
	}
	
	public void CoastUpdate() {
		
		// Below epsilonSpeed, steering is zeroed.
		if(skater.speed < epsilonSpeed) {
			facingSpeed = 0;
		}

		DetermineGroundGrab();

	}
	
	public void CrouchEnter() {
	    skater.jumping.jumpLaunch = false;
	}
	
	public void CrouchExit() {
	    skater.jumping.jumpLaunch = false;
	    skater.jumping.postReleaseTimer = 0f;
	}

    public void CrouchUpdate() {

		// Charges postCrouchTimer at twice dT, up to jumpThrustLevel1 plus a tenth of the
		// level-100 difference.
		float postJumpMax = skater.jumping.jumpThrustLevel1 + (skater.jumping.jumpThrustLevel100 - skater.jumping.jumpThrustLevel1) / 10;
		skater.jumping.postCrouchTimer = Mathf.Min(postJumpMax,skater.jumping.postCrouchTimer + dT * 2);
	}
	
	public void StandTurnUpdate() {
		
		float turnAnimGrindFlag = 0f;
		
		// Regular left or fakey right samples the left-turn animation; the mirror case below
		// samples the right one.
		if((state == Skater.Loco.StandTurningLeft && !skater.fakey) || (state == Skater.Loco.StandTurningRight && skater.fakey)) {
			turnAnimGrindFlag = skater.animationComponent.animStateLookup["TurnLeftSlow"].normalizedTime;
			// Dropping the integer part keeps only the progress within the current loop, so 2.45
			// becomes 0.45.
			turnAnimGrindFlag -= (int)turnAnimGrindFlag;
			if (turnAnimGrindFlag > 0.3f && turnAnimGrindFlag < 0.7f) {
				skater.animFlag = true;
			} else {
				skater.animFlag = false;
			}
		} 
		
		if ((state == Skater.Loco.StandTurningLeft && skater.fakey) || (state == Skater.Loco.StandTurningRight && !skater.fakey)) {
			turnAnimGrindFlag = skater.animationComponent.animStateLookup["TurnRightSlow"].normalizedTime;
			turnAnimGrindFlag -= (int)turnAnimGrindFlag;
			if (turnAnimGrindFlag > 0.3f && turnAnimGrindFlag < 0.7f) {
				skater.animFlag = true;
			} else {
				skater.animFlag = false;
			}
		}
		
		
	    // Outside the 0.3..0.7 window the skater stops turning and brakes at -5. Inside it, the
	    // skater turns at idleTurnSpeed and creeps forward at 3 per second up to 2.7.
	    if (!skater.animFlag) {
			facingSpeed = 0;
			DecelSkaterAlongBoard(-5);
		} else {
			facingSpeed = idleTurnSpeed;
			AccelSkaterCappedBy(epsilonSpeed, epsilonSpeed * 0.9f);
		}
		
	}

	public void PowerCarveEnter() { 
	}

	public void PowerCarveUpdate() {
		// While locoTimer is at or below 0.4, the skater slides with carveAccel; after that it
		// brakes along the board at powerCarveAccel.
		if (skater.locoTimer > powerCarveTimeToBrake) {
			DecelSkaterAlongBoard(powerCarveAccel);
		} else {
			PowerSlide(carveAccel, powerSlideFactor);
		}
	}
	
	public void PowerCarveExit() { // slowly correct from sliding to direct facing
		// Halves the gap between current velocity and board-aligned velocity of the same speed,
		// applied once on exit.
		velocity = Vector3.Lerp(velocity,BoardForward() * velocity.magnitude, 0.5f);
	}
	
	public void PowerCarvePostEnter() { 
		// Points the ideal rotation along current travel with a slow lerp of 1.
		skater.idealRotation = Quaternion.LookRotation(skater.velocity, skater.myTransform.up);
		skater.idealRotLerpSpeed = 1f;
	}

	public void PowerCarvePostUpdate() {
		PowerSlide(powerCarveAccel, powerSlideFactor);
		
		GeneratedPlugin.DebugLog ("powercarvepostupdate");
		facingSpeed = 0;
	}
	
	public void PowerCarvePostExit() {

	}

    public void LandUpdate()
    {
        // Bad landings lose skidAccel, 0.2 per second of speed. A zero velocity stays zero because
        // normalizing it gives zero.
        if (skater.lState == Skater.Loco.LandingBad)
        {
            float speed = skater.velocity.magnitude;
            speed += skidAccel * dT;
            skater.velocity = skater.velocity.normalized * speed;
        }
    }
	
	public void DetermineGroundGrab() {

	}
	
	
	
	public void SkidUpdate() {
		
		Vector3 flatVelocity = MathUtil.ProjectOntoPlane(velocity, board.GetGroundNormal());
	    bool backSlideTired = Vector3.Dot(flatVelocity, skater.myTransform.forward) < 0;
	    Vector3 Forward = BoardForward();
		if( backSlideTired) {
			Forward *= -1;
		}
		
		// Cosine between travel-side facing and flat travel: 1 when rolling straight, 0 when fully
		// sideways.
		float fromTurning = Vector3.Dot(Forward, flatVelocity.normalized);
		
		// Straight travel drags at coastAccel (-0.1); fully sideways it drags at -0.1 + -0.2 =
		// -0.3.
		float dragAccel = coastAccel + skidAccel * (1f - fromTurning);
		
	    float speed = Mathf.Max(0, flatVelocity.magnitude + dragAccel * dT);
		velocity = speed * flatVelocity.normalized;
		// The ideal rotation follows the skid's travel direction.
		skater.idealRotation = Quaternion.LookRotation (velocity, board.GetGroundNormal());
		skater.idealRotLerpSpeed = 1f;
		
	}
	
	public void ManualEnter() {
		turnCommitment = 0f;
		skater.jumping.LandingGood();
		currentfacingMode = Riding.FacingMode.SQRT;
		// Balance starts at manualBalanceTime (0.75).
		currentBalanceTime = manualBalanceTime;
	}
	
	public void ManualUpdate() {
		
	    // With the current values, squirrelMax = 0.75 + (0.25 - 0.75) / 10 = 0.7.
	    float squirrelMax = manualSquirrelinessLevel1 + (manualSquirrelinessLevel100 - manualSquirrelinessLevel1) / 10f;

		
		// While turnCommitment exceeds 0.1 either way, balance drains at 0.75 * 0.7 / 4 ≈ 0.131
		// per second. It stops at a quarter, 0.1875, about 4.3 seconds of steady turning.
		if (Mathf.Abs(turnCommitment) > 0.1f) {
			currentBalanceTime = Mathf.Max(manualBalanceTime / 4f, currentBalanceTime - (dT * manualBalanceTime * squirrelMax / 4));
		}
	}
	
	public void ManualExit() {
		// Exiting with iLocoLooped set cuts speed by a quarter.
		if (skater.iLocoLooped) {
			velocity *= 0.75f;
		}
	}
	
	public void ManualOutroEnter() {
	
	}
	
	public void ManualOutroUpdate() {
		
	}
	
	public void GateUpdate() {
	
		// Before racing, the skater is held still; alignment to the ground below runs every call
		// regardless.
		if (!skater.racing) {	
			velocity = Vector3.zero;
			facingSpeed = 0;
		}
		
		// align
		if (Physics.Raycast(skater.myTransform.position + Vector3.up * 100, Vector3.down, out hit, 200, 1)) {
			// Two cross products turn the skater's forward into a forward lying in the ground
			// plane, which then sets skater and board rotation at once.
			Vector3 vector = Vector3.Cross(skater.myTransform.forward, hit.normal);
			Vector3 vector2 = Vector3.Cross(hit.normal, vector);
			skater.idealRotation = Quaternion.LookRotation(vector2, hit.normal);
			transform.rotation = skater.idealRotation;
			skater.idealRotLerpSpeed = 5f;
			skater.board.transform.rotation = skater.idealRotation;
			// Only lifts the skater onto the ground when below it and not racing.
			if (skater.myTransform.position.y < hit.point.y && !skater.racing){
			    skater.myTransform.position = hit.point;
			}
		} else {
			GeneratedPlugin.DebugLog ("startrace way underground or in the sky?");
		}
		
		
	}
	
	public void StartRunUpdate() {
		// While animFlag is set, velocity is forced along the board's forward at startRunSpeed
		// (5).
		if (skater.animFlag) {
		   velocity = skater.board.transform.forward * startRunSpeed;
		}
	}
	
	// Get turning input and convert into the turnCommitment, idealRatation, and idealTurn variables
	
	public void Turn() {
		
		// Pitch and roll speeds are zeroed on every call. Steering and gravity run only outside
		// replay, while a pending teleport speed applies in both.
		skater.pitchSpeed = 0f;
		skater.rollSpeed = 0f;
		
	    if (!skater.replay.runningFromReplay) { // resets input during replay
				       
			turnCommitment = skater.input.carveValue;
			
			TouchTurningByState();
			
		    if (!skater.noGravity) {
				UpdateGravity();
			}
			
		}


		if (skater.InGroundContact()) {
			// A pending teleportSpeed is applied once along the board on ground contact and then
			// cleared.
			if (skater.teleportSpeed > 0) {
				skater.velocity = BoardForward() * skater.teleportSpeed;
				skater.teleportSpeed = 0;
			}
		}
	}
	
	void TouchTurningByState() { // this is the main movement controller based on the touch screen button state
		// Starting from zero means any touch outside the steering bands gives no turn.
		facingSpeed = 0f;
		
		// Spline steering runs only when the two path points differ and the skater is within 1000
		// units of either one.
		if (skater.downHillPath0 != skater.downHillPath1 && ((skater.myTransform.position - skater.downHillPath0).magnitude < 1000f || (skater.myTransform.position - skater.downHillPath1).magnitude < 1000f)) {
			TouchTurningUsingDownHillSpline();
		} else {
			TouchTurningSteeringMethodThatMightNotWorkAnyMore();
		}
	}
	
	void TouchTurningSteeringMethodThatMightNotWorkAnyMore() {
		float touch = skater.input.carveValue;
		
		usingSpine = false;
		
		if (RaceManager.instance.IsRacing()) {
			GeneratedPlugin.DebugLog("can't use spline, myPos " + skater.myTransform.position + " path points " + skater.downHillPath0 + " " + skater.downHillPath1);
		}
		
		// Maps carve magnitude to bands. From the dead zone to the turn offset it uses the subtle
		// rate, then glide up to the carve offset, then carve up to the slide offset. The lower
		// three keep the touch's size, so 0.5 at a glide rate of 30 gives 15.
		if(Mathf.Abs(touch) >= skater.input.GetDeadTouch() && Mathf.Abs(touch) < skater.input.GetTurnTouchOffset()) {
			facingSpeed = subtleTurnSpeed * touch;
		}
		else if(Mathf.Abs(touch) >= skater.input.GetTurnTouchOffset() && Mathf.Abs(touch) < skater.input.GetCarveTouchOffset()) {
			facingSpeed = glideTurnSpeed * touch;
		}
		else if(Mathf.Abs(touch) >= skater.input.GetCarveTouchOffset() && Mathf.Abs(touch) < skater.input.GetSlideTouchOffset()) {
			facingSpeed = carveTurnSpeed * touch;
		}
		else if(Mathf.Abs(touch) > skater.input.GetSlideTouchOffset()) {
			// Above the slide offset a fixed power turn of 120 applies with the touch's sign. A
			// touch exactly at the slide offset matches no band and stays at zero.
			facingSpeed = powerTurnSpeed * Mathf.Sign(touch);
		}
	}
	
	public void TouchTurningUsingDownHillSpline(bool reset = false) { // Run the weird downhill effect which is easier
		
		// Steers toward a target direction: a blend of spline segment and fall line in the ground
		// plane, smoothed over time, then rotated by carve input. reset skips the smoothing,
		// taking the new direction at once.
		Vector3 forward = BoardForward();
		Vector3 groundNormal = board.GetGroundNormal();
		
		Vector3 downHill = (skater.downHillPath1 - skater.downHillPath0).normalized;
		
		downHill = (1 - downHillVsSplineFactor) * downHill + downHillVsSplineFactor * MathUtil.ProjectOntoPlane(Vector3.down, groundNormal);
		
	    // These two cross products remove the part along the ground normal, leaving downHill in
	    // the ground plane.
	    Vector3 sideHill = Vector3.Cross(downHill, groundNormal);
		
		downHill = Vector3.Cross(groundNormal, sideHill);
		
		if (!reset) {
			// Moves dT * 2 of the way each call. At dT 0.02 that is 4% toward the new direction.
			downHill = Vector3.Lerp(lastSplineForward, downHill, dT * downHillChangeInterpolation);
		}
		
		lastSplineForward = downHill;
		
		// Carve input from -1 to 1 turns the target from -90 to 90 degrees about the ground
		// normal.
		Quaternion rot = Quaternion.AngleAxis(90 * skater.input.carveValue, groundNormal);
		
		idealForward = (rot * downHill).normalized;
		
		Vector3 sideOfIdeal = Vector3.Cross(idealForward, groundNormal);
		float idealAngle = Vector3.Angle(forward, idealForward);
		
		// The angle as a fraction of 180. When the exponential flag is set it scales the turn rate
		// down near the target.
		float exponentialFactor = Mathf.Min(1f, idealAngle / 180f); 
		
		if (Vector3.Dot(forward, sideOfIdeal) < 0) {
			idealAngle *= -1;
		}
		
		float turnSpeed = turnSpeedMin + (turnSpeedMax - turnSpeedMin) * skater.actorStats.GetEdgingLerp();
		
		if (turnOffExponentialFactorOfCarvingForPaul) {
			turnSpeed *= exponentialFactor;
		}
		
		// Turning stops once within two steps' worth of turning, so the board settles instead of
		// overshooting. At rate 65 and dT 0.02 that means under 2.6 degrees.
		if (Mathf.Abs(idealAngle) > turnSpeed * dT * 2) {
			facingSpeed = Mathf.Sign(idealAngle) * turnSpeed;
		} else {
			facingSpeed = 0f;
		}
		
		
		float turnActualAngle = Vector3.Angle(forward, downHill);
		Vector3 sideOfActual = Vector3.Cross(forward, groundNormal);

		if (Vector3.Dot(downHill, sideOfActual) < 0) {
			turnActualAngle *= -1f;
		}
		
		// Signed angle from board to downhill over 90, clamped to -1..1, so 45 degrees gives 0.5.
		actualCommitment = Mathf.Max(-1f, Mathf.Min(1f, turnActualAngle / 90f));
		
		usingSpine = true;
		
	}
	
	public void ResetTurning() {
		
		// Replays leave input untouched. Otherwise carve input, HUD stick state, commitment and
		// the animation's turn are all cleared.
		if (skater.replay.runningFromReplay) {
			return;
		}
		
		skater.input.carveValue = 0f;
		if (ScreenHud.instance != null) {
			ScreenHud.instance.lastCarve = 0f;
			ScreenHud.instance.DeactivateThumbStick();
		}
		turnCommitment = 0f;
		skater.animationComponent.interpolatedTurn = 0f;
	}

	
	/// <summary>
	/// Balance left in a manual, set in ManualEnter and drained in ManualUpdate.
	/// </summary>
	internal float currentBalanceTime;

	/// <summary>
	/// Extra speed added on top of speedCap; DecelSkaterAlongBoard also reads it to soften braking.
	/// </summary>
	internal float speedBoost = 0f;

	private int jumpFrame;
	public bool zakHatesSlopeRollInfluence;
	internal bool usingSpine;
	/// <summary>
	/// Smoothed downhill direction carried between spline steering calls.
	/// </summary>
	private Vector3 lastSplineForward;
	internal Vector3 idealForward;
	/// <summary>
	/// Signed board-to-downhill commitment from spline steering, in -1..1.
	/// </summary>
	internal float actualCommitment;
	public bool turnOffExponentialFactorOfCarvingForPaul;
	
	public void StartSpeedBoost(float fraction = 1f) {
		
		// Keeps the larger of the current and new boost, so a weaker boost never lowers an active
		// one. The timer restarts at 4 + 1 = 5.
		speedBoost = Mathf.Max(speedBoost, speedBoostMaxSpeedBonus * fraction);
		speedBoostTimer = speedBoostTime + speedBoostFadeTime;
	}
	
	public float speedBoostMaxSpeedBonus = 10f;
	public float speedBoostTime = 4f;
	public float speedBoostFadeTime = 1f;
	
	internal float speedBoostTimer = 0f;
	
	public void UpdateSpeedBoost() 
	{
		// Counts the timer down, six times as fast on powder. In the last second the boost eases
		// toward zero by 2 * dT / fade per call, and it is zeroed when the timer runs out.
		if (speedBoost <= 0) {
			return;
		}
		
        speedBoostTimer -= dT;

        if (skater.board.GetGroundTerrain() == TerrainType.Powder) {
			speedBoostTimer -= dT * 5f;
		}
        
		if (speedBoostTimer <= 0) {
			
			speedBoost = 0f;
			
		} else {
		
			if (speedBoostTimer <= speedBoostFadeTime) {
				speedBoost = Mathf.Lerp(speedBoost, 0f, 2f * dT / speedBoostFadeTime);
			}
			
		}
		
	}

}
