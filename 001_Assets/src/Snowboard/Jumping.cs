/*
 * Drives a Skater through its airborne phases as public enter, update and exit methods: jumps from
 * the ground, a grind or a curb, vertical ramp launches, falling, prelanding and landings. Nearly
 * all of the motion state it changes lives on the Skater found in Awake and is reached through
 * forwarding properties, so velocity, ideal rotation, timers and input flags are shared with that
 * component. On entering the air, TrajectoryPrediction steps the velocity under gravity and
 * raycasts each segment to find landPos, landNorm, landForward and airTime. AlignWithPredicted
 * then turns idealRotation to match that landing, and the update methods use airTime to raise
 * iLandAhoy and transferTime to steer toward landPos. Landing methods flatten velocity onto the
 * ground and restore riding settings, and several of them do nothing during replay.
 */
using System;
using UnityEngine;

public class Jumping : MonoBehaviour
{
	/// <summary>
	/// Every property from here down to rollSpeed forwards to a field of the Skater found in Awake,
	/// so each write here is seen by anything else that reads that Skater.
	/// </summary>
	private Vector3 velocity
	{
		get
		{
			return this.skater.velocity;
		}
		set
		{
			this.skater.velocity = value;
		}
	}

	private Quaternion idealRotation
	{
		get
		{
			return this.skater.idealRotation;
		}
		set
		{
			this.skater.idealRotation = value;
		}
	}

	private bool turnLeft
	{
		get
		{
			return this.skater.turnLeft;
		}
		set
		{
			this.skater.turnLeft = value;
		}
	}

	private bool turnRight
	{
		get
		{
			return this.skater.turnRight;
		}
		set
		{
			this.skater.turnRight = value;
		}
	}

	private bool grindJump
	{
		get
		{
			return this.skater.grindJump;
		}
		set
		{
			this.skater.grindJump = value;
		}
	}

	private SkateBoard board
	{
		get
		{
			return this.skater.board;
		}
		set
		{
			this.skater.board = value;
		}
	}

	private Skater.Loco state
	{
		get
		{
			return this.skater.lState;
		}
		set
		{
			this.skater.lState = value;
		}
	}

	private float timer
	{
		get
		{
			return this.skater.locoTimer;
		}
		set
		{
			this.skater.locoTimer = value;
		}
	}

	private float minTime
	{
		get
		{
			return this.skater.locoMinTime;
		}
		set
		{
			this.skater.locoMinTime = value;
		}
	}

	private float maxTime
	{
		get
		{
			return this.skater.locoMaxTime;
		}
		set
		{
			this.skater.locoMaxTime = value;
		}
	}

	private float gravity
	{
		get
		{
			return this.skater.gravity;
		}
		set
		{
			this.skater.gravity = value;
		}
	}

	private float originalGravity
	{
		get
		{
			return this.skater.originalGravity;
		}
	}

	private float dT
	{
		get
		{
			return this.skater.dT;
		}
		set
		{
			this.skater.dT = value;
		}
	}

	private bool iJumpHeld
	{
		get
		{
			return this.skater.iJumpHeld;
		}
		set
		{
			this.skater.iJumpHeld = value;
		}
	}

	private bool iTweakHeld
	{
		get
		{
			return this.skater.iTweakHeld;
		}
		set
		{
			this.skater.iTweakHeld = value;
		}
	}

	private bool iJumpReleased
	{
		get
		{
			return this.skater.iJumpReleased;
		}
		set
		{
			this.skater.iJumpReleased = value;
		}
	}

	/// <summary>
	/// Reads and writes Skater.iSpinHeldThisState, under a different name here.
	/// </summary>
	private bool iSpinPressedThisState
	{
		get
		{
			return this.skater.iSpinHeldThisState;
		}
		set
		{
			this.skater.iSpinHeldThisState = value;
		}
	}

	private float facingSpeed
	{
		get
		{
			return this.skater.facingSpeed;
		}
		set
		{
			this.skater.facingSpeed = value;
		}
	}

	private float pitchSpeed
	{
		get
		{
			return this.skater.pitchSpeed;
		}
		set
		{
			this.skater.pitchSpeed = value;
		}
	}

	private float rollSpeed
	{
		get
		{
			return this.skater.rollSpeed;
		}
		set
		{
			this.skater.rollSpeed = value;
		}
	}

	private void Awake()
	{
		// Every other member dereferences skater, so a Skater must be on the same GameObject
		// before any other method runs.
		this.skater = base.GetComponent<Skater>();
	}

	private void Start()
	{
	}

	public void Reset()
	{
		this.flipAngle = 0f;
	}

	/// <summary>
	/// On the ground, this counts postVertReleaseTimer down by dT, clears vertJumpLaunch once the
	/// timer runs out, and resets the transfer and grind flags. acidDropLastFrame keeps one frame
	/// of the old acidDrop. In the air, it tests the board end that faces the direction of travel
	/// and raises iFrontWheelCollide on a hit at either end.
	/// </summary>
	public void UpdateSenses()
	{
		if (this.skater.groundSnapping)
		{
			if (this.vertJumpLaunch)
			{
				if (this.postVertReleaseTimer > 0f)
				{
					this.postVertReleaseTimer -= this.dT;
				}
				else
				{
					this.postVertReleaseTimer = 0f;
					this.vertJumpLaunch = false;
				}
			}
			this.transferOut = false;
			this.acidDropLastFrame = this.acidDrop;
			this.acidDrop = false;
			this.transferAccident = false;
			this.timeInTransfer = 0f;
			this.vertAirBack = false;
			this.grindJump = false;
			this.skater.grinding.dismounted = false;
		}
		else if (Vector3.Dot(this.velocity, this.skater.myTransform.forward) >= 0f)
		{
			if (this.board.FrontCollided())
			{
				this.skater.iFrontWheelCollide = true;
			}
		}
		else if (this.board.BackCollided())
		{
			this.skater.iFrontWheelCollide = true;
		}
	}

	/// <summary>
	/// Returns the fixed jumpLaunchSpeedY, 2.25 by default, however long any crouch lasted.
	/// </summary>
	public float JumpThrustFromCrouchTime()
	{
		return this.jumpLaunchSpeedY;
	}

	public void StateEnter()
	{
		this.flippable = false;
		this.flipping = false;
		this.trickAdded = false;
		this.jumpLaunch = false;
	}

	/// <summary>
	/// Adds vertical thrust, points stateVector up for the extra ollie lift in prediction, then
	/// runs the shared ollie setup. Ramp jumps zero the speed boost and keep the active trick,
	/// while flat jumps clear the active trick.
	/// </summary>
	public void JumpFromGround()
	{
		if (!this.skater.replay.runningFromReplay)
		{
			// Live play reads ramp status from trick input; replay uses the board's isOnRamp
			// instead.
			this.jumpFromRamp = (this.skater.input.trickInputState == TrickInputState.LAUNCH || this.skater.input.trickInputState == TrickInputState.RAMP);
		}
		else
		{
			this.jumpFromRamp = this.board.isOnRamp;
		}
		this.jumpLaunch = false;
		this.grindJump = false;
		if (!this.grindJump)
		{
			this.velocity += Vector3.up * this.JumpThrustFromCrouchTime();
		}
		this.stateVector = Vector3.up;
		this.OllieEnterCommon(false);
		if (this.jumpFromRamp)
		{
			if (this.skater.replay.runningFromReplay)
			{
				this.skater.DetermineSpinAtLaunch(true, false);
			}
			this.skater.riding.speedBoost = 0f;
			return;
		}
		this.skater.SetActiveTrick(null);
	}

	/// <summary>
	/// The thrust goes along the skater's own up, not world up, and is added only when grindJump is
	/// not already set.
	/// </summary>
	public void JumpFromGrind()
	{
		if (!this.grindJump)
		{
			this.velocity += this.skater.myTransform.up * this.JumpThrustFromCrouchTime();
			this.stateVector = Vector3.up;
		}
		this.grindJump = true;
		this.jumpFromRamp = false;
		this.OllieEnterCommon(this.turnLeft || this.turnRight);
	}

	public void OllieEnterCommon(bool b)
	{
		if (this.debug)
		{
			GeneratedPlugin.DebugLog("jump with vel " + this.velocity + " timer " + this.postCrouchTimer + " norm " + this.board.GetGroundNormal());
		}
		this.jumpLaunch = false;
		// The extra lift is a fifth of the current speed, with a floor of 2: at speed 15 it adds
		// 3, and at speed 10 or below it adds 2.
		float liftSpeed = Mathf.Max(this.skater.velocity.magnitude / 5f, 2f);
		this.skater.velocity += Vector3.up * liftSpeed;
		// A successful prediction fills landPos, landNorm and landForward, and alignment then
		// happens only outside replay. A failed prediction only logs.
		if (this.TrajectoryPrediction(false, Vector3.zero))
		{
			if (!this.skater.replay.runningFromReplay)
			{
				this.AlignWithPredicted();
			}
		}
		else
		{
			GeneratedPlugin.DebugLog("jump trajectory failed");
		}
		this.skater.trickType = Skater.TrickType.Ollie;
		this.skater.riding.ResetTurning();
	}

	public void OllieExit()
	{
		this.gravity = this.skater.originalGravity;
	}

	public void OllieUpdate()
	{
		this.flipAngle = 0f;
		if ((double)this.timer > 0.25)
		{
			this.skater.interpBoardRot = false;
			this.postCrouchTimer = 0f;
		}
		if (this.skater.iWheelCollided)
		{
			this.skater.interpBoardRot = false;
		}
		// While timer is below maxTime, this raises the skater along the ground normal by sqrt(2 ×
		// timer) after removing last frame's offset, so only the difference applies. At timer 0.5
		// with dT 0.02, the offset is 1.0 and last frame's was about 0.98, a net rise of about
		// 0.02.
		if (!this.grindJump && this.timer < this.maxTime)
		{
			float previousTimer = this.timer - this.dT;
			if (previousTimer > 0f)
			{
				this.skater.myTransform.position -= this.board.GetGroundNormal() * Mathf.Sqrt(previousTimer * 2f);
			}
			this.skater.myTransform.position += this.board.GetGroundNormal() * Mathf.Sqrt(this.timer * 2f);
		}
		if (!this.skater.iLeft && !this.skater.iRight)
		{
			this.skater.noTurnInput = false;
		}
		this.skater.DetermineGrabAnim();
	}

	public void CurbPopEnter()
	{
		// Adds curbPopBoost along the skater's up, then enforces a speed of at least 3 in the
		// plane of that up, keeping y from the full velocity. A zero planar velocity stays zero
		// because its normalized form is zero.
		this.velocity += this.skater.myTransform.up * this.skater.riding.curbPopBoost;
		Vector3 planarVelocity = MathUtil.ProjectOntoPlane(this.velocity, this.skater.myTransform.up);
		if (planarVelocity.magnitude < 3f)
		{
			planarVelocity = planarVelocity.normalized * 3f;
			planarVelocity.y = this.velocity.y;
			this.velocity = planarVelocity;
		}
		this.jumpLaunch = false;
		this.skater.onBackWheels = true;
	}

	public void CurbPopUpdate()
	{
		if (this.timer > this.maxTime && !this.jumpLaunch)
		{
			// Once timer passes maxTime with no jumpLaunch, each call removes the curb-pop boost
			// plus gravity × maxTime along up.
			this.velocity -= this.skater.myTransform.up * (this.skater.riding.curbPopBoost + this.gravity * this.maxTime);
		}
	}

	public void CapVertByStat()
	{
		Vector3 capped = this.velocity;
		// Interpolates only a tenth of the way from level 1 to level 100. With the defaults, 10 +
		// (30 − 10) / 10 = 12 caps upward y speed, and lower speeds pass unchanged.
		float maxVertSpeed = this.maxVertSpeedLevel1 + (this.maxVertSpeedLevel100 - this.maxVertSpeedLevel1) / 10f;
		capped.y = Mathf.Min(maxVertSpeed, this.velocity.y);
		this.velocity = capped;
	}

	public void VertPreFallEnter()
	{
		// Faces along the current velocity, using the board's up, before the velocity is flattened
		// against the wall.
		this.idealRotation = Quaternion.LookRotation(this.velocity, this.board.myTransform.up);
		this.skater.idealRotLerpSpeed = 2f;
		this.ConvertVelocityToVertical();
	}

	public void VertLaunch()
	{
		this.skater.animFlag = false;
		this.jumpLaunch = false;
		// Half the jump thrust is added only when vertJumpLaunch is set and the window that
		// UpdateSenses counts down is still open.
		if (this.vertJumpLaunch && this.postVertReleaseTimer > 0f)
		{
			this.velocity += this.skater.myTransform.up * this.JumpThrustFromCrouchTime() / 2f;
		}
		else if (this.debug)
		{
			GeneratedPlugin.DebugLog("VERT Launch no jump " + this.vertJumpLaunch + " timer " + this.postVertReleaseTimer);
		}
		this.ConvertVelocityToVertical();
		this.skater.trickType = Skater.TrickType.Ollie;
		// The cap comes first and then vertLaunchSpeed sets a floor, so with the defaults y ends
		// between 5 and 12.
		this.CapVertByStat();
		Vector3 launchVelocity = this.velocity;
		launchVelocity.y = Mathf.Max(this.vertLaunchSpeed, this.velocity.y);
		this.velocity = launchVelocity;
	}

	public void VertLaunchUpdate()
	{
		this.timeInTransfer += this.dT;
	}

	public void VertLaunchExit()
	{
	}

	public void VertAirEnter()
	{
		this.jumpLaunch = false;
		// Prediction runs only when the previous state was not an air state, so chained air states
		// keep the landing found earlier.
		if (!this.skater.AirState(this.skater.lastState) && !this.TrajectoryPrediction(false, Vector3.zero))
		{
			GeneratedPlugin.DebugLog("jump trajectory failed");
		}
	}

	public void VertAirUpdate()
	{
		if (this.debug)
		{
			MathUtil.DrawCross(this.landPos, Color.blue);
		}
		if (this.timer > 0.2f && this.skater.lastState == Skater.Loco.VertLaunch)
		{
			this.skater.interpBoardRot = false;
		}
		if (this.skater.iWheelCollided)
		{
			this.skater.stopIK = false;
		}
		// Without spin or flip input, the skater faces along its velocity with the predicted
		// landing normal as up.
		if (!this.skater.iSpinHeldThisState && !this.skater.iFlipPressedThisState)
		{
			this.skater.idealRotation = Quaternion.LookRotation(this.velocity, this.landNorm);
		}
		// iLandAhoy is raised once the time in the air is within 0.25 s of the predicted airTime.
		if (this.airTime - 0.25f < this.skater.timeInAir)
		{
			this.skater.iLandAhoy = true;
		}
	}

	public void VertAirExit()
	{
	}

	public void VertPrelandingEnter()
	{
		this.AlignWithPredicted();
		this.skater.idealRotLerpSpeed = 5f;
	}

	public void VertPrelandingUpdate()
	{
		// While descending, horizontal velocity becomes the unit direction to landPos divided by
		// the remaining transfer time, which is floored at 0.1 s. With 0.5 s left the horizontal
		// speed is 2, and it never exceeds 10.
		if (!this.transferOut && this.velocity.y <= 0f)
		{
			Vector3 toLand = this.landPos - this.skater.myTransform.position;
			toLand.y = 0f;
			toLand.Normalize();
			toLand /= Mathf.Max(0.1f, this.transferTime - this.timeInTransfer);
			Vector3 newVelocity = this.velocity;
			newVelocity.x = toLand.x;
			newVelocity.z = toLand.z;
			this.velocity = newVelocity;
			if (this.debug)
			{
				GeneratedPlugin.DebugLog(string.Concat(new object[]
				{
					"temp move to land pos ",
					this.landPos,
					" me ",
					base.transform.position,
					" vel ",
					newVelocity,
					" time ",
					this.transferTime - this.timeInTransfer
				}));
			}
		}
		// Also advances timeInTransfer, which the remaining-time term above depends on.
		this.AcidDrop();
	}

	public void VertPrelandingExit()
	{
		// Scales the whole velocity by 1 plus a tenth of the way between the two quarter-pipe
		// boost levels.
		float boost = this.skater.riding.quarterPipeBoostLevel1 + (this.skater.riding.quarterPipeBoostLevel100 - this.skater.riding.quarterPipeBoostLevel1) / 10f;
		this.velocity *= 1f + boost;
	}

	public void FallEnter()
	{
		this.jumpLaunch = false;
		// lastFacing and spinInAir start the yaw tally that FallingUpdate adds to.
		this.lastFacing = base.transform.rotation.eulerAngles.y;
		this.spinInAir = 0f;
		this.skater.riding.speedBoost = 0f;
		if (this.vertJumpLaunch && this.postVertReleaseTimer > 0f)
		{
			this.postVertReleaseTimer -= this.dT;
		}
		// Ramp detection, spin and landing prediction happen only when falling starts from a state
		// that is not an air state.
		if (!this.skater.AirState(this.skater.lastState))
		{
			if (!this.skater.replay.runningFromReplay)
			{
				this.jumpFromRamp = (this.skater.input.trickInputState == TrickInputState.LAUNCH || this.skater.input.trickInputState == TrickInputState.RAMP);
			}
			else
			{
				this.jumpFromRamp = this.board.isOnRamp;
			}
			this.skater.DetermineSpinAtLaunch(false, false);
			if (!this.TrajectoryPrediction(false, Vector3.zero))
			{
				GeneratedPlugin.DebugLog("jump trajectory failed");
			}
		}
		this.lastVelY = this.velocity.y;
	}

	public void FallingUpdate()
	{
		// The yaw change is wrapped into −180..180 so that crossing 0°/360° does not count as a
		// large spin: going from 350 to 10 turns the raw −340 into +20.
		float deltaYaw = base.transform.rotation.eulerAngles.y - this.lastFacing;
		if (deltaYaw < -180f)
		{
			deltaYaw += 360f;
		}
		if (deltaYaw > 180f)
		{
			deltaYaw -= 360f;
		}
		this.spinInAir += deltaYaw;
		this.lastFacing = base.transform.rotation.eulerAngles.y;
		// lastVelY turning from non-negative to negative marks the apex, where rotation is
		// realigned with the prediction unless flip was pressed.
		if (this.lastVelY >= 0f && this.velocity.y < 0f && !this.skater.iFlipPressedThisState)
		{
			this.AlignWithPredicted();
		}
		if (this.airTime - 0.25f < this.skater.timeInAir)
		{
			this.skater.iLandAhoy = true;
		}
		this.lastVelY = this.velocity.y;
		this.skater.DetermineGrabAnim();
	}

	public void FallingExit()
	{
	}

	public void LandingGood()
	{
		if (this.skater.replay.runningFromReplay)
		{
			return;
		}
		this.jumpLaunch = false;
		// Ground snapping is raised to 100 here, and LandingCommon sets it back to 11.
		this.skater.board.magicFactorOfGroundSnapping = 100f;
		// A landing from a grind jump grants a speed boost: 0.4 if ollieToGrind is set, otherwise
		// 0.2.
		if (this.skater.grindJump)
		{
			if (this.skater.grinding.ollieToGrind)
			{
				this.skater.riding.StartSpeedBoost(0.4f);
			}
			else
			{
				this.skater.riding.StartSpeedBoost(0.2f);
			}
		}
		if (this.jumpFromRamp)
		{
			this.skater.TrickComplete();
		}
		// LandCommon runs only when the previous frame was in an air state.
		if (this.skater.AirState(this.skater.lastFrameLstate))
		{
			this.LandCommon();
		}
	}

	public void BadLanding()
	{
		if (this.skater.replay.runningFromReplay)
		{
			return;
		}
		this.iJumpReleased = false;
		if (this.jumpFromRamp)
		{
			this.skater.TrickComplete();
		}
		if (this.skater.AirState(this.skater.lastFrameLstate))
		{
			this.LandCommon();
		}
	}

	public void UnknownLanding()
	{
		if (this.skater.replay.runningFromReplay)
		{
			return;
		}
		this.LandCommon();
	}

	public void LandCommon()
	{
		// The impact is the speed into the ground, and then that component is removed: velocity
		// (0, −5, 3) on flat ground gives landingImpact 5 and velocity (0, 0, 3).
		this.landingImpact = Vector3.Dot(this.velocity, -this.board.GetGroundNormal());
		this.velocity = MathUtil.ProjectOntoPlane(this.velocity, this.board.GetGroundNormal());
		this.landingVel = this.velocity;
		this.skater.riding.ResetTurning();
		if (this.skater.trickBackwardsOnSkisLikeABoss && !this.skater.replay.runningFromReplay)
		{
			// Skater, board and idealRotation all turn 180° about the skater's up, keeping them in
			// step, and the flag is then cleared.
			Quaternion rotation = Quaternion.AngleAxis(180f, this.skater.myTransform.up);
			this.idealRotation = rotation * this.idealRotation;
			this.skater.myTransform.rotation = rotation * this.skater.myTransform.rotation;
			this.board.myTransform.rotation = rotation * this.board.myTransform.rotation;
			this.skater.trickBackwardsOnSkisLikeABoss = false;
		}
		if (this.skater.AirState(this.skater.lastFrameLstate))
		{
			this.skater.GetComponent<SnowboardEffects>().CommonLanding();
		}
	}

	public void LandingGoodExit()
	{
		this.LandingCommon();
	}

	public void LandingBadExit()
	{
		this.LandingCommon();
		this.iJumpReleased = false;
	}

	public void LandingCommon()
	{
		if (this.skater.replay.runningFromReplay)
		{
			return;
		}
		// Resets the target rotation to the current one and copies the actual commitment into both
		// turnCommitment and the input carve value.
		this.skater.idealRotation = this.skater.myTransform.rotation;
		this.skater.board.magicFactorOfGroundSnapping = 11f;
		this.skater.riding.TouchTurningUsingDownHillSpline(false);
		this.skater.riding.turnCommitment = this.skater.riding.actualCommitment;
		this.skater.input.carveValue = this.skater.riding.actualCommitment;
	}

	public void PrelandingEnter()
	{
		this.jumpLaunch = false;
		this.skater.input.touchVelAvg = Vector2.zero;
		if (this.TrajectoryPrediction(false, Vector3.zero) && !this.skater.replay.runningFromReplay)
		{
			this.AlignWithPredicted();
		}
		this.facingSpeed = 0f;
	}

	public void PrelandingUpdate()
	{
	}

	/// <summary>
	/// Steps a ballistic path in 0.1 s segments for up to 20 s (200 segments), starting 0.1 above
	/// the ground along its normal. In an ollie state, stateVector × 2 adds extra rise for the
	/// first ollieMaxTime seconds. Each segment is raycast with layer mask 1. The first terrain hit
	/// whose normal does not point downward sets the landing fields and returns true. Hits on
	/// colliders that are not terrain are skipped, though they still overwrite landPos and
	/// landNorm.
	/// </summary>
	public bool TrajectoryPrediction(bool notVelBased, Vector3 offset = default(Vector3))
	{
		bool ollieState = this.skater.OllieState(this.state);
		Vector3 simVelocity = this.velocity;
		Vector3 segmentStart = this.skater.myTransform.position + offset + this.board.GetGroundNormal() * 0.1f;
		Vector3 segmentEnd = segmentStart;
		float simTime = 0f;
		float step = 0.1f;
		bool firstSegment = true;
		while (simTime < 20f)
		{
			if (ollieState && simTime < this.ollieMaxTime)
			{
				segmentEnd += this.stateVector * 2f * step;
			}
			segmentEnd += simVelocity * step;
			if (this.debug)
			{
				Debug.DrawLine(segmentStart, segmentEnd);
			}
			foreach (RaycastHit raycastHit in Physics.RaycastAll(segmentStart, (segmentEnd - segmentStart).normalized, (segmentEnd - segmentStart).magnitude, 1))
			{
				if (this.debug)
				{
					Debug.DrawLine(segmentStart, segmentEnd, Color.red);
				}
				this.landPos = raycastHit.point;
				this.landNorm = raycastHit.normal;
				TerrainCollider terrain = raycastHit.collider.GetComponent<TerrainCollider>();
				if (terrain == null)
				{
					GeneratedPlugin.DebugLog("projected collision with non terrain");
				}
				else
				{
					if (this.landNorm.y < 0f)
					{
						GeneratedPlugin.DebugLog("projected cupside down collision");
						return false;
					}
					Vector3 planarLandVelocity = MathUtil.ProjectOntoPlane(simVelocity, this.landNorm);
					// Landing forward follows the velocity projected onto the slope, unless that
					// is 0.5 or slower, in which case the skater's own forward is projected
					// instead.
					if (planarLandVelocity.magnitude > 0.5f)
					{
						this.landForward = planarLandVelocity.normalized;
					}
					else
					{
						this.landForward = MathUtil.ProjectOntoPlane(this.skater.myTransform.forward, this.landNorm);
					}
					this.SetAirTime(simTime + this.skater.timeInAir);
					this.timeInTransfer = 0f;
					this.transferTime = simTime;
					// For a hit within the first segment, the board's current ground normal
					// replaces the hit normal.
					if (firstSegment)
					{
						this.landNorm = this.board.GetGroundNormal();
						if (this.debug)
						{
							GeneratedPlugin.DebugLog("temp trajectory first segment in wall " + raycastHit.collider.name);
						}
					}
					return true;
				}
			}
			simTime += step;
			// Gravity is added along world up, with whatever sign it carries, at each step.
			simVelocity += this.gravity * step * Vector3.up;
			segmentStart = segmentEnd;
			firstSegment = false;
		}
		GeneratedPlugin.DebugLog("Trajectory fail " + this.airTime);
		if (this.debug)
		{
			Debug.Break();
		}
		return false;
	}

	public bool AlignWithPredicted()
	{
		if (this.grindJump)
		{
			return false;
		}
		Vector3 currentForward = MathUtil.ProjectOntoPlane(this.skater.myTransform.forward, this.landNorm).normalized;
		Vector3 direction = this.landForward;
		// If the skater faces away from landForward, the direction is reversed so that the landing
		// keeps the way the skater already points.
		if (Vector3.Dot(currentForward, this.landForward) < 0f)
		{
			direction *= -1f;
		}
		// The two cross products rebuild a forward that lies in the landing plane. If landForward
		// is nearly parallel to landNorm, the result is shorter than 0.25 and nothing changes.
		direction = Vector3.Cross(this.landNorm, direction);
		Vector3 newForward = Vector3.Cross(direction, this.landNorm);
		if (newForward.magnitude < 0.25f)
		{
			return false;
		}
		Quaternion rotation = Quaternion.LookRotation(newForward, this.landNorm);
		if (this.debug)
		{
			GeneratedPlugin.DebugLog(string.Concat(new object[]
			{
				"AlignWithPredicted ideal Rot set ",
				this.idealRotation.eulerAngles,
				" newRot ",
				rotation.eulerAngles,
				" landNorm ",
				this.landNorm.y
			}));
		}
		this.idealRotation = rotation;
		this.skater.idealRotLerpSpeed = 5f;
		return true;
	}

	private void SetAirTime(float t)
	{
		if (this.airTime < 0f)
		{
			GeneratedPlugin.DebugLogError("negative setair time");
		}
		this.airTime = t;
		// Storing a new airTime also zeroes facingSpeed.
		this.facingSpeed = 0f;
	}

	public void Turn()
	{
		// Pitch and roll speeds are zeroed on every call. An acid drop, a transfer out or the
		// Prelanding state returns early; otherwise a negative swipe angle zeroes facingSpeed.
		this.pitchSpeed = 0f;
		this.rollSpeed = 0f;
		if (this.acidDrop || this.transferOut)
		{
			GeneratedPlugin.DebugLog("acid " + this.acidDrop + " transferOut " + this.transferOut);
			return;
		}
		if (this.state == Skater.Loco.Prelanding)
		{
			this.pitchSpeed = 0f;
			return;
		}
		if (this.skater.input.swipeAngle < 0f)
		{
			this.facingSpeed = 0f;
		}
	}

	private void AcidDrop()
	{
		this.timeInTransfer += this.dT;
		// While landPos lies ahead of the velocity, horizontal speed is rescaled so that the
		// remaining time covers 1.1 × the distance. With 4 units to go, speed 2 and 2 s left, the
		// scale is 1.1 and the speed becomes 2.2 toward landPos.
		if (this.acidDrop)
		{
			Vector3 toLand = this.landPos - this.skater.myTransform.position;
			toLand.y = 0f;
			if (Vector3.Dot(toLand, this.velocity) >= 0f)
			{
				Vector3 horizontalVelocity = this.velocity;
				horizontalVelocity.y = 0f;
				float horizontalSpeed = horizontalVelocity.magnitude;
				float timeLeft = this.transferTime - this.timeInTransfer;
				float reachDistance = timeLeft * horizontalSpeed;
				float scale = 1.1f * toLand.magnitude / reachDistance;
				toLand.Normalize();
				toLand *= horizontalSpeed * scale;
				Vector3 newVelocity = this.velocity;
				newVelocity.x = toLand.x;
				newVelocity.z = toLand.z;
				this.velocity = newVelocity;
				return;
			}
			// With landPos behind, horizontal velocity is halved and that half speed is subtracted
			// from y: (4, 1, 0) becomes (2, −1, 0).
			Vector3 halved = this.velocity / 2f;
			halved.y = 0f;
			halved.y = this.velocity.y - halved.magnitude;
			this.velocity = halved;
		}
	}

	private void ConvertVelocityToVertical()
	{
		Vector3 planarVelocity = this.velocity;
		// On a two-wheel board the wall normal comes from the first wheel alone; otherwise it is
		// the mean of the first two. Its y is dropped so that the push and the projection stay
		// horizontal.
		Vector3 wallNormal = (this.board.wheel[0].groundNorm + this.board.wheel[1].groundNorm) / 2f;
		if (this.board.wheel.Length == 2)
		{
			wallNormal = this.board.wheel[0].groundNorm;
		}
		wallNormal.y = 0f;
		wallNormal.Normalize();
		// Moves the skater 0.01 away from the wall before the velocity component into the wall is
		// removed.
		this.skater.myTransform.position += 0.01f * wallNormal;
		planarVelocity = MathUtil.ProjectOntoPlane(this.velocity, wallNormal);
		float speed = planarVelocity.magnitude;
		this.velocity = planarVelocity.normalized * speed;
		this.skater.velNorm = this.velocity.normalized;
	}

	public bool debug;

	public float aerialDrag = 0.001f;

	public bool floatRampJumps = true;

	public float jumpLaunchSpeedY = 2.25f;

	public float vertJumpPreWindow = 0.3f;

	public float vertJumpTrickWindow = 0.2f;

	public float vertLaunchSpeed = 5f;

	public float maxVertSpeedLevel1 = 10f;

	public float maxVertSpeedLevel100 = 30f;

	public float jumpThrustLevel1 = 1f;

	public float jumpThrustLevel100 = 4f;

	public float airTurnSpeed = 200f;

	public float ollieTurnSpeed = 400f;

	public float vertTurnSpeed = 180f;

	internal float ollieMinTime = 0.46f;

	/// <summary>
	/// Limits how long the stateVector lift applies in TrajectoryPrediction.
	/// </summary>
	internal float ollieMaxTime = 0.46f;

	public float shoveItMaxTime = 0.3f;

	public float flipTrickCrouchTime = 0.2f;

	public float trickDebounceTime = 0.2f;

	public float maxLandingSpeedLevel1 = 15f;

	public float maxLandingSpeedLevel100 = 60f;

	public float acidDropPredictTime = 1f;

	public float spinMultiplierLevel1 = 0.8f;

	public float spinMultiplierLevel100 = 1.2f;

	public float edgeDownSeek = 0.5f;

	public bool bDebugLines;

	internal float postCrouchTimer;

	internal bool trickAdded;

	internal float flipAngle;

	internal bool flipping;

	internal bool flippable;

	internal Vector3 preJumpVel;

	internal Vector3 addedJumpVel;

	internal bool transferOut;

	internal bool acidDrop;

	internal bool acidDropLastFrame;

	internal bool transferAccident;

	internal bool vertAirBack;

	/// <summary>
	/// Predicted time to reach landPos; timeInTransfer counts up from zero at each prediction and
	/// is reset on the ground.
	/// </summary>
	internal float transferTime;

	internal float timeInTransfer;

	/// <summary>
	/// Written by TrajectoryPrediction and read by alignment, air facing and prelanding steering.
	/// </summary>
	internal Vector3 landPos;

	internal Vector3 landNorm;

	internal Vector3 landForward;

	/// <summary>
	/// Predicted total air time, including the time already spent in the air when the prediction
	/// ran.
	/// </summary>
	internal float airTime;

	internal bool jumpLaunch;

	internal float postReleaseTimer;

	internal bool vertJumpLaunch;

	/// <summary>
	/// Counted down by UpdateSenses and FallEnter; VertLaunch adds half thrust only while this is
	/// positive.
	/// </summary>
	internal float postVertReleaseTimer;

	/// <summary>
	/// Direction of the extra ollie lift in prediction; both jump methods set it to world up.
	/// </summary>
	internal Vector3 stateVector;

	private Skater skater;

	internal bool jumpFromRamp;

	/// <summary>
	/// Yaw in degrees accumulated since FallEnter.
	/// </summary>
	private float spinInAir;

	private float lastVelY;

	private float lastFacing;

	internal float landingImpact;

	internal Vector3 landingVel;

	private Ray probeDown;

	private Ray probeParallel;

	private Ray probeAcross;

	private RaycastHit hit;

	private RaycastHit hit1;
}
