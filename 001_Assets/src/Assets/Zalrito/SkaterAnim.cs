/*
 * Drives the character's legacy Unity Animation component from the Skater's loco state. Tick runs
 * each step unless the race is paused: it copies the skater's dT and calls UpdateLoco, which uses
 * the current state to pick clips through the AnimBase play helpers. The riding states go to a
 * TurnSet, a small state machine that blends the straight, left and right idle clips. It also
 * scrubs the turn clips using the shared interpolatedTurn value. When the skater leaves riding,
 * that set's idle weights fade out over carveInterp, and layer-5 additive clips are faded and
 * capped. AssignRide must run before Tick, because it builds the animation map and creates
 * regularTurns, which UpdateLoco uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// --------------------------------------------------------------------
// -- This is the component that handles animations of the skater. ----
// -- It uses the Loco state of the attached Skater to decide on what ---
// -- animation sets to use. There are additive animations and IK -----
// -- in the script as well. --------------------------------
// --------------------------------------------------------------------

[RequireComponent(typeof(Skater))]
public class SkaterAnim : AnimBase {

	/// <summary>
	/// Blend time in seconds for the TurnSet crossfades and linear weight fades. At 0.1, a fade
	/// that has run for 0.05 s leaves the idle weights at half their starting values.
	/// </summary>
	public float carveInterp = 0.1f;

	/// <summary>
	/// Crossfade time for the air trick clip. It is set to 0 when a new active trick appears, so
	/// the new clip snaps in. When the clip name changes mid-air, it is set to 0.33, or to 0 for a
	/// skier riding fakey.
	/// </summary>
	float trickTrans = 0.05f;

	/// <summary>
	/// One family of ground-turn clips whose names share a prefix. It is built with the owner's
	/// animation lookup, and Update and the fade methods write weights and normalizedTime straight
	/// into those AnimationStates.
	/// </summary>
	private class TurnSet {
		/// <summary>
		/// The IDLE states mean the three idle clips are being weight-blended. TURN_* scrubs a turn
		/// clip toward a side, and RETURN_* scrubs a return clip back toward straight. The field
		/// starts at NONE, so the first turning frame uses a blended crossfade.
		/// </summary>
		public enum TurnState {
			NONE,
		
			STRAIGHT_IDLE,
			LEFT_IDLE,
			RIGHT_IDLE,
		
			TURN_LEFT,
			TURN_RIGHT,
		
			UNTURN_LEFT,
			UNTURN_RIGHT,
		
			RETURN_LEFT,
			RETURN_RIGHT
		}
	
		GameObject objectToAnimate;
		Dictionary<string, AnimationState> animStateLookup;
		string mEnter;
		string mIdle;
		string mTurnRight, mTurnLeft;
		string mReturnRight, mReturnLeft;
		/// <summary>
		/// Internal so that the power-carve post states can loop the set's lean-idle clips
		/// directly.
		/// </summary>
		internal string mRightIdle, mLeftIdle;
	
		float mTurnAnimationLength;
		float mUnTurnAnimationLength;
		float mReTurnAnimationLength;
		private TurnState turnState;
	
		/// <summary>
		/// Seconds spent in an idle state. While it is below the blend time, it scales the idle
		/// weights in, and the turning branch pulls it down.
		/// </summary>
		private float idleTime;
		/// <summary>
		/// Seconds spent turning since idle was left. It drives the linear fade of the captured
		/// idle weights.
		/// </summary>
		private float nonIdleTime;
		/// <summary>
		/// These three values are the idle clip weights captured when turning starts. They are the
		/// starting values of the fade toward zero.
		/// </summary>
		private float straightWeightOnExit;
		private float leftWeightOnExit;
		private float rightWeightOnExit;
		private float idealTurn;
	
		/// <summary>
		/// Clip names are the prefix plus a fixed suffix. An empty prefix gives "TurnRight", and
		/// "Backwards" gives "BackwardsTurnRight". Validate runs at once, so missing clips are
		/// reported when the set is created.
		/// </summary>
		public TurnSet(string prefix, string enterName, string idleName, GameObject objectToAnimate, Dictionary<string, AnimationState> animStateLookup) {
			mIdle = idleName;
			mTurnRight = prefix + "TurnRight";
			mTurnLeft = prefix + "TurnLeft";
			mReturnRight = prefix + "ReTurnRight";
			mReturnLeft = prefix + "ReTurnLeft";
		
			mRightIdle = prefix + "TurnRightIdle";
			mLeftIdle = prefix + "TurnLeftIdle";
	
			this.objectToAnimate = objectToAnimate;
			this.animStateLookup = animStateLookup;
	
			Validate();
		}
	
		/// <summary>
		/// Logs an error when the name is not a key in the lookup. With breakOnError set, it also
		/// pauses the editor through Debug.Break.
		/// </summary>
		void ValidateAnim(GameObject objectToAnimate, string anim, bool breakOnError) {
			if (!animStateLookup.ContainsKey(anim)) {
				GeneratedPlugin.DebugLogError("Can't find " + anim);
				if (breakOnError) {
					UnityEngine.Debug.Break();
				}
			}
		}
	
		/// <summary>
		/// All seven clip names the set uses are checked, each with breaking on.
		/// </summary>
		void Validate() {
			ValidateAnim(objectToAnimate, mIdle, true);
		
			ValidateAnim(objectToAnimate, mTurnRight, true);
			ValidateAnim(objectToAnimate, mTurnLeft, true);
			ValidateAnim(objectToAnimate, mReturnRight, true);
			ValidateAnim(objectToAnimate, mReturnLeft, true);
		
			ValidateAnim(objectToAnimate, mRightIdle, true);
			ValidateAnim(objectToAnimate, mLeftIdle, true);
		}
	
		/// <summary>
		/// Moves the shared lean toward the target each frame. Near the target it blends the three
		/// idle clips; otherwise it plays the turn or return clip that matches the direction.
		/// </summary>
		public void Update(SkaterAnim anim) {
			idealTurn = anim.turnCommitment;
		
			// A non-skier riding fakey faces the other way, so the target lean is mirrored.
			if (anim.skater.fakey && (!anim.skater.isSkier)) {
				idealTurn *= -1;
			}
		
			float blendTime = anim.carveInterp;
			// The lean moves at 2 units per second and is clamped so it never overshoots. With the
			// lean at 0, a target of 1 and a dT of 0.1, the next value is 0.2.
			float interpolationSpeed = anim.skater.dT * 2f;
		
		
			if (anim.interpolatedTurn < idealTurn) {
				anim.interpolatedTurn = Mathf.Min(idealTurn, anim.interpolatedTurn + interpolationSpeed);
			} else if (anim.interpolatedTurn > idealTurn) {
				anim.interpolatedTurn = Mathf.Max(idealTurn, anim.interpolatedTurn - interpolationSpeed);
			}
		
		
			// Within 0.025 of the target the lean counts as settled and the idle blend is used;
			// otherwise the turn clips are driven below.
			if (Mathf.Abs(idealTurn - anim.interpolatedTurn) < anim.turnUpdateStableZone) {
				// Each idle clip gets its own layer, so the StopSameLayer crossfades below do not
				// stop one another.
				anim.animStateLookup[mIdle].layer = 1;
				anim.animStateLookup[mRightIdle].layer = 2;
				anim.animStateLookup[mLeftIdle].layer = 3;
			
			
				// If the previous frame was neither carving nor riding, every other clip is
				// stopped on the way into idle.
				if (!anim.skater.IsCarving(anim.lastFrameState) && !anim.skater.IsRiding(anim.lastFrameState)) {
					objectToAnimate.animation.CrossFade(mIdle, blendTime, PlayMode.StopAll);
				} else if (turnState == TurnState.STRAIGHT_IDLE || turnState == TurnState.RIGHT_IDLE || turnState == TurnState.LEFT_IDLE) {
					idleTime += anim.skater.dT;
				} else {
					objectToAnimate.animation.CrossFade(mIdle, blendTime, PlayMode.StopSameLayer);
				}
			
				// Zero-time crossfades make sure all three idle clips are playing. Their weights
				// are then set directly below.
				objectToAnimate.animation.CrossFade(mIdle, 0f, PlayMode.StopSameLayer);
				objectToAnimate.animation.CrossFade(mRightIdle, 0f, PlayMode.StopSameLayer);
				objectToAnimate.animation.CrossFade(mLeftIdle, 0f, PlayMode.StopSameLayer);
			
				// The lean splits the weight between straight and one side. A lean of 0.3 gives
				// right 0.3 and straight 0.7; a lean of -0.4 gives left 0.4 and straight 0.6.
				if (anim.interpolatedTurn > 0) {
					anim.animStateLookup[mLeftIdle].weight = 0;
					anim.animStateLookup[mRightIdle].weight = anim.interpolatedTurn;
					anim.animStateLookup[mIdle].weight = 1 - anim.interpolatedTurn;
					turnState = TurnState.RIGHT_IDLE;
				} else if (anim.interpolatedTurn < 0) {
					anim.animStateLookup[mRightIdle].weight = 0;
					anim.animStateLookup[mLeftIdle].weight = -anim.interpolatedTurn;
					anim.animStateLookup[mIdle].weight = 1 + anim.interpolatedTurn;
					turnState = TurnState.LEFT_IDLE;
				} else {
					anim.animStateLookup[mLeftIdle].weight = 0;
					anim.animStateLookup[mRightIdle].weight = 0;
					anim.animStateLookup[mIdle].weight = 1;
					turnState = TurnState.STRAIGHT_IDLE;
				}
			
				// During the first blend time of idle, all three weights are scaled by idleTime /
				// blendTime. At 0.05 s with a blend time of 0.1, they are halved. Once idle is
				// fully blended in, nonIdleTime goes back to 0.
				if (idleTime < blendTime) {
					anim.animStateLookup[mLeftIdle].weight *= idleTime / blendTime;
					anim.animStateLookup[mRightIdle].weight *= idleTime / blendTime;
					anim.animStateLookup[mIdle].weight *= idleTime / blendTime;
				
					//so that charge to bail isn't halted by a center check
					nonIdleTime -= anim.skater.dT;
				} else {
					nonIdleTime = 0f;
				}
			} else {
			
			
				// On the first frame out of idle, the current idle weights are captured. turnState
				// then switches to a turn state below, so later frames add to nonIdleTime instead.
				if (turnState == TurnState.STRAIGHT_IDLE || turnState == TurnState.RIGHT_IDLE || turnState == TurnState.LEFT_IDLE) {
					straightWeightOnExit = anim.animStateLookup[mIdle].weight;
					leftWeightOnExit = anim.animStateLookup[mLeftIdle].weight;
					rightWeightOnExit = anim.animStateLookup[mRightIdle].weight;
				} else {
					nonIdleTime += anim.skater.dT;
				}
			
			
			
				if (nonIdleTime < blendTime) {
					// Direct cross fading to the playmode version cut the blend time to half and made the turning an inconsistent speed
					anim.animStateLookup[mIdle].weight = straightWeightOnExit * (1 - nonIdleTime/blendTime);
					anim.animStateLookup[mLeftIdle].weight = leftWeightOnExit * (1 - nonIdleTime/blendTime);
					anim.animStateLookup[mRightIdle].weight = rightWeightOnExit * (1 - nonIdleTime/blendTime);
				
				
					//so that charge to bail isn't halted by no movement
					idleTime -= anim.skater.dT;
				} else {
					anim.Stop(mIdle);
					anim.Stop(mLeftIdle);
					anim.Stop(mRightIdle);
					idleTime = 0f;
				}
			
				// The direction is chosen from the target relative to the lean and the lean's
				// sign. A lean of -0.2 with a target of -0.8 turns left; a lean of 0.5 with a
				// target of 0 returns from the right.
				if (idealTurn < anim.interpolatedTurn && anim.interpolatedTurn <= 0) {
					//start turn left to right    :)
					if (turnState == TurnState.RETURN_RIGHT ||
					    turnState == TurnState.TURN_LEFT) {
						objectToAnimate.animation.CrossFade(mTurnLeft, 0.0f);
					} else {
					
						objectToAnimate.animation.CrossFade(mTurnLeft, blendTime);
					}
				
					if (turnState != TurnState.TURN_LEFT) {
						// On entry, the clip is placed at the current lean magnitude, so a lean of
						// -0.3 starts at normalizedTime 0.3. While it continues, the lean is read
						// back from the clip, so clip playback overrides the step computed above.
						anim.animStateLookup[mTurnLeft].normalizedTime = -anim.interpolatedTurn;
					} else {
						//changing interpolation mid stream
						anim.interpolatedTurn = -anim.animStateLookup[mTurnLeft].normalizedTime;
					}
				
					turnState = TurnState.TURN_LEFT;
				} else if (idealTurn < anim.interpolatedTurn && anim.interpolatedTurn > 0) {
					//end my turn left
					objectToAnimate.animation.CrossFade(mReturnRight, blendTime);
				
					if (turnState != TurnState.RETURN_RIGHT) {
						// The return clip runs opposite to the lean. A lean of 0.7 starts it at
						// 0.3, and reading back gives lean = 1 - normalizedTime.
						anim.animStateLookup[mReturnRight].normalizedTime = (1 - anim.interpolatedTurn);
					} else {
						anim.interpolatedTurn = 1 - anim.animStateLookup[mReturnRight].normalizedTime;
					}
					turnState = TurnState.RETURN_RIGHT;
				
				} else if (idealTurn > anim.interpolatedTurn && anim.interpolatedTurn >= 0) {
					if (turnState == TurnState.RETURN_LEFT ||
					    turnState == TurnState.TURN_RIGHT) {
						objectToAnimate.animation.CrossFade(mTurnRight, 0);
					} else {
						objectToAnimate.animation.CrossFade(mTurnRight, blendTime);
					}
				
					if (turnState != TurnState.TURN_RIGHT) {
						// The clip time equals the lean, both when entering and when reading back.
						anim.animStateLookup[mTurnRight].normalizedTime =  anim.interpolatedTurn;
					} else {
						anim.interpolatedTurn = anim.animStateLookup[mTurnRight].normalizedTime ;
					}
					turnState = TurnState.TURN_RIGHT;
				} else if (idealTurn > anim.interpolatedTurn && anim.interpolatedTurn < 0) {
					objectToAnimate.animation.CrossFade(mReturnLeft, blendTime);
				
					if (turnState != TurnState.RETURN_LEFT) {
						// A lean of -0.7 starts the left return at 0.3. Reading back gives lean =
						// -(1 - normalizedTime).
						anim.animStateLookup[mReturnLeft].normalizedTime = (1 + anim.interpolatedTurn);
					} else {
						anim.interpolatedTurn = -(1- anim.animStateLookup[mReturnLeft].normalizedTime);
					}
					turnState = TurnState.RETURN_LEFT;
				}
			}
		}
	
		/// <summary>
		/// Called on the first frame after leaving the riding or gate states. It captures the idle
		/// weights as the fade start and restarts the fade clock.
		/// </summary>
		public void StartFadeFromSet(SkaterAnim anim) {
			nonIdleTime = 0f;
		
			straightWeightOnExit = anim.animStateLookup[mIdle].weight;
			leftWeightOnExit = anim.animStateLookup[mLeftIdle].weight;
			rightWeightOnExit = anim.animStateLookup[mRightIdle].weight;
		}
	
		/// <summary>
		/// Called on the following non-riding frames. It fades the captured weights linearly over
		/// carveInterp, then stops the idle clips; Stop only acts on clips that are still playing.
		/// </summary>
		public void FadeFromSet(SkaterAnim anim) {
			nonIdleTime += anim.skater.dT;
		
			if (nonIdleTime < anim.carveInterp) {
				// Direct cross fading to the playmode version cut the blend time to half and made the turning an inconsistent speed
				anim.animStateLookup[mIdle].weight = straightWeightOnExit * (1 - nonIdleTime/anim.carveInterp);
				anim.animStateLookup[mLeftIdle].weight = leftWeightOnExit * (1 - nonIdleTime/anim.carveInterp);
				anim.animStateLookup[mRightIdle].weight = rightWeightOnExit * (1 - nonIdleTime/anim.carveInterp);
			} else {
				anim.Stop(mIdle);
				anim.Stop(mLeftIdle);
				anim.Stop(mRightIdle);
			}
		}
	
		/// <summary>
		/// Zeroes the weights of all seven clips without stopping them, using the lookup given at
		/// construction.
		/// </summary>
		public void ExitSet() {
			animStateLookup[mTurnLeft].weight = 0;
			animStateLookup[mTurnRight].weight = 0;
			animStateLookup[mReturnLeft].weight = 0;
			animStateLookup[mReturnRight].weight = 0;
			animStateLookup[mLeftIdle].weight = 0;
			animStateLookup[mRightIdle].weight = 0;
			animStateLookup[mIdle].weight = 0;
		}
	}

	private enum ManualState {
		Middle,
		MidToLow,
		LowToIdle,
		MidToHigh,
		HighToIdle,
		LowToMid,
		HighToMid
	}

	private Skater skater;
	/// <summary>
	/// Loco state seen on the previous UpdateLoco call. lastState holds the state that came before
	/// the most recent change.
	/// </summary>
	private Skater.Loco lastFrameState;
	private Skater.Loco lastState;
	private float timeInState; // Time spent in the current loco state

	private Skater.TrickType outgoingTrick;
	/// <summary>
	/// Read live from the skater's riding component on every access.
	/// </summary>
	float turnCommitment {
		get {
			return skater.riding.turnCommitment;
		}
	}
	/// <summary>
	/// A negative commitment means left, except for a non-skier riding fakey, where the sign is
	/// mirrored as in TurnSet.
	/// </summary>
	bool turningLeft {
		get {
			if (skater.fakey && !skater.isSkier) {
				return turnCommitment > 0;
			} else {
				return turnCommitment < 0;
			}
		}
	}
	bool turningRight {
		get {
			if (skater.fakey && !skater.isSkier) {
				return turnCommitment < 0;
			} else {
				return turnCommitment > 0;
			}
		}
	}
	/// <summary>
	/// The left and right inputs are swapped whenever the skater is fakey, for skiers as well,
	/// unlike turningLeft.
	/// </summary>
	bool pressingLeft {
		get {
			if (!skater.fakey) {
				return skater.turnLeft;
			} else {
				return skater.turnRight;
			}
		}
	}
	bool pressingRight {
		get {
			if (!skater.fakey) {
				return skater.turnRight;
			} else {
				return skater.turnLeft;
			}
		}
	}
	bool grabInIntro;
	bool grabInTransition;

	/// <summary>
	/// ManageAdditiveAnims caps the landing additives at or below this speed.
	/// </summary>
	float epsilonSpeed { get { return skater.riding.epsilonSpeed; } }
	/// <summary>
	/// Only InitializeAdditiveAnimList adds names here; the NoList variant sets up the clip without
	/// recording it.
	/// </summary>
	internal List<string> additiveAnimNames = new List<string>();

	/// <summary>
	/// Distance between the lean and its target within which TurnSet treats the lean as settled.
	/// </summary>
	internal float turnUpdateStableZone = 0.025f;
	/// <summary>
	/// RequireComponent keeps a Skater on the same object, so the cached reference is found here.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		skater = GetComponent<Skater>();
	}

	public void InitializeAdditiveAnimList(string anim)
	{
		additiveAnimNames.Add(anim);
		InitializeAdditiveAnim(anim);
	}

	public void InitializeAdditiveAnimNoList(string anim)
	{
		InitializeAdditiveAnim(anim);
	}

	/// <summary>
	/// Carries the old clip's weight and playback time over to the new clip. The old values are
	/// read before Stop, and the new clip continues from the same pose.
	/// </summary>
	public void SwitchAnim(string oldAnim, string newAnim){
		float w = animStateLookup[oldAnim].weight;
		float t = animStateLookup[oldAnim].time;
		objectToAnimate.animation.Stop(oldAnim);
		objectToAnimate.animation.Play(newAnim);
		animStateLookup[newAnim].weight = w;
		animStateLookup[newAnim].time = t;
	}

	/// <summary>
	/// Puts a clip on layer 5 with additive blending. A name missing from the lookup is logged and
	/// ignored.
	/// </summary>
	public void InitializeAdditiveAnim(string anim)
	{
		if (!animStateLookup.ContainsKey(anim)) {
			GeneratedPlugin.DebugLog(" FAILED TO FIND: " + anim);
			return;
		}

		if(animStateLookup.ContainsKey(anim) && animStateLookup[anim] != null)
		{
			animStateLookup[anim].layer = 5;
			animStateLookup[anim].blendMode = AnimationBlendMode.Additive;
		}
		else
		{
			GeneratedPlugin.DebugLogWarning(objectToAnimate.name + " is missing anim: " + anim);
		}		
	}

	/// <summary>
	/// Restricts the clip to the spine transform and its children via a mixing transform, and puts
	/// it on layer 4.
	/// </summary>
	public void InitializePartialBodyAnim(string anim)
	{
		Transform t = _Spine;

		if(animStateLookup[anim] != null)
		{
			animStateLookup[anim].AddMixingTransform(t);
			animStateLookup[anim].layer = 4;
		}
		else
		{
			GeneratedPlugin.DebugLogWarning(objectToAnimate.name + " is missing anim: " + anim);
		}
	}
	
	/// <summary>
	/// regularTurns is created in AssignRide. backwardTurns is created there or in Tick, and only
	/// for skiers.
	/// </summary>
	private TurnSet regularTurns;
	private TurnSet ollieTurns;
	private TurnSet tuckTurns;
	private TurnSet downhillTurns;
	private TurnSet lastTurnSet;
	private TurnSet backwardTurns;

	internal AnimationSetManager animationSetManager;

	/// <summary>
	/// The last-state fields start at NUM_STATES, so the first UpdateLoco treats the current state
	/// as new.
	/// </summary>
	public override void Start()
	{
		lastState = Skater.Loco.NUM_STATES;
		lastFrameState = Skater.Loco.NUM_STATES;
		timeInState = 0.0f;
		spine = _Spine;
		revertWin = false;
	}


	//called from Skater
	public void AssignRide(){
		animationSetManager = GetComponentInChildren<AnimationSetManager>();
		animationSetManager.Init();
		CreateAnimMap();
		regularTurns = new TurnSet("", "", "SkatingIdle", objectToAnimate, animStateLookup);
		if(skater.isSkier){
			backwardTurns = new TurnSet("Backwards", string.Empty, "BackwardsSkatingIdle", objectToAnimate, animStateLookup);
		}

		if (enabled) {
		InitializeAdditiveAnimList("SlopeReact");
		InitializeAdditiveAnimList("SlopeReactUp");
		if(skater.isSkier){
			InitializeAdditiveAnimList("BackwardsSlopeReact");
			InitializeAdditiveAnimList("BackwardsSlopeReactUp");
		}
		}
	}

	Transform spine;
	/// <summary>
	/// Searches the animated object's children for the first transform named "SkaterSpine1" and
	/// caches it. If none is found it returns null, and the search runs again on the next access.
	/// </summary>
	internal Transform _Spine
	{
		get
		{
			if(spine != null)
			{
				return spine;
			}

			foreach(Transform childTransform in objectToAnimate.GetComponentsInChildren(typeof(Transform)))
			{
				if(childTransform.name == "SkaterSpine1")
				{
					spine = childTransform;
					break;
				}
			}

			return spine;
		}
	}

	/// <summary>
	/// Signed lean shared with TurnSet: positive is right and negative is left. TurnSet uses its
	/// magnitude as an idle blend weight and as a turn-clip normalizedTime.
	/// </summary>
	internal float interpolatedTurn;
	private ManualState manualState;
	private ManualState lastManualState;

	/// <summary>
	/// Groups states into families: air, left turns, right turns and straight riding. It returns
	/// true when the previous frame's state is in the same family, so moving within a family keeps
	/// the loco sequencing. CarvingLeft after TurningLeft is true; CarvingLeft after CarvingRight
	/// is false. Any other state must match exactly.
	/// </summary>
	private bool IsMemberOfLastLocoSet(Skater.Loco state)
	{
		switch(state)
		{
			case Skater.Loco.PreFalling:
			case Skater.Loco.VertPreFalling:
			case Skater.Loco.Falling:
			case Skater.Loco.Ollie:
			case Skater.Loco.Nollie:
			case Skater.Loco.Prelanding:
			case Skater.Loco.VertLaunch:
			case Skater.Loco.VertAir:
			case Skater.Loco.VertPrelanding:
				if(lastFrameState == Skater.Loco.PreFalling ||
				   lastFrameState == Skater.Loco.VertPreFalling || 
				   lastFrameState == Skater.Loco.Falling)
					return true;		
				if(lastFrameState == Skater.Loco.VertAir ||
				   lastFrameState == Skater.Loco.VertLaunch)
					return true;		
				if(lastFrameState == Skater.Loco.VertSwitchFeet ||
				   lastFrameState == Skater.Loco.VertPrelanding)
					return true;		
				if(lastFrameState == Skater.Loco.Ollie ||
				   lastFrameState == Skater.Loco.Nollie || 
				   lastFrameState == Skater.Loco.Prelanding)
					return true;		
				return false;

			case Skater.Loco.TurningLeft:
			case Skater.Loco.CarvingLeft:
			case Skater.Loco.StandTurningLeft:
				if (lastFrameState == Skater.Loco.TurningLeft ||
					lastFrameState == Skater.Loco.CarvingLeft ||
					lastFrameState == Skater.Loco.StandTurningLeft)
					return true;		
				return false;
		case Skater.Loco.TurningRight:
		case Skater.Loco.CarvingRight:
		case Skater.Loco.StandTurningRight:
				if (lastFrameState == Skater.Loco.TurningRight ||
			lastFrameState == Skater.Loco.CarvingRight ||
			lastFrameState == Skater.Loco.StandTurningRight)
				return true;		
				return false;

			case Skater.Loco.Idling:
			case Skater.Loco.Coasting:
			case Skater.Loco.Gliding:
				if (lastFrameState == Skater.Loco.Gliding ||
			lastFrameState == Skater.Loco.Coasting ||
			lastFrameState == Skater.Loco.Idling)
					return true;

				return false;

			default:
				return (skater.lState == lastFrameState);
		}
	}
	private bool revertTurnAround;
	/// <summary>
	/// Runs once per step from outside. While the race is paused, the Animation component is
	/// disabled so clips freeze.
	/// </summary>
	public void Tick()
	{
		if(skater && !RaceManager.instance.IsPaused())
		{
			// Creates the backward set for skiers if AssignRide did not.
			if(skater.isSkier && backwardTurns == null){
				backwardTurns = new TurnSet("Backwards", string.Empty, "BackwardsSkatingIdle", objectToAnimate, animStateLookup);
			}
			objectToAnimate.animation.enabled = true;

			dT = skater.dT;

			UpdateLoco();

			// On the ground and off a ramp, the last trick clip is forgotten, so the next jump
			// does not copy its playback time.
			if(!skater.AirState() && !skater.board.isOnRamp){
				lastAnimClipName = string.Empty;
			}
		}
		else if(RaceManager.instance.IsPaused() ) {
			objectToAnimate.animation.enabled = false;
		}


	}

	/// <summary>
	/// True while any of these five additive clips is playing. Riding uses it to avoid starting a
	/// slope reaction on top of another additive.
	/// </summary>
	public bool IsAdditivePlaying(){	
		if(objectToAnimate.animation.IsPlaying("SlopeReact")){
			return true;
		}
		else if(objectToAnimate.animation.IsPlaying("SlopeReactUp")){
			return true;
		}
		else if(objectToAnimate.animation.IsPlaying("DownHillLandBSAdd")){
			return true;
		}
		else if(objectToAnimate.animation.IsPlaying("DownHillLandFSAdd")){
			return true;
		}
		else if(objectToAnimate.animation.IsPlaying("DownHillLandAdd")){
			return true;
		}
		return false;
	}
	public bool IsDownHillLandPlaying(){
		if(objectToAnimate.animation.IsPlaying("DownHillLandBSAdd")){
			return true;
		}
		else if(objectToAnimate.animation.IsPlaying("DownHillLandFSAdd")){
			return true;
		}
		else if(objectToAnimate.animation.IsPlaying("DownHillLandAdd")){
			return true;
		}
		return false;
	}

	/// <summary>
	/// First fades out finished additives. The cap maxAdditiveWeight then changes by its
	/// acceleration times dT and is floored at 0. A cap of 1 with an acceleration of -2 and a dT of
	/// 0.1 becomes 0.8.
	/// </summary>
	private void ManageAdditiveAnims(){
		StopAdditiveAnimIfStopped("SlopeReact");
		StopAdditiveAnimIfStopped("SlopeReactUp");
		StopAdditiveAnimIfStopped("DownHillLandBSAdd");
		StopAdditiveAnimIfStopped("DownHillLandFSAdd");
		StopAdditiveAnimIfStopped("DownHillLandAdd");
		skater.maxAdditiveWeight = Mathf.Max(0f, skater.maxAdditiveWeight + skater.maxAdditiveWeightAcceleration * dT);
		float maxWeight = skater.maxAdditiveWeight;
		// During SwitchFeet the landing additives are left uncapped.
		if(skater.lState == Skater.Loco.SwitchFeet){
		}
		else if(skater.speed <= epsilonSpeed || skater.speed > 25f || skater.atHighAngle ||
		        (skater.lState != Skater.Loco.Coasting &&
		 skater.lState != Skater.Loco.CarvingLeft &&
		 skater.lState != Skater.Loco.CarvingRight)){
			// The landing additives are capped when the skater is at or below epsilon speed, above
			// 25, at a high angle, or in any state other than coasting or carving.
			ConstrainAdditiveAnim("DownHillLandBSAdd", maxWeight);
			ConstrainAdditiveAnim("DownHillLandFSAdd", maxWeight);
			ConstrainAdditiveAnim("DownHillLandAdd", maxWeight);
		}
	}

	private void UpdateLoco()
	{
		//bStopped handling
		ManageAdditiveAnims();

		// Leaving the previous frame's state family resets the AnimBase sequencing fields to their
		// start values: bStopped false, LocoCounter 1, LocoTimer -1.
		if (!IsMemberOfLastLocoSet(skater.lState)) {
			bStopped = false;
			LocoCounter = 1;
			LocoTimer = -1f;
		}

		// On a state change, timeInState restarts and lastState records the state being left; in a
		// steady state, timeInState accumulates dT.
		if (skater.lState != lastFrameState) {
			timeInState = 0;
		}

		if (skater.lState != lastFrameState) {
			lastState = lastFrameState;
		} else {
			timeInState += dT;
		}

		numLocoAnims = 0;

		switch(skater.lState)
		{
			case Skater.Loco.RunningOut:
				PlaySingleLocoThenLooped("RunOut", 0.1f);
				break;
			case Skater.Loco.JumpingOut:
				PlaySingleLocoThenLooped("RunOutJump", 0.1f);
				break;
			// Bailing only zeroes the turn-clip weights; no clip is started here.
			case Skater.Loco.Bailing:
				regularTurns.ExitSet();
				if(skater.isSkier){
					backwardTurns.ExitSet();
				}
				break;
			case Skater.Loco.Chatting:
				Chatting();
				break;
			// For a fakey rider the power carves are mirrored to the other side.
			case Skater.Loco.PowerCarvingLeft:
				if(!skater.fakey){
					PowerCarvingLeft();
				}else{
					PowerCarvingRight();
				}
				break;
			case Skater.Loco.PowerCarvingRight:
				if(!skater.fakey){
					PowerCarvingRight();
				}else{
					PowerCarvingLeft();
				}
				break;
			case Skater.Loco.PowerCarvingLeftPost:
				if(!skater.fakey){
					PowerCarvingLeftPost();
				}else{
					PowerCarvingRightPost();
				}
				break;
			case Skater.Loco.PowerCarvingRightPost:
				if(!skater.fakey){
					PowerCarvingRightPost();
				}else{
					PowerCarvingLeftPost();
				}
				break;
			case Skater.Loco.SwitchFeet:
				PlaySingleLocoThenLooped("SkatingIdle2Fakey", 0f);	
				break;
		case Skater.Loco.AirSwitchFeet:
				PlaySingleLocoThenLooped("AirIdle2Fakey", 0f);	
				break;
		case Skater.Loco.VertSwitchFeet:
			PlaySingleLocoThenLooped("AirIdle2Fakey", 0f);	
			break;
			case Skater.Loco.Idling:
			case Skater.Loco.Coasting:
			case Skater.Loco.Gliding:
			case Skater.Loco.TurningLeft:
			case Skater.Loco.TurningRight:
			case Skater.Loco.CarvingLeft:
			case Skater.Loco.CarvingRight:
			case Skater.Loco.StandTurningLeft:
			case Skater.Loco.StandTurningRight:
				Riding();
				break;
			
			case Skater.Loco.Gate:
				Gate();
				break;

			case Skater.Loco.StartRun:
				StartRun();
				break;

			case Skater.Loco.SilverRun:
				SilverRun();
				break;
			case Skater.Loco.Revert:
				Revert(); 
				break;

			case Skater.Loco.OllieFromGrind:
				AirUpdate();
				break;

			case Skater.Loco.Ollie:
				AirUpdate();
				break;

			case Skater.Loco.NollieFromGrind:
				AirUpdate();
				break;

			case Skater.Loco.Nollie:
				AirUpdate();
				break;

			case Skater.Loco.AirBouncing:
				AirUpdate();
				break;

			case Skater.Loco.Falling:
				AirUpdate();
				break;

			case Skater.Loco.VertPreFalling:
				AirUpdate();
				break;

			case Skater.Loco.PreFalling:
				AirUpdate();
				break;

			case Skater.Loco.VertLaunch:
				AirUpdate();
				break;

			case Skater.Loco.VertAir:
				AirUpdate();
				break;
			case Skater.Loco.VertLip:
				PlaySingleLocoThenLooped("LipStall", 0.25f);
				break;
			case Skater.Loco.VertLipDismount:
				PlaySingleLocoThenLooped("LipStallRelease", 0f);	
				break;
			case Skater.Loco.LandingGood:
				Landing();
				break;

			case Skater.Loco.LandingUnknown:
				Landing();
				break;
				
			case Skater.Loco.LandingBad:
				BadLanding();
				break;
				
			case Skater.Loco.Prelanding:
				LandingPrep();
				break;

		case Skater.Loco.VertPrelanding:
			LandingPrep();
			break;

			// A skid clip plays only when the previous distinct state was an air state; otherwise
			// the plain idle plays, backwards for a skier riding fakey.
			case Skater.Loco.SkidLeft:
				if(skater.AirState(lastState)){
					if(!skater.fakey){
						PlaySingleLocoThenLooped("SkidLeft", 0.05f);	
					}else{
						PlaySingleLocoThenLooped("SkidRight", 0.05f);	
					}
				}else{
				 	if(skater.fakey && skater.isSkier){
						PlaySingleLocoThenLooped("BackwardsSkatingIdle", 0.05f);	
					}else{
						PlaySingleLocoThenLooped("SkatingIdle", 0.05f);	
					}
				}
				break;

			case Skater.Loco.SkidRight:
				if(skater.AirState(lastState)){
					if(!skater.fakey){
						PlaySingleLocoThenLooped("SkidRight", 0.05f);	
					}else{
						PlaySingleLocoThenLooped("SkidLeft", 0.05f);	
					}
				}else{
					if(skater.fakey && skater.isSkier){
						PlaySingleLocoThenLooped("BackwardsSkatingIdle", 0.05f);	
					}else{
						PlaySingleLocoThenLooped("SkatingIdle", 0.05f);	
					}
				}
				break;

			case Skater.Loco.Grinding:
				Grinding();
				break;

			case Skater.Loco.Dismounting:
				Dismounting();
				break;

			case Skater.Loco.CurbPop:
				if(skater.fakey && skater.isSkier){
					PlaySingleLocoThenLooped("BackwardsSkatingIdle", 0.05f);	
				}else{
					PlaySingleLocoThenLooped("SkatingIdle", 0.05f);	
				}
				break;

			case Skater.Loco.ToeBouncing:
				BadLanding();
				break;

			case Skater.Loco.ChestBouncing:
				PlaySingleLocoThenLooped("WallReactFront", 0.05f, 1, 0);
				break;

			case Skater.Loco.ReflectBS:
				PlaySingleLocoThenLooped("WallReactBS", 0.05f, 1, 0);
				break;
			case Skater.Loco.ReflectFS:
				PlaySingleLocoThenLooped("WallReactFront", 0.05f, 1, 0);
				break;
			
		// Unhandled states loop the plain idle and log the state.
		default:
				LoopAnim("SkatingIdle");
				GeneratedPlugin.DebugLogError("missing state " + skater.lState);
				break;
		}
	
		// During a grind, the stance from the start of the grind picks the turn set to fade.
		bool fakey = skater.fakey;
		if(skater.lState == Skater.Loco.Grinding){
			fakey = skater.grinding.wasFakey;
		}

		// On non-riding frames, the active turn set's idle clips are faded. The first frame after
		// riding captures the weights, and later frames continue the fade. Gate counts as riding
		// here, so it zeroes weights itself through ExitSet.
		switch(skater.lState){
			case Skater.Loco.Idling:
			case Skater.Loco.Coasting:
			case Skater.Loco.Gliding:
			case Skater.Loco.TurningLeft:
			case Skater.Loco.TurningRight:
			case Skater.Loco.CarvingLeft:
			case Skater.Loco.CarvingRight:
			case Skater.Loco.StandTurningLeft:
			case Skater.Loco.StandTurningRight:
			case Skater.Loco.Gate:
				break;
			default:
				switch(lastFrameState){
					case Skater.Loco.Idling:
					case Skater.Loco.Coasting:
					case Skater.Loco.Gliding:
					case Skater.Loco.TurningLeft:
					case Skater.Loco.TurningRight:
					case Skater.Loco.CarvingLeft:
					case Skater.Loco.CarvingRight:
					case Skater.Loco.StandTurningLeft:
					case Skater.Loco.StandTurningRight:
					case Skater.Loco.Gate:
						if(fakey && skater.isSkier){
							backwardTurns.StartFadeFromSet(this);
						}else{
							regularTurns.StartFadeFromSet(this);
						}
						break;
					default:
						if(fakey && skater.isSkier){
							backwardTurns.FadeFromSet(this);
						}else{
							regularTurns.FadeFromSet(this);
						}
						break;
				}
				break;
		}

		// Stored last, so every check above compares against the previous frame. The slope-hit
		// flags are cleared after Riding has had its one chance to react.
		lastFrameState = skater.lState;
		skater.hitSlopeIn = false;
		skater.hitSlopeOut = false;
		}
	
	private void PowerCarvingRight(){
		PowerSlideRight();
	}
	/// <summary>
	/// Loops the active set's right lean-idle clip with a short blend.
	/// </summary>
	private void PowerCarvingRightPost(){
			if(skater.fakey && skater.isSkier){
				ThenPlayLocoLoop(backwardTurns.mRightIdle, 0.05f);
			}else{
				ThenPlayLocoLoop(regularTurns.mRightIdle, 0.05f);
			}
	}
	private void PowerCarvingLeft(){
		bool isHighSpeed = skater.speed > 25f;//hardcoded constant in SlopeCrouch script - a threshold for applying gravity to speed
		// The downhill slide is used above that speed; otherwise the regular power slide is used.
		if(isHighSpeed){
			DownhillSlideLeft();
		}else{
			PowerSlideLeft();
		}
	}
	private void PowerCarvingLeftPost(){
			if(skater.fakey && skater.isSkier){
				ThenPlayLocoLoop(backwardTurns.mLeftIdle, 0.05f);
			}else{
				ThenPlayLocoLoop(regularTurns.mLeftIdle, 0.05f);
			}
	}

	/// <summary>
	/// The clip is chosen by stance, and skater.animFlag is set on the frame the play helper
	/// returns true.
	/// </summary>
	private void PowerSlideRight(){
		if(skater.fakey && skater.isSkier){
			if(PlaySingleLocoThenLooped("BackwardsPowerSlideRight", 0.2f)){
				skater.animFlag = true;
			}
		}else{
			if(PlaySingleLocoThenLooped("PowerSlideRight", 0.2f)){
				skater.animFlag = true;
			}
		}
	}

	private void PowerSlideLeft(){
		if(skater.fakey && skater.isSkier){
			if(PlaySingleLocoThenLooped("BackwardsPowerSlideLeft", 0.2f)){
				skater.animFlag = true;
			}
		}else{
			if(PlaySingleLocoThenLooped("PowerSlideLeft", 0.2f)){
				skater.animFlag = true;
			}
		}
	}

	/// <summary>
	/// Plays the downhill slide clip and sets animFlag when the helper returns true.
	/// </summary>
	private void DownhillSlideRight(){
		if(PlaySingleLocoThenLooped("DownhillSlideRight", 0.2f)){
			skater.animFlag = true;
		}
	}
	
	private void DownhillSlideLeft(){
		if(PlaySingleLocoThenLooped("DownhillSlideLeft", 0.2f)){
			skater.animFlag = true;
		}
	}

	/// <summary>
	/// After Chatting, IK is suspended and the chat-to-kick clip is queued; IK comes back when that
	/// helper returns true. Otherwise the plain kick is used. The kick loop is queued after either.
	/// </summary>
	private void Kicking(){
		if(lastState == Skater.Loco.Chatting){
			skater.stopIK = true;

			GeneratedPlugin.DebugLogError("KICKING!");

			if(ThenPlayLocoStopAll("Chat2Kick", 0.05f)){
				skater.stopIK = false;
				skater.iLocoLooped = true;
			}
		}else{
			if(ThenPlayLocoStopAll("Kick", 0.1f)){
				skater.iLocoLooped = true;
			}
		}
			ThenPlayLocoLoop("KickLoop", 0.05f);
	}

	/// <summary>
	/// revertTurnAround is reset on the first Revert frame. A skier plays an intro and outro for
	/// its stance and calls RevertTurn when the outro helper returns true. A non-skier calls
	/// RevertTurn once, as soon as the intro helper returns true, with the flag guarding repeats.
	/// </summary>
	private void Revert(){
		if(skater.lastFrameLstate != Skater.Loco.Revert){
			revertTurnAround = false;
		}
		if(skater.isSkier){
			if(skater.fakey){
				if(ThenPlayLoco("Backwards2SkatingIdleIntro", 0.25f) && !revertTurnAround){
					revertTurnAround = true;
				}
				if(ThenPlayLoco("Backwards2SkatingIdleOutro", 0f))
				{
					skater.animFlag = true;
					skater.RevertTurn();
				}
			}else{
				ThenPlayLoco("SkatingIdle2BackwardsIntro", 0.25f);
				if(ThenPlayLoco("SkatingIdle2BackwardsOutro", 0f)){
					skater.animFlag = true;
					skater.RevertTurn();
				}
			}
		}else{
			if(ThenPlayLoco("SkatingIdleJump2FakeyIntro", 0.25f) && !revertTurnAround){
				skater.RevertTurn();
				revertTurnAround = true;
			}
			if(ThenPlayLoco("SkatingIdleJump2FakeyOutro", 0f)){
				skater.animFlag = true;
			}
		}
	}

	private void Chatting(){
		if(lastFrameState == Skater.Loco.RunningOut){
			// poof!  toe stop
			ThenPlayLoco("Brake2ChatIdle", 0f);
		} else {
			// normal stop
			ThenPlayLoco("Brake2ChatIdle", 0.3f);
		}
		// Play the loop in there anyway, as if we launched there
		ThenPlayLocoLoop("ChatIdle");
	}
	
	/// <summary>
	/// Stops the clip only if it is playing.
	/// </summary>
	private void Stop(string anim){
		if(objectToAnimate.animation.IsPlaying(anim)){
			objectToAnimate.animation.Stop(anim);
		}
	}
	
	/// <summary>
	/// After an additive clip passes its end, its weight drops by 5 × fixedDeltaTime per call, then
	/// it is set to 0 and stopped. With a fixedDeltaTime of 0.02, a weight of 1 takes about ten
	/// calls.
	/// </summary>
	private void StopAdditiveAnimIfStopped(string anim)
	{
		if (objectToAnimate.animation.IsPlaying(anim) && animStateLookup[anim].normalizedTime >= 1f) {
			if ( animStateLookup[anim].weight > 0){
				animStateLookup[anim].weight -= Time.fixedDeltaTime * 5f;
			}else{
				animStateLookup[anim].weight = 0f;
				objectToAnimate.animation.Stop(anim);
			}
		}	
	}
	/// <summary>
	/// Only lowers a playing clip's weight to the cap; it never raises it.
	/// </summary>
	private void ConstrainAdditiveAnim(string anim, float weight)
	{
		if (objectToAnimate.animation.IsPlaying(anim) && animStateLookup[anim].weight > weight) {
			animStateLookup[anim].weight = weight;
		}	
	}
	
	/// <summary>
	/// On a ramp, the trick clip plays once the jump is released; before that, the crouch idle
	/// plays and stops everything else. Off a ramp, the set for the current stance updates the turn
	/// blend.
	/// </summary>
	private void Riding(){
		if (skater.board.isOnRamp) {
			if ( skater.iJumpReleased){
				RampJumpTrickUpdate();
			}else{
				if(skater.fakey && skater.isSkier){
					objectToAnimate.animation.CrossFade("BackwardsOllieCrouchIdle", 0.1f, PlayMode.StopAll);
				}else{
					objectToAnimate.animation.CrossFade("OllieCrouchIdle", 0.1f, PlayMode.StopAll);
				}
			}
			
		} else {
			//turn management
			if(skater.fakey && skater.isSkier){
				backwardTurns.Update(this);
			}else{
				regularTurns.Update(this);
			}
		}

		if(!IsAdditivePlaying() && skater.lState != Skater.Loco.LandingGood && !skater.board.isOnRamp){
			// Slope reactions start only when no additive is playing, the state is not LandingGood
			// and the skater is off any ramp; a slope-in hit takes priority over slope-out.
			if(skater.hitSlopeIn){
				if(skater.fakey && skater.isSkier){
					objectToAnimate.animation.Play("BackwardsSlopeReact");
				}else{
					objectToAnimate.animation.Play("SlopeReact");
				}
			}else if(skater.hitSlopeOut){
				if(skater.fakey && skater.isSkier){
					objectToAnimate.animation.Play("BackwardsSlopeReactUp");
				}else{
					objectToAnimate.animation.Play("SlopeReactUp");
				}
			}
		}
	}

	/// <summary>
	/// Turn weights are zeroed first. All four 50-50 variants share the same intro and loop. For
	/// board slides, a non-skier who was fakey swaps front and back, while a fakey skier gets a
	/// Backwards intro with a same-side loop. Other trick types play nothing here.
	/// </summary>
	private void Grinding(){
		regularTurns.ExitSet();
		if(skater.isSkier){
			backwardTurns.ExitSet();
		}
		switch(skater.trickType){
		case Skater.TrickType.Grind50Frontside:
			ThenPlayLoco("RailSlide5050Intro", 0f);
			ThenPlayLocoLoop("RailSlide5050Loop", 0f);
			break;
		case Skater.TrickType.Grind50Backside:
			ThenPlayLoco("RailSlide5050Intro", 0f);
			ThenPlayLocoLoop("RailSlide5050Loop", 0f);
			break;
		case Skater.TrickType.Grind50FrontsideReversed:
			ThenPlayLoco("RailSlide5050Intro", 0f);
			ThenPlayLocoLoop("RailSlide5050Loop", 0f);
			break;
		case Skater.TrickType.Grind50BacksideReversed:
			ThenPlayLoco("RailSlide5050Intro", 0f);
			ThenPlayLocoLoop("RailSlide5050Loop", 0f);
			break;
		case Skater.TrickType.BoardSlideFront:
			if(skater.grinding.wasFakey){
				if(skater.isSkier){
					ThenPlayLoco("BackwardsRailSlideFrontsideIntro", 0f);
					ThenPlayLocoLoop("RailSlideFrontsideLoop", 0f);
				}else{
					ThenPlayLoco("RailSlideBacksideIntro", 0f);
					ThenPlayLocoLoop("RailSlideBacksideLoop", 0f);
				}
			}else{
				ThenPlayLoco("RailSlideFrontsideIntro", 0f);
				ThenPlayLocoLoop("RailSlideFrontsideLoop", 0f);
			}
			break;
		case Skater.TrickType.BoardSlideBack:
			if(skater.grinding.wasFakey){
				if(skater.isSkier){
					ThenPlayLoco("BackwardsRailSlideBacksideIntro", 0f);
					ThenPlayLocoLoop("RailSlideBacksideLoop", 0f);
				}else{
					ThenPlayLoco("RailSlideFrontsideIntro", 0f);
					ThenPlayLocoLoop("RailSlideFrontsideLoop", 0f);
				}
			}else{
				ThenPlayLoco("RailSlideBacksideIntro", 0f);
				ThenPlayLocoLoop("RailSlideBacksideLoop", 0f);
			}
			break;
		}

	}

	/// <summary>
	/// Plays the outro for the grind type with a 0.25 s blend; other trick types play nothing.
	/// </summary>
	private void Dismounting(){
		switch(skater.trickType){
		case Skater.TrickType.Grind50Frontside:
			PlaySingleLocoThenLooped("RailSlide5050Outro", 0.25f);
			break;
		case Skater.TrickType.Grind50Backside:
			PlaySingleLocoThenLooped("RailSlide5050Outro", 0.25f);
			break;
		case Skater.TrickType.Grind50FrontsideReversed:
			PlaySingleLocoThenLooped("RailSlide5050Outro", 0.25f);
			break;
		case Skater.TrickType.Grind50BacksideReversed:
			PlaySingleLocoThenLooped("RailSlide5050Outro", 0.25f);
			break;
		case Skater.TrickType.BoardSlideFront:
			PlaySingleLocoThenLooped("RailSlideFrontsideOutro", 0.25f);
			break;
		case Skater.TrickType.BoardSlideBack:
			PlaySingleLocoThenLooped("RailSlideBacksideOutro", 0.25f);
			break;
		}
		
	}

	/// <summary>
	/// False only while LandingSquirrely is playing and has not yet reached its end.
	/// </summary>
	public bool CanExitLanding()
	{
		if(objectToAnimate.animation.IsPlaying("LandingSquirrely") && animStateLookup["LandingSquirrely"].normalizedTime < 1f){
			return false;
		}

		return true;
	}

	
	/// <summary>
	/// Takes the shorter hip-to-ankle distance d and maps it to 2d - 0.4, clamped to the range 0 to
	/// 1. A d of 0.5 gives 0.6; a d at or below 0.2 gives 0; a d at or above 0.7 gives 1.
	/// </summary>
	float calculateAdditiveWeight(){
		//calculate the weighting of the additive anim
		float distToFeet = Mathf.Min((skater.ankleBoneL.position - skater.hipBoneL.position).magnitude,
		                             (skater.ankleBoneR.position - skater.hipBoneR.position).magnitude);

		return  Mathf.Max(0f, Mathf.Min(1f, distToFeet * 2f - .4f));
	}
	private void Landing(){
		if(skater.fakey && skater.isSkier){
			PlaySingleLoco("BackwardsLanding", 0f, 1.5f);
			if( lastFrameState != Skater.Loco.LandingGood && !skater.fakey){
				GeneratedPlugin.DebugLog("switch foot last frame "+lastFrameState);
				skater.SkiAirTurnAround();
			}
		}else{
			PlaySingleLoco("Landing", 0f, 1.5f);
		}
	}
	/// <summary>
	/// Plays the squirrely landing for the current stance with a 0.2 s blend.
	/// </summary>
	private void BadLanding(){
		if(skater.fakey && skater.isSkier){
			PlaySingleLocoThenLooped("BackwardsLandingSquirrely", 0.2f);	
		}else{
			PlaySingleLocoThenLooped("LandingSquirrely", 0.2f);	
		}
	}
	
	/// <summary>
	/// Plays the landing-prep clip for the current stance with a 0.25 s blend.
	/// </summary>
	private void LandingPrep(){
		if(skater.fakey && skater.isSkier){
			PlaySingleLocoThenLooped("BackwardsOllieLandPrep", 0.25f);
		}else{
			PlaySingleLocoThenLooped("OllieLandPrep", 0.25f);
		}
	}
	
	/// <summary>
	/// On the first air frame, when the previous frame was not an air state, the turn-clip weights
	/// are zeroed. A grind jump holds the air idle; any other jump plays the trick clip.
	/// </summary>
	private void AirUpdate(){
		if(!skater.AirState(skater.lastFrameLstate)){
			regularTurns.ExitSet();
			if(skater.isSkier){
				backwardTurns.ExitSet();
			}
		}
		if (skater.grindJump ) {
			ThenPlayLoco("AirIdle", 0.2f);
		} else {
			RampJumpTrickUpdate();
		}
	}

	/// <summary>
	/// Clip played last by RampJumpTrickUpdate. When it changes mid-air, its time is copied into
	/// the replacement clip.
	/// </summary>
	string lastAnimClipName;
	TrickEntry lastTrick;
	TrickEntry lastTrickEntry;
	/// <summary>
	/// The default is the basic jump, or its backwards form for a skier riding fakey. The trick's
	/// own clip is used only when jumping from a ramp or while grounded. The clip's speed is set so
	/// it spans the air time.
	/// </summary>
	void RampJumpTrickUpdate() {

		// A new non-null trick resets the AnimBase sequencing fields and forgets the previous
		// clip, so no time is copied into the new one.
		if (skater.activeTrick  != lastTrick && skater.activeTrick != null) {
			bStopped = false;
			LocoCounter = 1;
			LocoTimer = -1f;
			lastAnimClipName = string.Empty;
			trickTrans = 0f;
		}
		//play a trick clip if the player is airborne

		string animClip = "TELLALIX2_BasicJump";
		if(skater.isSkier && skater.fakey){
			animClip = "TELLALIX2_BackwardsBasicJump";
		}
		if (skater.trickClipName != null && skater.trickClipName != string.Empty) {
			//if not returning from a botched trick
			if (skater.jumping.jumpFromRamp || !skater.AirState()) {
				animClip = skater.trickClipName;
				if(skater.isSkier && skater.fakey && animClip == "TELLALIX2_BasicJump"){
					animClip = "TELLALIX2_BackwardsBasicJump";
				}

			}
		}
		// An empty clip name is logged with the trick's details and replaced by the basic jump.
		if(string.IsNullOrEmpty(animClip)){
			GeneratedPlugin.DebugLogError("Empty animClip on "+skater+" for trick "+skater.activeTrick.id+" called "+skater.activeTrick.displayName+" with anims "+skater.activeTrick.animMasterName + " "+skater.activeTrick.missedLaunchName + " state "+skater.lState + " lastFrameState "+skater.lastFrameLstate+ " lastState "+skater.lastState);
			animClip = "TELLALIX2_BasicJump";
		}
		
		if (!animStateLookup.ContainsKey(animClip)) {
			GeneratedPlugin.DebugLogError("Missing "+animClip+" on "+skater);
		}
		//match the normalizedTime to that of the starting time of the last jump animation
		if (lastAnimClipName != animClip && !string.IsNullOrEmpty(lastAnimClipName)) {
			animStateLookup[animClip].time = animStateLookup[lastAnimClipName].time;
			if(skater.isSkier && skater.fakey){
				trickTrans = 0f;
			}else{
				trickTrans = 0.33f;
			}
		}
		
		float clipLength = animStateLookup[animClip].length;
		// A 1.2 s clip with 0.6 s of air time plays at speed 2. Air times under 0.25 s play at
		// normal speed.
		float clipSpeed = clipLength / skater.jumping.airTime;
		
		if (skater.jumping.airTime < 0.25f) {
			clipSpeed = 1f;
		}
		
		objectToAnimate.animation.CrossFade(animClip, trickTrans);
		animStateLookup[animClip].speed = clipSpeed;
		
		lastAnimClipName = animClip;
		lastTrick = skater.activeTrick;
	}
	
	/// <summary>
	/// Turn weights are zeroed and the gate loop plays, stopping all other clips. ThenPlayLocoLoop
	/// receives a fresh random value between 0.5 and 1.5 on every call.
	/// </summary>
	private void Gate(){
		regularTurns.ExitSet();
		if(skater.isSkier){
			backwardTurns.ExitSet();
		}
		objectToAnimate.animation.Play("TELLALIX2_GateLoop",PlayMode.StopAll);
		ThenPlayLocoLoop("TELLALIX2_GateLoop", 0f, UnityEngine.Random.Range(.5f, 1.5f));
	}

	/// <summary>
	/// animFlag is set when the launch helper returns true, and the launch-to-idle clip is queued
	/// after it.
	/// </summary>
	private void StartRun(){
		if(ThenPlayLoco("TELLALIX2_GateLaunch", 0f)){
			skater.animFlag = true;
		}
		ThenPlayLoco("TELLALIX2_GateLaunch2SkatingIdle", 0f);

	}

	/// <summary>
	/// A skier riding fakey reuses Revert to turn forward, then clears animFlag and records the
	/// revert. Otherwise the brake idle plays if no revert happened. Right after a revert,
	/// LocoCounter is reset to 1 instead. Both paths then go into the ending skid, and lastFakey is
	/// cleared so that reset happens only once.
	/// </summary>
	private void SilverRun(){
		if(skater.isSkier && skater.fakey){
			Revert();
			skater.animFlag = false;
			revertWin = true;
			lastFakey = true;
		}else{
			if(!revertWin)
			{
				if(ThenPlayLoco("BrakeIdle", 0.15f))
					skater.GetComponent<SnowboardEffects>().endRunSpray = true;
			}else if(skater.isSkier && lastFakey)
			{
				LocoCounter = 1;
				skater.animFlag = false;
				skater.GetComponent<SnowboardEffects>().endRunSpray = true;
			}
			
			if(ThenPlayLoco("TELLALIX2_EndingSkid", 0f))	skater.animFlag = true;
			ThenPlayLocoLoop("TELLALIX2_EndingSkidLoop", 0f);
			lastFakey = false;
		}
	}
	/// <summary>
	/// Set once SilverRun starts a revert; only Start clears it.
	/// </summary>
	bool revertWin = false;
	/// <summary>
	/// True only on the frame after a fakey-skier SilverRun frame.
	/// </summary>
	bool lastFakey = false;
}
