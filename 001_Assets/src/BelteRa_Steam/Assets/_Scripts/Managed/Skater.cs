/*
 * Runs one rider's movement and tricks as a per-frame state machine over the Loco enum.
 * UpdateSenses raises i-prefixed sense flags from velocity and orientation,
 * UpdateSkaterTransitions turns those flags into the next lState through a priority chain, and
 * UpdateStates runs the old state's exit hook, the new state's enter hook, then UpdateLocoState,
 * which hands per-state work to the Riding, Jumping, Grinding and Bailing components. Many flag
 * properties read and write the SkState entry that currentState points at in the state table. Live
 * riders record state, trick and transform into ActorReplay, while replay riders read them back at
 * the race time instead of running the rules. Trick choice and scoring, teleporting to spawn
 * points, nearest path segments for out-of-bounds pushes, and bone mirroring while riding fakey
 * all work on the same shared fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skater : ActorBase
{
    public bool debug;
    public bool buPing;
    /// <summary>
    /// Layer mask with only bit 0 set, so the Teleport and off-board raycasts hit only colliders on
    /// Unity's Default layer.
    /// </summary>
    internal const int collisionMask = 1 << 0;

    public bool bDebugLines;
    public Transform boardPrefab;
    public Transform skiPrefab;

    /// <summary>
    /// Equipped tricks in equip order, rebuilt by EquipTricks; GetNextTrick reads the entry at
    /// trickListIndex and TrickComplete advances that index, wrapping to the start.
    /// </summary>
    internal List<TrickEntry> trickList = new List<TrickEntry>();
    /// <summary>
    /// Trick being performed now; change it through SetActiveTrick, which also clears the event
    /// index, clip name and rotation left from the previous trick.
    /// </summary>
    internal TrickEntry activeTrick = null;

    // ------------ Particle Effects
    public SnowTrailRenderer snowboardTrailRenderer;
    public SnowTrailRenderer skiLeftTrailRenderer;
    public SnowTrailRenderer skiRightTrailRenderer;

    // -- state
    internal float locoTimer;
    /// <summary>
    /// locoTimer counts seconds in the current lState: UpdateLocoState adds dT after the state's
    /// work and EnterLocoState zeroes it, unless InSharedStateGroup keeps it across a same-side
    /// turn/carve change. The min and max limits are set on entry through EnterLocoParams and
    /// compared with locoTimer by the transition rules; both start at 0 for states the enter switch
    /// does not list.
    /// </summary>
    internal float locoMinTime;
    internal float locoMaxTime;
    /// <summary>
    /// lState is the state being decided this frame, lastFrameLstate is its value when
    /// UpdateTransitions began, and lastState is the previous different state, updated only when a
    /// change happens.
    /// </summary>
    internal Loco lState;
    internal Loco lastFrameLstate;
    internal Loco lastState;
    private Loco NewLstate;

    /// <summary>
    /// Riding switch, toggled by TurnAround, AirTurnAround, SkiAirTurnAround and RevertTurn; it
    /// makes FixupBonePositions mirror the skeleton and is stored with each recorded transform.
    /// </summary>
    public bool fakey;
    /// <summary>
    /// True while in LandingBad; cleared at the start of each UpdateSkaterTransitions pass and set
    /// again by the LandingBad branch.
    /// </summary>
    internal bool badLanding;

    // -- board
    internal SkateBoard board;
    internal Transform boardBone;
    /// <summary>
    /// Share of the bad-landing and toe-bounce hold removed at full stability: with 0.75 and a
    /// stability lerp of 1, LandingBad lasts 1 - 0.75 = 0.25 of the LandingSquirrely clip length
    /// and ToeBouncing lasts 0.25 s.
    /// </summary>
    public float stabilityMaxReductionInBadLandingTime = 0.75f;

    // -- limb bones
    internal Transform pelvis;
    internal Transform deck;

    internal Transform hipBoneL;
    internal Transform hipBoneR;

    internal Transform ankleBoneL;
    internal Transform ankleBoneR;

    internal Transform clearanceBone;

    // -- upper body bones
    internal Transform skaterRoot;
    internal Transform headNode;

    // -- rotation nodes
    internal Transform rotationNode;
    
	internal bool losingRace;
    public Transform girlTransform;
    [SerializeField] private Transform girlPelvis;
    
    private BoneTable boneTable;

    internal bool bTeleportedLastFrame;
    internal bool racing;
    internal bool finished;

    // actor parameters
    internal int skaterIndex;
    internal bool isSkier;
    internal int build;
    internal bool isMale = true;

    // tuning
    public float magnetRange = 2f;
    public float characterPitch = 1.0f;

    /// <summary>
    /// Table of per-state flag sets indexed by (int)Loco and filled by InitializeStates;
    /// currentState is the entry for lState, and the flag properties below read and edit that entry
    /// in place.
    /// </summary>
    internal SkState[] state;
    private SkState currentState;

    internal bool hitSlopeIn;
    internal bool hitSlopeOut;
    internal Vector3 velNorm;

    // tuning
    public float stabilityRespawnBonusSpeed = 7.5f;
    public float stabilityBailPenaltyMax = 2.0f;
    public float stabilityBailPenaltyMin = 1.0f;

    // post crouch
    private float postPumpTimer = 0;

    /// <summary>
    /// Four-slot pose history, filled with the spawn pose in Init.
    /// </summary>
    public Vector3[] safePos;
    public Vector3[] safeVel;
    public Quaternion[] safeRot;

    internal bool interpBoardRot;
    internal bool animFlag;

    public int currentFrame;
    public Vector3 lastPos;

    internal SkaterAnim animationComponent;
    internal DebugSkater debugSkater;

    // delegated behaviors
    internal Bailing bailing;
    internal Grinding grinding;
    internal Jumping jumping;
    internal Riding riding;

    internal float maxAdditiveWeight = 1f; // set in actor stats
    internal float maxAdditiveWeightAcceleration; // set in actor stats
    internal PlayerInput input;
    internal SkaterCam cam;

    public ActorReplay replay;

    internal Vector3 initalOffset;

    internal float originalGravity;

    internal AudioDistortionFilter distortion;
    internal BoardStats boardStats;
    internal ActorStats actorStats;

    internal bool landLeft;
    internal bool landRight;

    // control flags
    internal bool turnLeft = false;
    internal bool turnRight = false;
    internal bool pressingForward;
    internal bool flipForward;
    internal bool flipBack;
    internal bool aerialForward;
    internal bool aerialBack;
    internal bool landAhoy;
    internal bool atHighAngle;

    /// <summary>
    /// Target orientation: UpdateLateRotation slerps the transform toward it by idealRotLerpSpeed *
    /// dT each late update, and UpdateSenses uses its up axis as the plane for projecting velocity.
    /// </summary>
    internal Quaternion idealRotation;
    internal float idealRotLerpSpeed;

    // realtime physical parameters
    internal float idealTurn;

    private Quaternion lastRot;

    public Transform myTransform;

    /// <summary>
    /// Copy of iAir taken at the end of UpdateSkaterTransitions; InGroundContact and
    /// ShouldDrawTrail read it.
    /// </summary>
    private bool airBorne;
    /// <summary>
    /// Seconds spent without a break in an AirState, zeroed in UpdateSenses once the state leaves
    /// the air group; CanGrab needs more than 0.5 s and the prelanding rules compare it with
    /// jumping.airTime.
    /// </summary>
    internal float timeInAir = 0f;

    /// <summary>
    /// trickListIndex picks the next trick; trickListLoops counts wraps of trickList and divides
    /// trick scores in TrickComplete, so a second pass through the list earns less than the first.
    /// </summary>
    private int trickListIndex = 0;
    private int trickEventIndex = 0;
    internal int trickListLoops = 0;

    /// <summary>
    /// Guard so JumpBackwardsLikeBoss turns the skier around once; JumpBackwards clears it.
    /// </summary>
    internal bool trickBackwardsOnSkisLikeABoss = false;

    /// <summary>
    /// Animation clip name for the current trick, built from the trick entry's names plus the
    /// absolute rotation; trickRotation is the signed spin or flip in degrees that produced it.
    /// </summary>
    internal string trickClipName;
    internal int trickRotation;

    internal TrickType lastFrameTrick;

    /// <summary>
    /// NumTricks serves as the no-trick value here and after TrickComplete; GrindTrick tests this
    /// field inside CanTeleport.
    /// </summary>
    internal TrickType trickType = TrickType.NumTricks;
    internal TrickType lastTrick;


    // tuning
    public float sidewaysSkid = 0.99f;
    /// <summary>
    /// sidewaysSkid and sidewaysLanding are thresholds on |cos| of the angle between board forward
    /// and ground-plane velocity in UpdateSenses: 0.707 is about 45 degrees and 0.99 about 8
    /// degrees, so a 60-degree slip counts as hard sideways and a 20-degree slip as soft.
    /// </summary>
    public float sidewaysLanding = 0.707f;
    public float sidewaysHardLanding = 0.34f;
    /// <summary>
    /// While ground snapping, a ground normal with |y| below 0.2, a surface steeper than about 78
    /// degrees, marks the rider as on vert.
    /// </summary>
    public float groundVertDelimiter = 0.2f;
    /// <summary>
    /// Seconds for a full rotation at the slowest and fastest spin stat; DetermineSpinAtLaunch
    /// lerps between them with actorStats.GetSpinLerp.
    /// </summary>
    public float spin360OrFlipMaxTime = 1.0f;
    public float spin360OrFlipMinTime = 0.5f;
    /// <summary>
    /// Scoring weights used by TrickComplete: the share of base points lost to poor jump and land
    /// timing, the bonus share per timed extra input, and the compounding cut per trip through the
    /// trick list.
    /// </summary>
    public float percentAbilityEffectsBasicTrickScore = .3f;
    public float percentBonusForPerfectAdditionInput = .05f;
    public float percentReductionForRepeats = .25f;
	/// <summary>
	/// Score that gives the full post-landing speed boost; a 300-point trick with 600 here starts a
	/// 0.5 boost.
	/// </summary>
	public float maxScoreForTricks = 600f;
    public float landingSpeed = 10f;

    // For ice effects
    internal float maxDistanceFromPath = 256f;
    /// <summary>
    /// Spawn point speed scaled by the board's recover percent, written by Teleport.
    /// </summary>
    internal float teleportSpeed = 0;

    /// <summary>
    /// Last seen trick input state, so DetermineGrabAnim reacts to a change once rather than on
    /// every frame.
    /// </summary>
    private TrickInputState lastTrickInputState;
    internal int lastTrickScore;

	// For losing races
	internal float losingRaceMultiplier = 2f;

    // ------ PathStuff ------
    internal Vector3 oobPath0, oobPath1, downHillPath0, downHillPath1;

    /// <summary>
    /// Set while the wheels are on the out-of-bounds terrain, so the bounce, effect and analytics
    /// count happen on the first frame of contact and not on later ones.
    /// </summary>
    private bool wasOOB;
    /// <summary>
    /// Chooses which of the two push formulas OOBPush uses.
    /// </summary>
    public bool oobSplinesReversePolarity;

    //Replay
    private TrickEntry lastTrickEntry = null;
    /// <summary>
    /// Trick input state read back from the replay with each trick entry; compared with
    /// TrickInputState values to pick grab or missed clips.
    /// </summary>
    private int ghostTrickStatus;
    private bool lastFakey;

    /// <summary>
    /// Seconds riding.wallRideSenseTimer must exceed before grounded riding switches to
    /// VertPreFalling.
    /// </summary>
    float wallRideSenseTime = .5f;		// tuning
    
    /// <summary>
    /// Caches the transform, bones found by fixed hierarchy paths (Transform.Find returns null when
    /// a path is absent) and sibling components, sets the start state to Gate and stops the rider's
    /// own colliders from hitting each other. Init and the update passes use these references
    /// without null checks.
    /// </summary>
    public override void OnPreseed()
    {
        myTransform = transform;

        actorStats = GetComponent<ActorStats>();

        pelvis             = myTransform.Find("Skater/SkaterRoot/SkaterPelvis");
        clearanceBone      = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterClearanceNode");
       
        hipBoneL           = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterLLeg1");
        hipBoneR           = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterRLeg1");

        skaterRoot = myTransform.Find("Skater/SkaterRoot");
        rotationNode = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterRotationNode");
        headNode = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterSpine1/SkaterSpine2/SkaterSpine3/SkaterChest/SkaterNeck/SkaterHead");


        ankleBoneL         = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterLLeg1/SkaterLLeg2/SkaterLLegAnkle");
        ankleBoneR         = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterRLeg1/SkaterRLeg2/SkaterRLegAnkle");

        boardBone          = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterBoardRoot");
        deck			   = myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterBoardRoot/SkaterDeck");

        bailing = GetComponent<Bailing>();
        jumping = GetComponent<Jumping>();
        grinding = GetComponent<Grinding>();
        riding = GetComponent<Riding>();
        input = GetComponent<PlayerInput>();
        replay = GetComponent<ActorReplay>();
        animationComponent = GetComponent<SkaterAnim>();

        // Clone gives this rider its own bone table, so binding it to this instance's transforms
        // does not change the table held by the AnimMirrorData component.
        boneTable = animationComponent.objectToAnimate.GetComponent<AnimMirrorData>().BoneTable.Clone();
        boneTable.SetBoneTransforms(animationComponent.objectToAnimate.transform);
        boneTable.name = "Cloned Bone Table for " + name;

        debugSkater = GetComponent<DebugSkater>();

        distortion = GetComponent<AudioDistortionFilter>();
        cam = Camera.main.GetComponent<SkaterCam>();
        // The distortion filter starts switched off.
        distortion.enabled = false;

        // Gravity as set at startup, saved before any state changes it.
        originalGravity = gravity;

        // InitializeStates later picks currentState from this value.
        lState = Loco.Gate;

        // Setup layers for ignore collisions
        //  BodyCollision ignores BodyCollision, as does WheelCollision
        //  Cannot ignore collisions from a different layer (i.e. collisionRig or grabCollider)
        Collider[] colls = GetComponentsInChildren<Collider>();

        // Every ordered pair goes to Physics.IgnoreCollision, so n colliders make n*(n-1) calls,
        // for example 20 calls for 5 colliders, and each unordered pair is set twice.
        foreach (Collider c1 in colls)     //< Assuming these are all the skater's colliders (should have Skater tag?)
        {
            foreach (Collider c2 in colls)
            {
                if (c1 != c2)
                {
                    Physics.IgnoreCollision(c1, c2);
                }
            }
        }
    }

    /// <summary>
    /// Shared instance from Singleton&lt;Skater&gt;.
    /// </summary>
    public static Skater instance
    {
        get { return Singleton<Skater>.instance; }
    }

    /// <summary>
    /// Backed by the GROUND_SNAPPING flag of currentState; reads false before InitializeStates. The
    /// setter edits the table entry for the current state itself, so the change is still there the
    /// next time that state is entered.
    /// </summary>
    internal bool groundSnapping
    {
        get { return currentState == null ? false : currentState.groundSnapping; }
        set
        {
            if (value)
            {
                currentState.AddFlag(SkState.Flags.GROUND_SNAPPING);
            }
            else
            {
                currentState.RemoveFlag(SkState.Flags.GROUND_SNAPPING);
            }
        }
    }

    /// <summary>
    /// Same pattern as groundSnapping for the back-wheel flag; Chatting's enter hook sets it.
    /// </summary>
    internal bool onBackWheels
    {
        get { return currentState != null && currentState.onBackWheels; }
        set
        {
            if (value)
            {
                currentState.AddFlag(SkState.Flags.ON_BACK_WHEELS);
            }
            else
            {
                currentState.RemoveFlag(SkState.Flags.ON_BACK_WHEELS);
            }
        }
    }

    /// <summary>
    /// Same pattern for the front-wheel flag.
    /// </summary>
    internal bool onFrontWheels
    {
        get { return currentState != null && currentState.onFrontWheels; }
        set
        {
            if (value)
            {
                currentState.AddFlag(SkState.Flags.ON_FRONT_WHEELS);
            }
            else
            {
                currentState.RemoveFlag(SkState.Flags.ON_FRONT_WHEELS);
            }
        }
    }

    /// <summary>
    /// These getters dereference currentState directly, so they need InitializeStates to have run
    /// and lState to map to a filled table entry.
    /// </summary>
    internal bool ignoreGroundSnapCollision
    {
        get { return currentState.ignoreGroundSnapCollision; }
    }

    internal bool noBoardRotFromColl
    {
        get { return currentState.noBoardRotFromColl; }
    }

    internal bool noBoardRotFromAnim
    {
        get { return currentState.noBoardRotFromAnim; }
    }

    internal bool launching
    {
        get { return currentState.launching; }
    }

    internal bool vert
    {
        get { return currentState.vertical; }
    }

    internal bool landing
    {
        get { return currentState.landing; }
    }

    internal bool grindingState
    {
        get { return currentState.grinding; }
    }

    internal bool headTracking
    {
        get { return currentState.torsoTracking; }
    }

    /// <summary>
    /// Treats a missing state entry as no good, so CanTeleport returns false before
    /// InitializeStates or while in a state with no entry.
    /// </summary>
    internal bool sNoGood
    {
        get { return currentState == null || currentState.sNoGood; }
    }

    /// <summary>
    /// When set, UpdateLocoParams skips UpdateGravity; like the other setters it edits the current
    /// state's table entry.
    /// </summary>
    internal bool noGravity
    {
        get { return currentState.noGravity; }
        set
        {
            if (value)
            {
                currentState.AddFlag(SkState.Flags.NO_GRAV);
            }
            else
            {
                currentState.RemoveFlag(SkState.Flags.NO_GRAV);
            }
        }
    }


    internal bool noTurnInput
    {
        get { return currentState.noTurnInput; }
        set
        {
            if (value)
            {
                currentState.AddFlag(SkState.Flags.NO_TURN);
            }
            else
            {
                currentState.RemoveFlag(SkState.Flags.NO_TURN);
            }
        }
    }


    internal bool stopIK
    {
        get { return currentState.turnOffIK; }
        set
        {
            if (value)
            {
                currentState.AddFlag(SkState.Flags.STOP_IK);
            }
            else
            {
                currentState.RemoveFlag(SkState.Flags.STOP_IK);
            }
        }
    }

    internal bool offBoard
    {
        get { return currentState.amOffBoard; }
        set
        {
            if (value)
            {
                currentState.AddFlag(SkState.Flags.OFF_BOARD);
            }
            else
            {
                currentState.RemoveFlag(SkState.Flags.OFF_BOARD);
            }
        }
    }

    /// <summary>
    /// Forwarding properties that keep grind data on the Grinding component, so Skater code and
    /// Grinding read the same values.
    /// </summary>
    internal bool grindOn
    {
        get { return grinding.grindOn; }
        set { grinding.grindOn = value; }
    }

    internal bool grindLeft
    {
        get { return grinding.grindLeft; }
        set { grinding.grindLeft = value; }
    }

    internal bool killGrinding
    {
        get { return grinding.killGrinding; }
        set { grinding.killGrinding = value; }
    }

    internal bool grindJump
    {
        get { return grinding.grindJump; }
        set { grinding.grindJump = value; }
    }

    internal GameObject grindObj
    {
        get { return grinding.grindObj; }
        set { grinding.grindObj = value; }
    }

    internal Quaternion grindStartRot
    {
        get { return grinding.originalRotation; }
        set { grinding.originalRotation = value; }
    }

    internal float grindMinSpeed
    {
        get { return grinding.minSpeed; }
        set { grinding.minSpeed = value; }
    }

    internal Vector3 grindVect
    {
        get { return grinding.grindVect; }
        set { grinding.grindVect = value; }
    }

    internal Vector3 grindStartCorner
    {
        get { return grinding.grindStartCorner; }
        set { grinding.grindStartCorner = value; }
    }

    /// <summary>
    /// Timer owned by Jumping; UpdateLocoState counts it down and UpdateSenses raises iPostCrouch
    /// while it is above zero.
    /// </summary>
    internal float postCrouchTimer
    {
        get { return jumping.postCrouchTimer; }
        set { jumping.postCrouchTimer = value; }
    }

    //// ------ ActorBase -------

    public override void Init()
    {
        // Disable replay actor functionality
        if (replay.runningFromReplay)
        {
            // For an actor driven by replay data, body collision, input, the camera link, the
            // rigidbody and the sphere collider are shut off so the actor follows the recording;
            // OnSpawn repeats the same block.
            BodyCollision bC = GetComponentInChildren<BodyCollision>();
            if (bC != null)
            {
                bC.enabled = false;
            }

            // No input on our beautiful replay
            input.enabled = false;
            cam = null;

            Rigidbody rb = GetComponentInChildren<Rigidbody>();

            if (rb != null)
                Destroy(rb);

            SphereCollider cl = GetComponentInChildren<SphereCollider>();

            if (cl != null)
                cl.enabled = false;
        }

        // Base initialization runs before the board spawns and the states are built.
        base.Init();

        // A board is taken from the pool at the rider's pose and linked back with AssignSkater;
        // Hide and OnDespawn return it to the pool.
        Transform skateBoardTransform = PoolObject.Spawn((AssetManagerRefStruct)"skateBoard", myTransform.position, myTransform.rotation).transform;
        board = skateBoardTransform.GetComponent<SkateBoard>();
        boardStats = skateBoardTransform.GetComponent<BoardStats>();

        board.myTransform.position = myTransform.position;

        board.AssignSkater(this);

        safePos = new Vector3[4];
        safeRot = new Quaternion[4];
        safeVel = new Vector3[4];

        racing = false;

        // The state table must exist before EnterLocoState, which indexes it with lState. On a
        // second Init through StartRace, lState keeps its earlier value here, and the iKick set
        // afterwards sends the rider back to Gate.
        InitializeStates();
        Reset();

        // With a lerp speed of 1, the late rotation slerp closes dT of the remaining angle per
        // frame, for example 1/60 at 60 fps.
        idealRotation = myTransform.rotation;
        idealRotLerpSpeed = 1.0f;

        EnterLocoState();

        // All four pose slots start at the spawn pose with zero velocity.
        for (int x = 0; x < 4; x++)
        {
            safePos[x] = myTransform.position;
            safeRot[x] = myTransform.rotation;
            safeVel[x] = Vector3.zero;
        }
        airBorne = false;
        finished = false;
        trickListIndex = 0;
    }

    /// <summary>
    /// Clears spin speeds, trick timing, input and carving state, the ramp flag and the active
    /// trick, and resets snowboard effects if the component exists; lState and position are left
    /// alone, so callers such as Teleport set those themselves.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        facingSpeed = 0f;
        pitchSpeed = 0f;
        rollSpeed = 0f;

        trickEventIndex = 0;

        input.ResetInputEnable();
        input.SetTrickInputState(TrickInputState.NONE);

        fakey = false;

        input.carveValue = 0;

        riding.turnCommitment = 0;
        riding.speedBoost = 0;
        riding.actualCommitment = 0;

        input.trickTimer = 0;
        board.isOnRamp = false;

        SetActiveTrick(null);

        if (GetComponent<SnowboardEffects>() != null)
            GetComponent<SnowboardEffects>().Reset();
    }

    public override string GetGameName()
    {
        return "Skater";
    }

    /// <summary>
    /// Repeats Init's replay shutdown for a pooled spawn, then initializes SnowboardEffects, which
    /// this method calls without a null check.
    /// </summary>
    public override void OnSpawn()
    {
        // Disable replay actor functionality
        if (replay.runningFromReplay)
        {
            BodyCollision bC = GetComponentInChildren<BodyCollision>();
            if (bC != null)
            {
                bC.enabled = false;
            }

            // No input on our beautiful replay
            input.enabled = false;

            cam = null;

            Rigidbody rb = GetComponentInChildren<Rigidbody>();

            if (rb != null)
                Destroy(rb);

            SphereCollider cl = GetComponentInChildren<SphereCollider>();

            if (cl != null)
                cl.enabled = false;
        }

        GetComponent<SnowboardEffects>().Init();
    }

    /// <summary>
    /// Prepares a new run: live riders take the skier or boarder choice while replay riders keep
    /// theirs, tricks are equipped before Init, iKick sends a non-Gate state back to Gate on the
    /// next transition pass, and the replay buffer is reset.
    /// </summary>
    public void StartRace(bool skier)
    {
        if (replay != null && !replay.runningFromReplay)
        {
            isSkier = skier;
            GeneratedPlugin.DebugLog("start race " + skier);
        }

        // Try to equip Tricks
        EquipTricks();

        Init();

        iKick = true;

        replay.Reset();

        // Some race specific stuff here
        animationComponent.AssignRide();
    }

    /// <summary>
    /// Rebuilds trickList from item entries. With a profile, an equipped list whose first id is 0
    /// is replaced by the default trick items, which are also written to the profile; without a
    /// profile the defaults are used and not saved. Ids with no ItemEntry are skipped, entries
    /// without trick data are logged and skipped, and the rest keep their order.
    /// </summary>
    private void EquipTricks()
    {
        if (BaseGame.instance != null && BaseGame.MySecureProfileData != null)
        {
            List<int> tricks = BaseGame.MySecureProfileData.GetEquippedTricks();

            List<ManagedEntryRef> tricksEntry = new List<ManagedEntryRef>();


            // Hax to equip player tricks if none are yet selected
            if (tricks.Count > 0 && tricks[0] == 0)
            {
                // add the DefaultTricks by default
                foreach (ManagedEntryRef eRef in GlobalOptions.instance.defaultItems)
                {
                    ItemEntry itemEntry = JsonManager.GetEntry<ItemEntry>(eRef.id);

                    if (itemEntry != null && itemEntry.skinSlot == SharedGameData.SkinSlot.equippedTricks)
                    {
                        BaseGame.MySecureProfileData.SetEquipment(itemEntry.skinSlot, itemEntry.id);
                    }
                }
                
                tricks = BaseGame.MySecureProfileData.GetEquippedTricks();
            }

            // An empty equipped list passes through unchanged, leaving trickList empty so
            // GetNextTrick returns null.
            foreach (int trickID in tricks)
            {
                ItemEntry itemEntry = JsonManager.GetEntry<ItemEntry>(trickID);

                if (itemEntry != null && itemEntry.itemDataEntry != ManagedEntryRef.none)
                {
                    tricksEntry.Add(itemEntry.itemDataEntry);
                }
                else if (itemEntry != null && itemEntry.itemDataEntry == ManagedEntryRef.none)
                {

                    GeneratedPlugin.DebugLogError("itemDataEntry trick data is not set for " + itemEntry.displayName);
                }
            }

            trickList.Clear();

            for (int t = 0; t < tricksEntry.Count; t++)
            {
                TrickEntry trickEntry = tricksEntry[t].Get<TrickEntry>();

                trickList.Add(trickEntry);
            }
        }
        else
        {
            List<int> tricks = new List<int>();
            List<ManagedEntryRef> tricksEntry = new List<ManagedEntryRef>();

            foreach (ManagedEntryRef eRef in GlobalOptions.instance.defaultItems)
            {
                ItemEntry itemEntry = JsonManager.GetEntry<ItemEntry>(eRef.id);

                if (itemEntry != null && itemEntry.skinSlot == SharedGameData.SkinSlot.equippedTricks)
                {
                    tricks.Add(itemEntry.id);
                }
            }

            foreach (int trickId in tricks)
            {
                ItemEntry itemEntry = JsonManager.GetEntry<ItemEntry>(trickId);

                if (itemEntry != null && itemEntry.itemDataEntry != ManagedEntryRef.none)
                {
                    tricksEntry.Add(itemEntry.itemDataEntry);
                }
                else if (itemEntry != null && itemEntry.itemDataEntry == ManagedEntryRef.none)
                {
                    GeneratedPlugin.DebugLogError("itemDataEntry trick data is not set for " + itemEntry.displayName);
                }
            }

            trickList.Clear();

            for (int t = 0; t < tricksEntry.Count; t++)
            {
                TrickEntry trickEntry = tricksEntry[t].Get<TrickEntry>();

                trickList.Add(trickEntry);
            }
        }
    }

    /// <summary>
    /// Returns the board to the pool before deactivating; Show spawns a fresh one.
    /// </summary>
    public void Hide()
    {
        board.Despawn();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reactivates and spawns a new pooled board, parented under the level object parent when there
    /// is one; Init is not rerun here.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);

        Transform skateBoardTransform = PoolObject.Spawn((AssetManagerRefStruct)"skateBoard", myTransform.position, myTransform.rotation).transform;
        board = skateBoardTransform.GetComponent<SkateBoard>();

        if (LevelManager.instance != null && LevelManager.instance.currentLevelObjectParent != null)
            board.transform.parent = LevelManager.instance.currentLevelObjectParent.transform;

        boardStats = skateBoardTransform.GetComponent<BoardStats>();

        board.myTransform.position = myTransform.position;

        board.AssignSkater(this);
    }

    // Tuning
    public bool AirState(Loco s)
    {
        // PreFalling and VertPreFalling are not in this set, so timeInAir does not grow during
        // them.
        switch (s)
        {
            case Loco.Falling:                  // Revised constants
            case Loco.Ollie:
            case Loco.Nollie:
            case Loco.OllieFromGrind:
            case Loco.NollieFromGrind:
            case Loco.Prelanding:
            case Loco.Dismounting:
            case Loco.VertAir:
            case Loco.VertLipDismount:
            case Loco.VertPrelanding:
            case Loco.AirSwitchFeet:
            case Loco.VertSwitchFeet:
                return true;
        }
        return false;
    }

    public bool AirState()
    {
        return AirState(lState);
    }

    /// <summary>
    /// Anything outside AirState counts as ground, including Gate, Bailing and the end-of-run
    /// states.
    /// </summary>
    public override bool GroundState()
    {
        return !AirState();
    }

    // Tuning
    public bool IsStandTurning(Loco s)
    {
        switch (s)
        {
            case Loco.StandTurningLeft:
            case Loco.StandTurningRight:
                return true;
        }
        return false;
    }

    // Tuning
    public bool IsRiding(Loco s)
    {
        switch (s)
        {
            case Loco.Coasting:
            case Loco.Gliding:
            case Loco.TurningLeft:
            case Loco.TurningRight:
                return true;
        }
        return false;
    }

    // Tuning
    public bool IsCarving(Loco s)
    {
        switch (s)
        {
            case Loco.CarvingLeft:
            case Loco.CarvingRight:
                return true;
        }
        return false;
    }

    // Tuning
    public bool IsPowerSliding(Loco s)
    {
        switch (s)
        {
            case Loco.PowerCarvingLeft:
            case Loco.PowerCarvingRight:
                return true;
        }
        return false;
    }

    // Tuning
    public bool IsGrinding(Loco s)
    {
        switch (s)
        {
            case Loco.Grinding:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Grabs open after more than 0.5 s in an air state, about 30 frames at 60 fps.
    /// </summary>
    public bool CanGrab()
    {
        if (AirState(lState) && timeInAir > .5f) return true;
        return false;
    }

    /// <summary>
    /// VertAirState and VertState list the same three states.
    /// </summary>
    public bool VertAirState(Loco s)
    {
        switch (s)
        {
            case Loco.VertAir:
            case Loco.VertPrelanding:
            case Loco.VertSwitchFeet:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Same set as AirState except VertLipDismount.
    /// </summary>
    public bool JumpState(Loco s)
    {
        switch (s)
        {
            case Loco.Falling:
            case Loco.Ollie:
            case Loco.Nollie:
            case Loco.OllieFromGrind:
            case Loco.NollieFromGrind:
            case Loco.Prelanding:
            case Loco.Dismounting:
            case Loco.VertAir:
            case Loco.VertPrelanding:
            case Loco.AirSwitchFeet:
            case Loco.VertSwitchFeet:
                return true;
        }
        return false;
    }

    public bool VertState(Loco s)
    {
        switch (s)
        {
            case Loco.VertAir:
            case Loco.VertPrelanding:
            case Loco.VertSwitchFeet:
                return true;
        }
        return false;
    }

    /// <summary>
    /// OllieState includes the grind jumps and Prelanding; OllieFromGroundState drops the grind
    /// jumps.
    /// </summary>
    public bool OllieState(Loco s)
    {
        switch (s)
        {
            case Loco.Ollie:
            case Loco.Nollie:
            case Loco.OllieFromGrind:
            case Loco.NollieFromGrind:
            case Loco.Prelanding:
                return true;
        }
        return false;
    }

    public bool OllieFromGroundState(Loco s)
    {
        switch (s)
        {
            case Loco.Ollie:
            case Loco.Nollie:
            case Loco.Prelanding:
                return true;
        }
        return false;
    }

    public bool JumpFromGrind()
    {
        switch (lState)
        {
            case Loco.OllieFromGrind:
            case Loco.NollieFromGrind:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Launch states put PreFalling next to the ground jumps.
    /// </summary>
    public bool LaunchState(Loco s)
    {
        switch (s)
        {
            case Loco.Ollie:
            case Loco.Nollie:
            case Loco.PreFalling:	// If you don't make this a launching state person bails.
                return true;
        }
        return false;
    }

    /// <summary>
    /// Relies on TrickType order: values 0 through BoardSlideBack are the six grind and slide
    /// tricks, so None (-1) and everything from Ollie on give false.
    /// </summary>
    public bool GrindTrick(TrickType t)
    {
        if (t >= 0 && t <= TrickType.BoardSlideBack)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same idea for the first four values, the 50 grinds.
    /// </summary>
    public bool GrindTrucksTrick(TrickType t)
    {
        if (t >= 0 && t <= TrickType.Grind50BacksideReversed)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Teleport is refused in the air, during a grind trick, or when the current state entry is
    /// missing or flagged no good.
    /// </summary>
    public bool CanTeleport()
    {
        if (AirState(lState))
        {
            return false;
        }

        if (GrindTrick(trickType))
        {
            return false;
        }

        if (sNoGood)
        {
            return false;
        }

        return true;
    }

    public bool InGroundContact()
    {
        return !airBorne;
    }

    /// <summary>
    /// Trail drawing needs a frame without a teleport, a state outside Gate, Bailing and the air
    /// group, ground contact from the last transition pass, and non-rock terrain under the board.
    /// </summary>
    public bool ShouldDrawTrail()
    {
        if (bTeleportedLastFrame)
        {
            return false;
        }

        if (lState == Loco.Gate)
        {
            return false;
        }

        if (AirState())
        {
            return false;
        }

        if (lState == Loco.Bailing)
        {
            return false;
        }

        if (!airBorne && board.GetGroundTerrain() == TerrainType.Rock)
        {
            return false;
        }

        if (airBorne)
        {
            return false;
        }

        return true;
    }

    // There are a number of environmental senses the 
    // actor needs access to, including was it stopped 
    // this frame, is it on the ground, etc. UpdateSenses
    // gathers that data from the environment and 
    // prepares it for processing.
    public override void UpdateSenses()
    {
        // Nothing is sensed until InitializeStates has set currentState. This method raises sense
        // flags but lowers none of them.
        if (currentState == null)
        {
            return;
        }

        if (AirState())
        {
            timeInAir += dT;
        }
        else
        {
            timeInAir = 0f;
        }

        // Velocity with its component along the ideal up axis removed, the motion within the
        // board's ground plane.
        Vector3 velProjectedOnBoard = MathUtil.ProjectOntoPlane(velocity, idealRotation * Vector3.up);

        if (postCrouchTimer > 0)
        {
            iPostCrouch = true;
        }

        // Two vert tests: while snapping, ground normal |y| below groundVertDelimiter; otherwise
        // the rider's own up |y| below 0.5, a tilt of more than 60 degrees from world vertical.
        if (groundSnapping)
        {
            // Riding states can have the board almost perfectly upright.
            // This control value allows people to be falling backwards and forwards if the ground is entirely vert.
            if (Mathf.Abs(board.GetGroundNormal().y) < groundVertDelimiter)
            {
                iVert = true;
            }
        }
        else
        {
            if (Mathf.Abs(myTransform.up.y) < 0.5f)
            {
                iVert = true;
            }
        }

        // For sky stars animation stuff
        if (Vector3.Dot(myTransform.forward, velProjectedOnBoard) < 0f)
        {
            // Any backward component of planar velocity counts, even 1 degree past 90.
            iSlightlyBackward = true;
        }

        // Full backward needs velocity more than 135 degrees from forward (cos below -0.707), or
        // on vert anything past 90 degrees; velNorm is the normalized velocity stored by
        // UpdateLocoState.
        if (Vector3.Dot(myTransform.forward, velNorm) < -.707f || (iVert && Vector3.Dot(myTransform.forward, velNorm) < 0))
        {
            iBackward = true;
        }
        else if (velProjectedOnBoard.magnitude > 0.0f)
        {
            // Note that velProjectedOnBoard is == velocity when iVert is true
            // So for example, we're not in here when coasting down a hill (going forward)
            // So no one goes sideways when iVert.

            Vector3 forwardProjectedOnGround = (MathUtil.ProjectOntoPlane(myTransform.forward, idealRotation * Vector3.up)).normalized;
            Vector3 rightProjectedOnGround = (MathUtil.ProjectOntoPlane(myTransform.right, idealRotation * Vector3.up)).normalized;

            // The slip side comes from the sign against the projected right axis: velocity 60
            // degrees off forward to the right gives |cos| 0.5 < 0.707 and iRightways; at 20
            // degrees, |cos| 0.94 lies between 0.707 and 0.99 and gives iSoftRightways.
            if (Mathf.Abs(Vector3.Dot(forwardProjectedOnGround, velProjectedOnBoard.normalized)) < sidewaysLanding)
            {
                if (Vector3.Dot(rightProjectedOnGround, velProjectedOnBoard.normalized) > 0f)
                {
                    iRightways = true;
                }
                else
                {
                    iLeftways = true;
                }
            }
            else if (Mathf.Abs(Vector3.Dot(forwardProjectedOnGround, velProjectedOnBoard.normalized)) < sidewaysSkid)
            {
                if (Vector3.Dot(rightProjectedOnGround, velProjectedOnBoard.normalized) > 0f)
                {
                    iSoftRightways = true;
                }
                else
                {
                    iSoftLeftways = true;
                }
            }
        }

        // Any positive world y velocity counts as upward.
        if (velocity.y > 0)
        {
            iUpward = true;
        }

        // Component senses run after the flags above are set, and the base class runs last.
        riding.UpdateSenses();
        grinding.UpdateSenses();
        jumping.UpdateSenses();

        base.UpdateSenses();
    }

    /// <summary>
    /// Returns null for an empty list or an index past the end, otherwise the trick at
    /// trickListIndex, without advancing.
    /// </summary>
    public TrickEntry GetNextTrick()
    {
        if (trickListIndex >= trickList.Count)
        {
            return null;
        }

        return trickList[trickListIndex];
    }

    /// <summary>
    /// Setting a trick, or null, resets its event index, clip name and rotation so nothing carries
    /// over.
    /// </summary>
    public void SetActiveTrick(TrickEntry trick)
    {
        activeTrick = trick;

        trickEventIndex = 0;
        trickClipName = string.Empty;
		trickRotation = 0;
    }

    /// <summary>
    /// Chooses the trick clip and signed rotation at launch from the active trick, whether the
    /// launch succeeded, and how much air time remains. Replay riders skip it because their clips
    /// come from recorded data. With premature set, a launched spinnable trick keeps its full
    /// maxRotation instead of the air-time estimate.
    /// </summary>
    public void DetermineSpinAtLaunch(bool launched, bool premature = false)
    {
        //Don't want this to be determined from the replay render this is the player's input
        if (replay.runningFromReplay)
        {
            return;
        }

        TrickEntry trick = activeTrick;

        if (trick == null)
        {
            return;
        }

        // NONE means the trick has no spin or flip, so rotation stays 0 and only the clip changes;
        // a skier riding fakey gets a fixed backward-jump clip on a missed launch and is turned
        // around on a good one.
        if (trick.launchDirection == Direction.NONE)
        {
            // Tuning - no spins
            trickRotation = 0;

            if(isSkier && fakey)
            {
                if (!launched)
                {
                    trickClipName = "TELLALIX2_BackwardsBasicJump";
                }
                else
                {
                    trickClipName = trick.animMasterName;
                    JumpBackwardsLikeBoss();
                }
            }
            else
            {
                if (!launched)
                {
                    trickClipName = trick.missedLaunchName;
                }
                else
                {
                    trickClipName = trick.animMasterName;
                }
            }
        }
        else
        {
            // Tuning - yes spin
            if (!launched)
            {
                // A missed launch of a spinnable trick uses the missed-launch clip with no
                // rotation.
                trickRotation = 0;

                trickClipName = activeTrick.missedLaunchName;
            }
            else
            {
                // A fakey skier is turned 180 degrees before the spin is worked out.
                if(isSkier && fakey)
                {
                    JumpBackwardsLikeBoss();
                }

                // Starts from the full rotation, which is kept when premature is set.
                trickRotation = trick.maxRotation;

                if (!premature)
                {
                    // Remaining air: expected airTime minus time already in the air, plus the real
                    // time since launch input once the jump button was released.
                    float delta = jumping.airTime - timeInAir;

                    if (iJumpReleased)
                    {
                        delta += (Time.realtimeSinceStartup - input.launchTime);
                    }

                    // Seconds per full rotation for this rider: with min 0.5, max 1.0 and spin
                    // lerp 0.5, time is 0.75.
                    float time = spin360OrFlipMinTime + (spin360OrFlipMaxTime - spin360OrFlipMinTime) * actorStats.GetSpinLerp();
                    // test counts the half-turns that fit in the remaining air: 1.2 s over 0.375 s
                    // per half-turn gives 3.2, which is 576 degrees.
                    float test = delta / (time / 2.0f);

                    // Spin-only: whole half-turns up to the trick's maximum, with anything under
                    // 360 dropped. With maxRotation 720 and test 3.2, 576 < 720, so the result is
                    // 3 * 180 = 540.
                    if (trick.launchDirection == Direction.SPIN)  // If it can be spun by cannot be flipped:
                    {
                        if (test * 180.0f >= Mathf.Abs(trick.maxRotation))
                        {
                            trickRotation = trick.maxRotation;
                        }
                        else
                        {
                            trickRotation = (int)(test) * 180;
                        }

                        if (trickRotation < 360)
                        {
                            trickRotation = 0;      // should have gotten missedLaunch clip anyway
                        }
                    }
                    else if (trick.launchDirection == Direction.FLIP) // If it can be flipped but not spun:
                    {
                        // Flip-only: whole 360s; test 3.2 gives (int)1.6 * 360 = 360 unless 576
                        // already reaches maxRotation.
                        if (test * 180.0f >= Mathf.Abs(trick.maxRotation))
                        {
                            trickRotation = trick.maxRotation;
                        }
                        else
                        {
                            trickRotation = (int)(test / 2) * 360;
                        }
                    }
                    else                                                // Can do both spin and flips
                    {
                        // Spin-and-flip tricks: a maxRotation ending in a half turn (540 % 360 ==
                        // 180) keeps a 180 on top of whole 360s, and other maxima keep an extra
                        // 360.
                        bool flipYo = trick.maxRotation % 360 == 180;

                        trickRotation = (int)(test / 2) * 360;

                        if (flipYo)
                        {
                            // For 540 the threshold is 360: test 3.2 (576) reaches it and takes
                            // 540, while test 1.5 (270) gives 0 * 360 + 180 = 180, which the check
                            // below then clears.
                            int noSpins = Mathf.Abs(trick.maxRotation) - 180;

                            if (test * 180.0f >= noSpins)
                            {
                                trickRotation = trick.maxRotation;
                            }
                            else
                            {
                                trickRotation = (int)(test / 2) * 360;
                                trickRotation += 180;
                            }
                        }
                        else
                        {
                            // For 720 the threshold is also 360; below it the result is whole 360s
                            // plus 360.
                            int noFlips = Mathf.Abs(trick.maxRotation) - 360;

                            if (test * 180.0f >= noFlips)
                            {
                                trickRotation = trick.maxRotation;
                            }
                            else
                            {
                                trickRotation = (int)(test / 2) * 360;
                                trickRotation += 360;
                            }
                        }

                        // Combined tricks need at least 540 to count.
                        if (trickRotation < 540)
                        {
                            trickRotation = 0;      // should have gotten missedLaunch clip anyway
                        }
                    }

                    // The result is multiplied by the sign of the trick's maxRotation.
                    trickRotation *= (int)Mathf.Sign(trick.maxRotation);
                }

                // Zero rotation falls back to the missed-launch clip; otherwise the clip is
                // animMasterName followed by the absolute degrees, for example the name plus 540.
                if (trickRotation == 0)
                {
                    trickClipName = trick.missedLaunchName;
                }
                else
                {
                    trickClipName = trick.animMasterName + Mathf.Abs(trickRotation);
                }

            }
        }
    }

    /// <summary>
    /// Turns the skier 180 degrees about its current up: idealRotation, the rider transform and the
    /// board transform rotate together so the late slerp does not pull back. The flag makes repeat
    /// calls do nothing until JumpBackwards clears it.
    /// </summary>
    private void JumpBackwardsLikeBoss()
    {
        if (replay.runningFromReplay)
            return;

        if (trickBackwardsOnSkisLikeABoss)
        {
            return;
        }

        trickBackwardsOnSkisLikeABoss = true;

        GeneratedPlugin.DebugLog("jump backwards like boss");

        Quaternion rotation = Quaternion.AngleAxis(180, myTransform.up);

        idealRotation = rotation * idealRotation;
        myTransform.rotation = rotation * myTransform.rotation;
        board.myTransform.rotation = rotation * board.myTransform.rotation;
    }

    /// <summary>
    /// Same 180-degree turn without the guard; it clears the flag so JumpBackwardsLikeBoss can fire
    /// again.
    /// </summary>
    private void JumpBackwards()
    {
        if (replay.runningFromReplay)
            return;

        trickBackwardsOnSkisLikeABoss = false;

        GeneratedPlugin.DebugLog("jump backwards");

        Quaternion rotation = Quaternion.AngleAxis(180, myTransform.up);

        idealRotation = rotation * idealRotation;
        myTransform.rotation = rotation * myTransform.rotation;
        board.myTransform.rotation = rotation * board.myTransform.rotation;
    }

    /// <summary>
    /// Acts when the trick input state changes to GRAB_MISSED. With no rotation the fixed
    /// basic-jump clip is used; with rotation and a missed-grab name other than the NOGRAB marker,
    /// a positive rotation appends its degrees and a negative one uses the bare name. With the
    /// NOGRAB marker and nonzero rotation, the clip chosen at launch stays.
    /// </summary>
    public void DetermineGrabAnim()
    {
        if (lastTrickInputState != input.trickInputState)
        {
            if (input.trickInputState == TrickInputState.GRAB_MISSED)
            {
                if (trickRotation == 0)
                {
                    trickClipName = "TELLALIX2_BasicJump";
                }
                else
                {
                    if (activeTrick.missedGrabName != "NOGRAB")
                    {
                        if (trickRotation > 0)
                        {
                            trickClipName = activeTrick.missedGrabName + Mathf.Abs(trickRotation);
                        }
                        else
                        {
                            trickClipName = activeTrick.missedGrabName;
                        }
                    }
                }

                if (isSkier && fakey && input.trickInputState != TrickInputState.GRAB_MISSED)
                {
                    JumpBackwards();
                }
            }
        }

        // Stored on every call so the change test compares with the previous call.
        lastTrickInputState = input.trickInputState;
    }

    /// <summary>
    /// Finishes the active trick: advances the trick cursor, scores the trick from base points,
    /// repeats and timing, may start a speed boost, clears the trick and adds the score to the race
    /// total.
    /// </summary>
    public void TrickComplete()
    {
        trickListIndex++;

        // Wrapping past the end bumps trickListLoops, which lowers later scores.
        if (trickListIndex >= trickList.Count)
        {
            trickListIndex = 0;
            trickListLoops++;
        }

        if (activeTrick != null)
        {
            lastTrickScore = activeTrick.points;

            // The repeat cut compounds per loop: 200 points with 0.25 and two loops gives 200 /
            // 1.25^2 = 128.
            lastTrickScore = (int)(lastTrickScore / Mathf.Pow(1.0f + percentReductionForRepeats, trickListLoops));
        }
        else
        {
            // A completion with no active trick is worth a flat 50 before timing.
            lastTrickScore = 50;
        }




        // Timing closeness: 0.5 is perfect and maps to 1, while 0 or 1 map to 0.5; 0.3 gives 0.8.
        float jumpTiming = 1.0f - Mathf.Abs(input.jumpTiming - 0.5f);
        float landTiming = 1.0f - Mathf.Abs(input.landTiming - 0.5f);

        jumpTiming = actorStats.GetTrickPercentMod(jumpTiming);
        landTiming = actorStats.GetTrickPercentMod(landTiming);

        // Timing penalty is (1 - mean of the two modified timings) * score *
        // percentAbilityEffectsBasicTrickScore; modified timings 0.8 and 0.6 with score 128 give
        // 0.3 * 128 * 0.3 = 11.52, truncated to 11 below.
        float points1 = (1.0f - (jumpTiming + landTiming) / 2) * lastTrickScore * percentAbilityEffectsBasicTrickScore;

        // Might move points adjustment code to SkateScoreHud
        float points2 = 0;

        if (activeTrick != null)
        {
            foreach (float f in input.trickTiming)
            {
                // Extra inputs with timing above 0 add percentBonusForPerfectAdditionInput of the
                // score scaled by their modified closeness, 0.05 * 128 * 1.0 = 6.4 when the
                // modifier returns 1.0.
                float test = 1.0f - Mathf.Abs(f - 0.5f);

                if (f > 0)
                    points2 += percentBonusForPerfectAdditionInput * lastTrickScore * actorStats.GetTrickPercentMod(test);
            }
        }

        // Both adjustments are truncated to int separately: 128 - 11 + 6 = 123.
        lastTrickScore = lastTrickScore - (int)points1 + (int)points2;

        // Fake bonus of doing it kook style.
        if (isSkier && fakey) lastTrickScore += 50;

        if (activeTrick != null)
        {
            GeneratedPlugin.DebugLog("Trick Complete " + activeTrick.displayName + " base points " + activeTrick.points + " reproPoints " + lastTrickScore + " jumpTiming " + jumpTiming + " landTiming " + landTiming + " extra from inputs " + points2 + " = " + lastTrickScore);
        }

        // The speed boost needs a good landing with a recorded land timing; the score is capped at
        // maxScoreForTricks and divided by it, so 900 points with a 600 cap gives 1.0.
        if (lState == Loco.LandingGood && input.landTiming > 0)
        {
            riding.StartSpeedBoost(Mathf.Min((float)lastTrickScore, maxScoreForTricks) / maxScoreForTricks);
        }

        // NumTricks marks no trick until the next one begins.
        trickType = TrickType.NumTricks;
        SetActiveTrick(null);

        RaceManager.instance.AddTrickPointsToTotal(lastTrickScore);
    }

    /// <summary>
    /// Maps a timing value to 1, 0.75 or 0.5 by comparing its closeness to 0.5 with the actor's
    /// perfect and great thresholds, so 0.45 is tested as 0.95; negative timings give 0.
    /// </summary>
    private float GetModFromTrickPercent(float percent)
    {
        if (percent < 0f) return 0f;

        percent = 1.0f - Mathf.Abs(percent - 0.5f);

        if (percent > actorStats.GetTrickPercentPerfect())
        {
            return 1;
        }
        else if (percent > actorStats.GetTrickPercentGreat())
        {
            return .75f;
        }
        else
        {
            return .5f;
        }
    }

    /// <summary>
    /// Reports whether the current state continues the previous one: Prelanding in every case, and
    /// Falling and VertAir when switching between each other.
    /// </summary>
    public override bool isThisStateInSetWithLast()
    {
        if (lState == Loco.Prelanding)
        {
            return true;
        }
        if (lState == Loco.Falling && lastState == Loco.VertAir)
        {
            return true;
        }
        if (lState == Loco.VertAir && lastState == Loco.Falling)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs the skater rules for live riders, then, while racing or on the results screen, records
    /// state and trick changes into the replay or, for replay riders, reads state, trick and trick
    /// entry back for the current race time. lastState moves only when lState changed.
    /// </summary>
    public override void UpdateTransitions()
    {
        // Captured before any rule runs; UpdateStates compares lState with it to decide whether
        // exit and enter hooks fire.
        lastFrameLstate = lState;

        if (!replay.runningFromReplay)
        {
            UpdateSkaterTransitions();
        }

        //udate the replay actor
        if (RaceManager.instance.IsRacing() || RaceManager.instance.IsResultsScreen())
        {
            if (!replay.runningFromReplay)
            {
                // Only changes are recorded, keyed by race time.
                if (lState != lastFrameLstate)
                {
                    replay.RecordState(lState, RaceManager.instance.raceTime);
                }
                if (trickType != lastFrameTrick)
                {
                    replay.RecordTrick(trickType, RaceManager.instance.raceTime);
                }

                lastTrickEntry = activeTrick;
            }
            else
            {
                // Replay riders take their state from the recording; UpdateSkaterTransitions does
                // not run for them.
                lState = replay.RenderState(RaceManager.instance.raceTime);
                trickType = replay.RenderTrick(RaceManager.instance.raceTime);

                // This local shadows the field; SetActiveTrick below zeroes the field, and the
                // recorded rotation is used only to build the clip name.
                int trickRotation;
                int trickID = replay.RenderTrickEntry(RaceManager.instance.raceTime, out ghostTrickStatus, out trickRotation);

                // An id of 0 or less clears the active trick for this frame.
                if (trickID > 0)
                {
                    TrickEntry trick = TrickEntry.GetTrickEntry(trickID);

                    if (trick != null)
                    {
                        SetActiveTrick(trick);

                        // Clip choice follows DetermineSpinAtLaunch: no-spin tricks use the master
                        // clip, a positive rotation appends its degrees, and anything else uses
                        // the missed-launch clip.
                        if (trick.launchDirection == Direction.NONE)
                        {
                            trickClipName = trick.animMasterName;
                        }
                        else if (trickRotation > 0)
                        {
                            trickClipName = trick.animMasterName + trickRotation;
                        }
                        else
                        {
                            trickClipName = trick.missedLaunchName;
                        }

                        // A recorded grab miss replaces that with the missed-launch clip.
                        if (ghostTrickStatus == (int)TrickInputState.GRAB_MISSED)
                        {
                            trickClipName = trick.missedLaunchName;
                        }

                        // A recorded grab uses the missed-grab name with its degrees appended when
                        // the rotation is positive and the name is neither the NOGRAB marker nor
                        // the basic-jump clip; every other case falls back to the missed-launch
                        // clip.
                        if (ghostTrickStatus == (int)TrickInputState.GRAB)
                        {
                            trickClipName = trick.missedGrabName;
                            if (trickClipName == "NOGRAB")
                            {
                                trickClipName = trick.missedLaunchName;
                            }
                            else if (trickRotation > 0 && trickClipName != "TELLALIX2_BasicJump")
                            {
                                trickClipName += trickRotation;
                            }
                            else
                            {
                                trickClipName = trick.missedLaunchName;
                            }
                        }
                    }
                }
                else
                {
                    SetActiveTrick(null);
                }
            }
        }

        // Were in a new state, so we are fulling set lastsate after all updates
        if (lastFrameLstate != lState)
        {
            // lastState holds the state before the latest change, which InSharedStateGroup and
            // isThisStateInSetWithLast read.
            lastState = lastFrameLstate;
        }
    }

    
    /// <summary>
    /// Picks the next lState from the sense flags through one if/else-if chain, so earlier branches
    /// win: core start and stop rules first, then bail, grind and air rules, then landings, then
    /// grounded movement, ending in Coasting. Some branches run two checks in a row without else,
    /// and the later assignment then wins. Control flags for animation are rebuilt after the chain.
    /// </summary>
    private void UpdateSkaterTransitions()
    {
        // Per-frame control outputs start false and are set again from the senses after the chain.
        turnLeft = false;
        turnRight = false;
        flipForward = false;
        flipBack = false;
        aerialForward = false;
        aerialBack = false;
        badLanding = false;

        float xRot = 0f;

        if (board != null)
        {
            // Board pitch in degrees after ClampAngle180, compared with ±60 to refuse grinds or
            // force bails when the board is steeply pitched.
            xRot = MathUtil.ClampAngle180(board.myTransform.rotation.eulerAngles.x);
        }

        // End-of-run states suppress bailing and use an aerial drag of 1 instead of 0.001;
        // UpdateLocoState removes aerialDrag * speed² per second, so at 20 m/s that is 400 against
        // 0.4 m/s each second.
        if (lState == Loco.GoldRun || lState == Loco.SilverRun || lState == Loco.BronzeRun || lState == Loco.FailRun)
        {
            iBail = false;
            jumping.aerialDrag = 1f;
            input.touchVelAvg = Vector3.zero;
        }
        else
        {
            jumping.aerialDrag = 0.001f;
        }

        // -------------
        // Core Rules
        // these are rules about starting and ending hasserole
        // ------------
        if (lState == Loco.Gate)
        {
            // Gate holds until racing is set.
            if (racing)
            {
                lState = Loco.StartRun;
            }
        }
        else if (iKick)
        {
            // iKick sends any other state back to Gate and clears itself.
            lState = Loco.Gate;
            iKick = false;
        }
        else if (lState == Loco.Teleport)
        {
            // Teleport lasts one transition pass; its enter hook has already asked RaceManager for
            // the respawn.
            lState = Loco.Coasting;
        }
        else if (iTeleport)
        {
            lState = Loco.Teleport;
        }
        else if (lState == Loco.StartRun)
        {
            // StartRun ends once locoTimer passes its 0.75 s minimum.
            if (locoTimer > locoMinTime)
            {
                lState = Loco.Coasting;
            }
        }
        else if (lState == Loco.Bailing)
        {
            // Bailing ends after its 2 s maximum.
            if (locoTimer > locoMaxTime)
            {
                lState = Loco.Coasting;
            }
        }
        else if (lState == Loco.JumpingOut)
        {
            // JumpingOut goes to PreFalling when its animation loops, or bails on a bail or
            // bounce.
            if (iLocoLooped)
            {
                lState = Loco.PreFalling;
            }
            else if (iBail || iBounce)
            {
                lState = Loco.Bailing;
            }
        }
        else if (lState == Loco.RunningOut)
        {
            // RunningOut ends on animation loop, becomes JumpingOut if airborne with jump held,
            // and bails when the board pitches past 60 degrees, loses wheel contact or a bail is
            // sensed.
            if (iLocoLooped)
            {
                lState = Loco.Coasting;
            }
            else if (iAir && iJumpHeld)
            {
                lState = Loco.JumpingOut;
            }
            else if (Mathf.Abs(xRot) > 60f)
            {
                lState = Loco.Bailing;
            }
            else if (!iWheelCollided)
            {
                lState = Loco.Bailing;
            }
            else if (iBail)
            {
                lState = Loco.Bailing;
            }
        }

        // --------------
        // Trick Rules
        // this is were trick transitions are defined, and include things like grinding and jumping
        // which arn't really as cut and dried as some of the other core transitions
        // --------------
        else if (iBail)
        {
            // A bail wins over every rule below, but not over the core rules above.
            lState = Loco.Bailing;
        }
        else if (lState == Loco.Grinding)
        {
            // Grinds hold for locoMinTime (0.05 s) before a bounce bails or a dismount or lost
            // rail ends them.
            if (locoTimer > locoMinTime && iBounce)
            {
                lState = Loco.Bailing;
            }
            else if (locoTimer > locoMinTime)
            {
                if (iDismount || !iGrind)
                {
                    lState = Loco.Dismounting;
                }
            }
        }
        else if (lState == Loco.Dismounting)
        {
            // Both checks run: once clear of the rail collision, touching ground gives Coasting,
            // but past the 0.25 s minimum the second check overrides with Falling.
            if (!iInternalCollision && !iAir)
            {
                lState = Loco.Coasting;
            }
            if (!iInternalCollision && locoTimer > locoMinTime)
            {
                lState = Loco.Falling;
            }
        }
        else if (lState == Loco.AirBouncing)
        {
            // Both checks run, so ground contact (Coasting) overrides the timeout to Falling.
            if (locoTimer > locoMinTime)
            {
                lState = Loco.Falling;
            }

            if (!iAir)
            {
                lState = Loco.Coasting;
            }
        }
        else if (iGrind && Mathf.Abs(xRot) < 60f)
        {
            // Grind contact with the board pitched under 60 degrees takes priority over the jump
            // and air rules below.
            lState = Loco.Grinding;
        }
        else if (lState == Loco.Ollie || lState == Loco.Nollie)
        {
            // Ollie priority: bounce, landing, wheel contact after the minimum time, grind after
            // the maximum time, grind when not flipping and pitch is low, then front-wheel contact
            // after the maximum time.
            if (iBounce)
            {
                lState = Loco.AirBouncing;
            }
            else if (!iAir)
            {
                lState = LandOrBail();
            }
            else if (iWheelCollided && locoTimer > locoMinTime)
            {
                // A rotation ending in a half turn (180, 540) lands switched, so fakey flips; C# %
                // keeps the sign, so -180 % 360 is -180 and does not match.
                if (trickRotation % 360 == 180)
                { // go falling
                    AirTurnAround();
                }
                lState = LandOrBail();
            }
            else if (iGrind && locoMaxTime < locoTimer)
            {
                lState = Loco.Grinding;
            }
            else if (iGrind && Mathf.Abs(xRot) < 60f && !iFlipTrick)
            {
                lState = Loco.Grinding;
            }
            else if (iFrontWheelCollide && locoMaxTime < locoTimer)
            {
                lState = LandOrBail();
            }
        }
        else if (lState == Loco.OllieFromGrind || lState == Loco.NollieFromGrind)
        {
            // Grind jumps wait past locoMaxTime for most exits; the separate check after the chain
            // can still force Prelanding when the land cue fired, vertical speed has dropped to
            // the launch speed and the wheels are clear.
            if (iBounce)
            {
                lState = Loco.AirBouncing;
            }
            else if (!iAir && locoMaxTime < locoTimer)
            {
                lState = LandOrBail();
            }
            else if (iLandAhoy && locoMaxTime < locoTimer)
            {
                lState = Loco.Prelanding;
            }
            else if (iGrind && Mathf.Abs(xRot) < 60f && locoMaxTime < locoTimer && !iFlipTrick)
            {
                lState = Loco.Grinding;
            }
            else if (iFrontWheelCollide && locoMaxTime < locoTimer)
            {
                lState = LandOrBail();
            }
            else if (iLocoLooped)
            {
                // TUNING IDEA
                if (iLandTriggered)
                {
                    lState = Loco.Prelanding;
                }
                else
                {
                    lState = Loco.Falling;
                }
            }

            if (iLandTriggered && locoMaxTime < locoTimer && velocity.y <= jumping.jumpLaunchSpeedY && !iWheelCollided)
            {
                lState = Loco.Prelanding;
            }
        }
        else if (lState == Loco.VertSwitchFeet && iLocoLooped)
        {
            // Switching feet on vert returns to VertAir when the animation loops, unless a bounce
            // was sensed.
            if (iBounce)
            {
                lState = Loco.AirBouncing;
            }
            else
            {
                lState = Loco.VertAir;
            }
        }
        else if (lState == Loco.AirSwitchFeet && iLocoLooped)
        {
            lState = Loco.Falling;
        }
        else if (lState == Loco.VertLaunch)			// Tuning
        {
            // VertLaunch: after the minimum time, losing wheel contact means vert air; moving
            // backward switches feet; touching flat ground after the minimum returns to Coasting.
            if (!iWheelCollided && locoTimer > locoMinTime)
            {
                lState = Loco.VertAir;
            }
            else if (iBackward)
            {
                lState = Loco.VertSwitchFeet;
            }
            else if (!iAir && locoTimer > locoMinTime)
            {
                lState = Loco.Coasting;
            }
        }
        else if (lState == Loco.VertAir || lState == Loco.VertSwitchFeet)
        {
            // On vert, wheels touching while not rising decide the landing; a land cue while
            // falling starts VertPrelanding, with the triggered cue ignored during VertSwitchFeet;
            // an up axis within 45 degrees of world vertical turns vert air into plain Falling.
            if (iBounce)
            {
                lState = Loco.AirBouncing;
            }
            else if (iWheelCollided && !iUpward)	// Tuning
            {
                lState = LandOrBail();
            }
            else if ((iLandAhoy || (iLandTriggered && lState != Loco.VertSwitchFeet)) && velocity.y <= 0)
            {
                lState = Loco.VertPrelanding;
            }
            else if (Mathf.Abs(Vector3.Dot(myTransform.up, Vector3.up)) > 0.707f)
            {
                lState = Loco.Falling;
            }
        }
        else if (lState == Loco.Falling || lState == Loco.AirSwitchFeet)
        {
            // Falling: bounce, landing, grind, vert, then Prelanding near the end of a grind jump,
            // within 0.5 s of jumping.airTime.
            if (iBounce)
            {
                lState = Loco.AirBouncing;
            }
            else if (!iAir)
            {
                lState = LandOrBail();
            }
            else if (iGrind && Mathf.Abs(xRot) < 60f)
            {
                lState = Loco.Grinding;
            }
            else if (iVert)
            {
                lState = Loco.VertAir;
            }
            else if (velocity.y <= jumping.jumpLaunchSpeedY && !iWheelCollided && grindJump && timeInAir > jumping.airTime - 0.5f && lState != Loco.AirSwitchFeet)
            {
                lState = Loco.Prelanding;
            }
        }
        else if (lState == Loco.Prelanding || lState == Loco.VertPrelanding)
        {
            // Prelanding: a vert flag on contact turns plain Prelanding back into VertAir,
            // otherwise contact decides the landing; the grind check after the chain can override
            // all of these.
            if (iBounce)
            {
                lState = Loco.AirBouncing;
            }
            else if (iWheelCollided)
            {
                if (iVert && lState != Loco.VertPrelanding)
                {
                    lState = Loco.VertAir;
                }
                else
                {
                    lState = LandOrBail();
                }
            }
            else if (timeInAir < jumping.airTime - 1.0f)
            {
                // Returns to Falling while less than airTime - 1 s has passed in the air, for
                // example 0.8 s into a 2 s jump.
                GeneratedPlugin.DebugLog("Quinn - funny switch back to falling");
                lState = Loco.Falling;
            }

            if (iGrind && Mathf.Abs(xRot) < 60f)
            {
                lState = Loco.Grinding;
            }
        }
        else if (iFail)
        {
            // Result flags are checked fail, gold, silver, bronze, so fail wins when several are
            // set.
            lState = Loco.FailRun;
        }
        else if (iGold)
        {
            lState = Loco.GoldRun;
        }
        else if (iSilver)
        {
            lState = Loco.SilverRun;
        }
        else if (iBronze)
        {
            lState = Loco.BronzeRun;
        }
        else if (iCurbCollide && velocity.magnitude > 3f)
        {
            // Curb contact above 3 m/s pops the board unless it is already crouching for a jump.
            if (lState != Loco.OllieCrouch && lState != Loco.NollieCrouch)
            {
                lState = Loco.CurbPop;
            }
        }

        else if (lState == Loco.LandingGood)
        {
            // After the minimum time, losing wheels means Falling and being airborne means
            // PreFalling.
            if (!iWheelCollided && locoMinTime < locoTimer)
            {
                lState = Loco.Falling;
            }
            else if (iAir && locoMinTime < locoTimer)
            {
                lState = Loco.PreFalling;
            }

            // Exits wait for the animation to allow them; later assignments override earlier ones,
            // and turning or carving needs the landing to be more than 0.5 s old and not slightly
            // backward.
            if (animationComponent.CanExitLanding())
            {
                if (!iStopped && iBackward && locoTimer > 0.5f)
                {
                    lState = Loco.SwitchFeet;
                }
                else if (iLocoLooped)
                {								// It could get hung up here and never loop.
                    lState = Loco.Coasting;
                }

                if (!iSlightlyBackward)
                {
                    if (locoTimer > 0.5f && iLeft && !iStopped && iCarve)
                    {
                        lState = Loco.CarvingLeft;
                    }
                    else if (locoTimer > 0.5f && iRight && !iStopped && iCarve)
                    {
                        lState = Loco.CarvingRight;
                    }
                    else if (locoTimer > 0.5f && iLeft && !iStopped)
                    {
                        lState = Loco.TurningLeft;
                    }
                    else if (locoTimer > 0.5f && iRight && !iStopped)
                    {
                        lState = Loco.TurningRight;
                    }
                    else if (iGrind && Mathf.Abs(xRot) < 60f)
                    {
                        lState = Loco.Grinding;
                    }
                }
            }
        }
        else if (lState == Loco.LandingBad)
        {
            // Marks the frame as a bad landing; the same air exits as a good landing apply, then
            // an animation loop or backward motion ends it.
            badLanding = true;
            if (!iWheelCollided && locoMinTime < locoTimer)
            {
                lState = Loco.Falling;
            }
            else if (iAir && locoMinTime < locoTimer)
            {
                lState = Loco.PreFalling;
            }

            if (iLocoLooped)
            {
                lState = Loco.Coasting;
            }
            else if (!iStopped && iBackward)
            {
                lState = Loco.SwitchFeet;
            }
        }
        else if (lState == Loco.LandingUnknown)
        {
            // A land timing of -2 gives LandingBad at once; -1 gives it once locoTimer passes half
            // the land window minus the launch clip offset, so window 0.6 and clip 0.1 give 0.2 s.
            // A positive timing is checked second and wins.
            if (input.landTiming == -2f || (input.landTiming == -1f && locoTimer > input.landWindowLength / 2f - input.launchClip))
            {
                lState = Loco.LandingBad;
            }
            if (input.landTiming > 0)
            {
                lState = Loco.LandingGood;
            }
        }

        // -------------
        // New Tech and Movement Rules
        // ----------------
        else if (lState == Loco.PreFalling)
        {
            // PreFalling: releasing jump ollies, touching ground coasts, and after 0.05 s without
            // wheels the rider falls or, on vert, goes to VertAir.
            if (iJumpReleased)
            {
                lState = Loco.Ollie;
            }
            else if (!iAir)
            {
                lState = Loco.Coasting;
                // The nested UpdateTransitions reruns the rules from Coasting in the same frame
                // and overwrites lastFrameLstate with Coasting, so UpdateStates then compares the
                // final state with Coasting rather than with PreFalling.
                UpdateTransitions();
            }
            else if (locoTimer > locoMinTime && !iWheelCollided && iVert)
            {
                lState = Loco.VertAir;
            }
            else if (locoTimer > locoMinTime && !iWheelCollided)
            {
                lState = Loco.Falling;
            }
            else if (iGrind && Mathf.Abs(xRot) < 60f)
            {
                lState = Loco.Grinding;
            }
        }
        else if (lState == Loco.VertPreFalling)
        {
            if (locoTimer > locoMinTime && !iWheelCollided && iVert)
            {
                lState = Loco.VertAir;
            }
            else if (!iAir)
            {
                lState = Loco.Coasting;
                // Same nested re-evaluation as in PreFalling.
                UpdateTransitions();
            }
        }
        else if (iGrind && Mathf.Abs(xRot) < 60f)
        {
            lState = Loco.Grinding;
        }
        else if (lState == Loco.ReflectBS || lState == Loco.ReflectFS || lState == Loco.CurbPop)
        {
            // Reflects and curb pops end when their animation loops, with the same nested
            // re-evaluation.
            if (iLocoLooped)
            {
                lState = Loco.Coasting;
                UpdateTransitions();
            }
        }
        else if (lState == Loco.VertLip)			// Tuning
        {
            // VertLip gives up after its 1 s maximum; an ollie is allowed once locoTimer passes
            // the post-release timer plus 0.05 s.
            if (locoTimer > locoMaxTime)
            {
                lState = Loco.VertLipDismount;
            }
            else if (jumping.jumpLaunch && locoTimer > jumping.postReleaseTimer + .05f)
            {
                // The post jump plus a little bit is so we have a little time to ollie 
                //	after doing the fail line and releasing into the ollie.
                //	Otherwise you can never ollie so far after doing the fail
                lState = Loco.Ollie;
            }
        }
        else if (lState == Loco.VertLipDismount)	// Tuning
        {
            if (iLocoLooped)
            {
                lState = Loco.Coasting;
            }
            else if (jumping.jumpLaunch && locoTimer > jumping.postReleaseTimer + .05f)
            {
                lState = Loco.Ollie;
            }
        }
        else if (lState == Loco.Revert)
        {
            // Revert ends when animFlag is set; EnterLocoState clears that flag on each entry.
            if (animFlag)
            {
                lState = Loco.Coasting;		// CAN onlt exit revert if anim is done!
            }
        }
        else if (iAir)						// Tuning
        {
            // Generic airborne, on vert and rising: a fast climb, forward input or a jump launch
            // gives VertLaunch; a board pointing nearly straight up (forward y above 0.9, within
            // about 26 degrees) at a found lip gives VertLip; otherwise VertPreFalling.
            if (iVert && iUpward)
            {
                if (velocity.y > jumping.vertLaunchSpeed || iLeftUp || jumping.jumpLaunch)
                {
                    lState = Loco.VertLaunch;
                }
                else if ((board.myTransform.forward.y > 0.9f) && riding.VertLipFind())
                {
                    lState = Loco.VertLip;
                }
                else
                {
                    lState = Loco.VertPreFalling;
                }
            }
            else if (iVert)
            {
                lState = Loco.VertPreFalling;
            }
            else if (iJumpReleased)
            {
                lState = Loco.Ollie;
            }
            else if (board.isOnRamp)
            {
                // Airborne on a ramp goes straight to Falling; otherwise PreFalling unless a
                // landing spot is sensed.
                lState = Loco.Falling;
            }
            else if (!iLandAhoy)
            {
                lState = Loco.PreFalling;
            }
        }
        else if (riding.wallRideSenseTimer > wallRideSenseTime)
        {
            // A wall ride held past wallRideSenseTime (0.5 s) switches to VertPreFalling.
            lState = Loco.VertPreFalling;
        }
        else if (lState == Loco.ToeBouncing || lState == Loco.ChestBouncing)
        {
            // Bounces end on animation loop or maximum time, switching feet if moving backward.
            if (iLocoLooped || locoTimer > locoMaxTime)
            {
                if (!iStopped && iBackward)
                {
                    lState = Loco.SwitchFeet;
                }
                else
                {
                    lState = Loco.Coasting;
                }
            }
        }
        else if (iBounce && iChestBounce)
        {
            lState = Loco.ChestBouncing;
        }
        else if (iBounce && lState != Loco.CurbPop && !iPipeDown && !iPipeUp && !board.isOnRamp)
        {
            // Toe bounces are skipped during curb pops, on pipes and on ramps.
            lState = Loco.ToeBouncing;
        }
        else if (iReflectBS)
        {
            lState = Loco.ReflectBS;
        }
        else if (iReflectFS)
        {
            lState = Loco.ReflectFS;
        }
        else if (iJumpReleased && !board.isOnRamp)
        {											// Tuning
            // Jump release ollies from the ground except on a ramp; a pending jump launch with the
            // button up ollies as well.
            lState = Loco.Ollie;
        }
        else if (jumping.jumpLaunch && !iJumpHeld)
        {
            lState = Loco.Ollie;
        }
        else if (iRevert)
        {
            lState = Loco.Revert;
        }
        else if (lState == Loco.PowerCarvingLeft)	// Tuning
        {
            // Power carves drop to a normal carve once iLeftDown or the matching steer is
            // released, the rider stops, the animation loops or sliding is no longer allowed.
            if (!iLeftDown || !iLeft || iStopped || iLocoLooped || !iCanSlide)
            {
                lState = Loco.CarvingLeft;
            }
        }
        else if (lState == Loco.PowerCarvingRight)
        {
            if (!iLeftDown || !iRight || iStopped || iLocoLooped || !iCanSlide)
            {
                lState = Loco.CarvingRight;
            }
        }
        else if (lState == Loco.PowerCarvingLeftPost)
        {
            if (!iLeftDown || !iLeft || iStopped || iLocoLooped || !iCanSlide)
            {
                lState = Loco.Coasting;
            }
        }
        else if (lState == Loco.PowerCarvingRightPost)
        {
            if (!iLeftDown || !iRight || iStopped || iLocoLooped || !iCanSlide)
            {
                lState = Loco.Coasting;
            }
        }
        else if (lState == Loco.Braking)
        {
            // Releasing the brake coasts when still moving or on vert, otherwise chats; holding it
            // chats once stopped on flat ground.
            if (!iLeftDown)
            {	// braking doesn't depend on iStopped
                if (!iStopped || iVert)
                {	// Can't brake near stop on slopes
                    lState = Loco.Coasting;	// Tuning
                }
                else
                {
                    lState = Loco.Chatting;	// Tuning
                }
            }
            else
            {
                if (iStopped && !iVert)
                {
                    lState = Loco.Chatting;	// Tuning
                }
            }
        }
        else if (lState == Loco.SwitchFeet)			// Tuning
        {
            // SwitchFeet holds until its animation loops.
            if (iLocoLooped)
            {
                lState = Loco.Coasting;
            }
            // don't add things like going faster or slower in here
            // it causes way too many race conditions
        }
        else if (!iStopped && iBackward && !board.isOnRamp)
        {
            // Moving backward off a ramp enters SwitchFeet, whose enter hook calls TurnAround.
            lState = Loco.SwitchFeet;					// Tuning
        }
        else if (lState == Loco.OllieCrouch)		// Explicit
        {
            // Both checks run: a jump launch after the post-release delay ollies unless at a lip
            // approach, and with no launch and the button up the crouch ends in Coasting.
            if (!iLipApproach && jumping.jumpLaunch && locoTimer > jumping.postReleaseTimer + .05f)
            {
                // The post jump plus a little bit is so we have a little time to
                // get into the jump
                lState = Loco.Ollie;
            }
            if (!jumping.jumpLaunch && locoTimer > jumping.postReleaseTimer + .05f && !iJumpHeld)
            {
                lState = Loco.Coasting;
            }
        }
        else if (lState == Loco.Gliding)			// Tuning
        {
            // Gliding: jump crouches, steering carves or turns, and letting go of forward input
            // returns to Coasting.
            if (iJumpHeld)
            {
                lState = Loco.OllieCrouch;
            }
            else if (iLeft && iCarve)
            {
                lState = Loco.CarvingLeft;
            }
            else if (iRight && iCarve)
            {
                lState = Loco.CarvingRight;
            }
            else if (iLeft)
            {
                lState = Loco.TurningLeft;
            }
            else if (iRight)
            {
                lState = Loco.TurningRight;
            }
            else if (!iLeftUp)
            {		// This is extremely important to
                lState = Loco.Coasting;		// exit you left_up status
            }
        }
        else if (lState == Loco.Coasting)			// Tuning
        {
            // Coasting: jump crouches, forward input alone glides, steering carves or turns,
            // otherwise it stays Coasting.
            if (iJumpHeld)
            {
                lState = Loco.OllieCrouch;
            }
            else if (iLeftUp && !iLeft && !iRight)
            {
                lState = Loco.Gliding;
            }
            else if (iLeft && iCarve)
            {
                lState = Loco.CarvingLeft;
            }
            else if (iRight && iCarve)
            {
                lState = Loco.CarvingRight;
            }
            else if (iLeft)
            {
                lState = Loco.TurningLeft;
            }
            else if (iRight)
            {
                lState = Loco.TurningRight;
            }
            else
            {
                lState = Loco.Coasting;
            }
        }
        else if (iLeft && !iRight && !iStopped && iLeftDown)
        {					// Tuning
            // Fallback steering for other states: held down input or the carve flag carves, plain
            // steering turns, and left with right together steers neither way.
            lState = Loco.CarvingLeft;
        }
        else if (iRight && !iLeft && !iStopped && iLeftDown)
        {
            lState = Loco.CarvingRight;
        }
        else if (iLeft && !iRight && !iStopped && iCarve)
        {
            lState = Loco.CarvingLeft;
        }
        else if (iRight && !iLeft && !iStopped && iCarve)
        {
            lState = Loco.CarvingRight;
        }
        else if (iLeft && !iRight && !iStopped)
        {
            lState = Loco.TurningLeft;
        }
        else if (iRight && !iLeft && !iStopped)
        {
            lState = Loco.TurningRight;
        }
        else if (iStopped && iJumpHeld && !animationComponent.IsDownHillLandPlaying())
        {
            // Stopped with jump held crouches unless the downhill landing animation is playing.
            lState = Loco.OllieCrouch;
        }
        else
        {
            // Anything left over coasts.
            lState = Loco.Coasting;
        }

        // Control flags for animation and turning come from the senses whatever state was chosen.
        if (iLeft && !iRight)
        {
            turnLeft = true;
        }
        if (iRight && !iLeft)
        {
            turnRight = true;
        }
        if (iLeftUp)
        {
            pressingForward = true;
        }
        else
        {
            pressingForward = false;
        }
        if (iFlipForward)
        {
            flipForward = true;
        }
        if (iFlipBack)
        {
            flipBack = true;
        }
        if (iAerialForward)
        {
            aerialForward = true;
        }
        if (iAerialBack)
        {
            aerialBack = true;
        }
        if (iLandAhoy)
        {
            landAhoy = true;
        }
        else
        {
            landAhoy = false;
        }
        airBorne = iAir;
    }

    /// <summary>
    /// Classifies a touchdown by impact speed into the ground, -dot(velocity, ground normal). Under
    /// 1 m/s the rider coasts; above maxLanding (200, or 40 on rock) the rider bails; otherwise a
    /// land cue or a jump not from a ramp is a good landing, a land timing of -2 is bad, and the
    /// rest stays Unknown for the timing rules. Velocity (0, -15, 10) on flat ground gives 15, a
    /// landing that those later checks decide.
    /// </summary>
    private Loco LandOrBail()
    {
        // Modify maxLanding.
        float maxLanding = 200f;

        // Rock cuts the tolerated impact to a fifth.
        if (board.GetGroundTerrain() == TerrainType.Rock)
        {
            maxLanding /= 5;
        }

        float dot = Vector3.Dot(velocity, board.groundNormal);

        // This is a good landing 
        if (-dot < 1f)
        {
            return Loco.Coasting;
        }

        // Nope, splat.
        if (-dot > maxLanding)
        {
            GeneratedPlugin.DebugLog("splat impact " + dot + " maxLanding " + maxLanding + " vel " + velocity + " board normal " + board.groundNormal);
            return Loco.Bailing;
        }

        if (iLandTriggered || !jumping.jumpFromRamp)
        {
            return Loco.LandingGood;
        }

        if (input.landTiming == -2f)
        {
            return Loco.LandingBad;
        }

        return Loco.LandingUnknown;
    }

    /// <summary>
    /// Builds the state table. Each listed state gets an SkState made from a flag word whose bits
    /// SkState interprets; NollieCrouch and VertJumpPrep get no entry, so while in them
    /// currentState is null, groundSnapping reads false and sNoGood true.
    /// </summary>
    private void InitializeStates()
    {
        state = new SkState[(int)Loco.NUM_STATES];

        state[(int)Loco.Falling] = new SkState(16384);
        state[(int)Loco.VertAir] = new SkState(17088);
        state[(int)Loco.AirSwitchFeet] = new SkState(16396);
        state[(int)Loco.VertSwitchFeet] = new SkState(128);

        state[(int)Loco.Idling] = new SkState(66);
        state[(int)Loco.Gliding] = new SkState(2);
        state[(int)Loco.Coasting] = new SkState(2);
        state[(int)Loco.TurningLeft] = new SkState(2);
        state[(int)Loco.TurningRight] = new SkState(2);
        state[(int)Loco.CarvingLeft] = new SkState(2);
        state[(int)Loco.CarvingRight] = new SkState(2);
        state[(int)Loco.Revert] = new SkState(2);

        state[(int)Loco.PowerCarvingLeft] = new SkState(2);
        state[(int)Loco.PowerCarvingRight] = new SkState(2);
        state[(int)Loco.PowerCarvingLeftPost] = new SkState(2);
        state[(int)Loco.PowerCarvingRightPost] = new SkState(2);

        state[(int)Loco.SwitchFeet] = new SkState(2);
        state[(int)Loco.Braking] = new SkState(2);
        state[(int)Loco.Chatting] = new SkState(16416);
        state[(int)Loco.Gate] = new SkState(1026);
        state[(int)Loco.StartRun] = new SkState(2);

        state[(int)Loco.RunningOut] = new SkState(114688);
        state[(int)Loco.JumpingOut] = new SkState(81920);

        state[(int)Loco.Prelanding] = new SkState(64);
        state[(int)Loco.VertPrelanding] = new SkState(64);
        state[(int)Loco.LandingUnknown] = new SkState(66);
        state[(int)Loco.LandingGood] = new SkState(66);
        state[(int)Loco.LandingBad] = new SkState(66);
        state[(int)Loco.Bailing] = new SkState(81920);

        state[(int)Loco.ToeBouncing] = new SkState(2);
        state[(int)Loco.ChestBouncing] = new SkState(2);
        state[(int)Loco.AirBouncing] = new SkState(0);

        state[(int)Loco.OllieFromGrind] = new SkState(2560);
        state[(int)Loco.NollieFromGrind] = new SkState(2560);
        state[(int)Loco.Ollie] = new SkState(16396);
        state[(int)Loco.Nollie] = new SkState(12);

        state[(int)Loco.PreFalling] = new SkState(8704);
        state[(int)Loco.VertPreFalling] = new SkState(8704);

        state[(int)Loco.ReflectBS] = new SkState(2);
        state[(int)Loco.ReflectFS] = new SkState(2);
        state[(int)Loco.CurbPop] = new SkState(32);

        state[(int)Loco.Grinding] = new SkState(3589);
        state[(int)Loco.Dismounting] = new SkState(2560);

        state[(int)Loco.DoubleGrabCrouch] = new SkState(2);
        state[(int)Loco.FSGrabCrouch] = new SkState(2);
        state[(int)Loco.BSGrabCrouch] = new SkState(2);
        state[(int)Loco.OllieCrouch] = new SkState(2);

        state[(int)Loco.VertLip] = new SkState(644);
        state[(int)Loco.VertLipDismount] = new SkState(64);
        state[(int)Loco.VertLaunch] = new SkState(10888);

        state[(int)Loco.StandTurningLeft] = new SkState(2);
        state[(int)Loco.StandTurningRight] = new SkState(2);

        state[(int)Loco.SkidLeft] = new SkState(2);
        state[(int)Loco.SkidRight] = new SkState(2);

        state[(int)Loco.ManualNose] = new SkState(20482);
        state[(int)Loco.ManualHeel] = new SkState(16418);
        state[(int)Loco.ManualOutro] = new SkState(66);

        state[(int)Loco.FailRun] = new SkState(17410);
        state[(int)Loco.GoldRun] = new SkState(17410);
        state[(int)Loco.SilverRun] = new SkState(1024);
        state[(int)Loco.BronzeRun] = new SkState(17410);

        state[(int)Loco.Teleport] = new SkState(0);

        // currentState follows the current lState; EnterLocoState keeps it in step afterwards.
        currentState = state[(int)lState];
    }

    #region UpdateStates
    // The stateProcessed flag is used to eliminate a race condition.  Specifically,
    // if several states get run one after another in a frame they might both 
    // fall out due to a state change, each one running the end of their state.
    // This flag prevents that as an emergency HACK.
    public override bool UpdateStates()
    {
        // True when a state change ran the exit and enter hooks this frame.
        bool stateProcessed = false;

        if (lState != lastFrameLstate)
        {
            // Exit runs for lastFrameLstate before the new state's enter hook, so the old state's
            // cleanup happens first.
            ExitLocoState();
            EnterLocoState();
			
			// Stop tweaks from aborting.
			if (lState == Loco.Falling || lState == Loco.VertAir)
			{
				// go to update loco state anyway
				if (lastFrameLstate == Loco.Falling || lastFrameLstate == Loco.VertAir)
				{
					// Falling and VertAir swap without running UpdateLocoState this frame and
					// report no processed state.
					return false;
				}
			}
			
			
            stateProcessed = true;
        }

        // Apart from that swap, runs whether or not the state changed, so a newly entered state
        // also updates on its first frame.
        UpdateLocoState();

        return stateProcessed;
    }
    
    /// <summary>
    /// Keeps locoTimer running when switching between turning and carving on the same side, so
    /// TurningLeft to CarvingLeft keeps it while TurningLeft to CarvingRight resets it. It reads
    /// lastState, which UpdateTransitions sets before EnterLocoState runs.
    /// </summary>
    private bool InSharedStateGroup()
    {
        // Hack since none of the recorded tricks and tweeks are maped indescently we need to add this for skaterAnim
        switch (lastState)
        {
            case Loco.TurningLeft:
            case Loco.CarvingLeft:
                switch (lState)
                {
                    case Loco.TurningLeft:
                    case Loco.CarvingLeft:
                        return true;
                    default:
                        break;
                }
                break;

            case Loco.TurningRight:
            case Loco.CarvingRight:
                switch (lState)
                {
                    case Loco.TurningRight:
                    case Loco.CarvingRight:
                        return true;
                    default:
                        break;
                }
                break;
        }

        return false;
    }

    private void EnterLocoState()
    {
        // Facing mode goes back to the default on every entry.
        riding.currentfacingMode = riding.defaultFacingMode;

        currentState = state[(int)lState];

        // Min and max times start at 0 for states the switch below does not list.
        locoMinTime = 0f;
        locoMaxTime = 0f;

        if (!InSharedStateGroup())
        {
            locoTimer = 0f;
        }
            
        animFlag = false;
        interpBoardRot = false;

        // killGrinding is cleared when the new state snaps to the ground.
        if (groundSnapping)
        {
            killGrinding = false;
        }

        // Actual State Constants
        switch (lState)
        {                   // Tuning: All StartRun States
            // This switch sets the listed states' minimum and maximum times in seconds; the next
            // one calls the component enter hook.
            case Loco.StartRun:
                EnterLocoParams(.75f, 0f);
                break;

            case Loco.PreFalling:
                EnterLocoParams(.05f, 0f);
                break;

            case Loco.VertPreFalling:
                EnterLocoParams(.05f, 0f);
                break;

            case Loco.Falling:
                EnterLocoParams(.4f, 0f);
                break;

            case Loco.Prelanding:
                EnterLocoParams(0f, .25f);
                break;

            case Loco.VertPrelanding:
                EnterLocoParams(0f, .25f);
                break;

            case Loco.LandingGood:
                EnterLocoParams(.25f, .25f);
                break;

            case Loco.LandingUnknown:
                EnterLocoParams(.25f, .25f);
                break;

            case Loco.LandingBad:
                // The bad-landing hold shrinks with stability: reduction 0.75, stability lerp 0.5
                // and a 2 s LandingSquirrely clip give (1 - 0.375) * 2 = 1.25 s.
                EnterLocoParams(.25f, (1f - stabilityMaxReductionInBadLandingTime * actorStats.GetStabilityLerp()) * animationComponent.animStateLookup["LandingSquirrely"].length);
                break;

            case Loco.Grinding:
                EnterLocoParams(.05f, 0f);
                break;

            case Loco.Braking:
                EnterLocoParams(.3f, 0f);
                break;

            case Loco.Chatting:
                EnterLocoParams(.3f, 0f);
                break;

            case Loco.TurningLeft:
                break;

            case Loco.TurningRight:
                break;

            case Loco.CarvingLeft:
                break;

            case Loco.CarvingRight:
                break;
            
            case Loco.PowerCarvingLeft:
                // Power carves take their limits from Riding's slide tuning.
                EnterLocoParams(riding.slideMinTime, riding.slideTurnTime);
                break;
            
            case Loco.PowerCarvingRight:
                EnterLocoParams(riding.slideMinTime, riding.slideTurnTime);
                break;

            case Loco.PowerCarvingLeftPost:
                EnterLocoParams(0f, .3f);
                break;

            case Loco.PowerCarvingRightPost:
                EnterLocoParams(0f, .3f);
                break;

            case Loco.StandTurningLeft:
                EnterLocoParams(.3f, 0);
                break;

            case Loco.StandTurningRight:
                EnterLocoParams(.3f, 0);
                break;

            case Loco.SkidLeft:
                EnterLocoParams(0f, 0f);
                break;

            case Loco.SkidRight:
                EnterLocoParams(0f, 0f);
                break;

            case Loco.FSGrabCrouch:
                EnterLocoParams(.2f, 0f);
                break;

            case Loco.BSGrabCrouch:
                EnterLocoParams(.2f, 0f);
                break;

            case Loco.DoubleGrabCrouch:
                EnterLocoParams(.2f, 0f);
                break;

            case Loco.OllieCrouch:
                EnterLocoParams(.2f, 0f);
                break;

            case Loco.NollieCrouch:
                EnterLocoParams(.2f, 0f);
                break;

            case Loco.OllieFromGrind:
                EnterLocoParams(jumping.ollieMinTime, jumping.ollieMaxTime);
                break;

            case Loco.Ollie:
                EnterLocoParams(jumping.ollieMinTime, jumping.ollieMaxTime);
                break;

            case Loco.CurbPop:
                EnterLocoParams(0f, riding.curbPopTime);
                break;

            case Loco.NollieFromGrind:
                EnterLocoParams(jumping.ollieMinTime, jumping.ollieMaxTime);
                break;

            case Loco.Nollie:
                EnterLocoParams(jumping.ollieMinTime, jumping.ollieMaxTime);
                break;

            case Loco.Bailing:
                EnterLocoParams(0f, 2f);
                break;

            case Loco.RunningOut:
                EnterLocoParams(0f, 0f);
                break;

            case Loco.JumpingOut:
                EnterLocoParams(0f, 0f);
                break;

            case Loco.AirBouncing:
                EnterLocoParams(.1f, 0f);
                break;

            case Loco.ToeBouncing:
                // Same stability factor as LandingBad but in plain seconds: 1 - 0.75 * 1 = 0.25 s
                // at full stability.
                EnterLocoParams(0f, 1f - stabilityMaxReductionInBadLandingTime * actorStats.GetStabilityLerp());
                break;

            case Loco.ChestBouncing:
                EnterLocoParams(0f, bailing.bounceMaxTime);
                break;

            case Loco.Dismounting:
                EnterLocoParams(.25f, .5f);
                break;

            case Loco.VertLaunch:
                EnterLocoParams(.1f, 0f);
                break;
            
            case Loco.VertAir:
                EnterLocoParams(.5f, 0f);
                break;
                
            case Loco.VertLip:
                EnterLocoParams(0f, 1f);
                break;
                
            case Loco.VertLipDismount:
                EnterLocoParams(0f, 1f);
                break;

            case Loco.ManualNose:
                EnterLocoParams(0f, 1f);
                break;

            case Loco.ManualHeel:
                EnterLocoParams(0f, 1f);
                break;

            case Loco.ManualOutro:
                EnterLocoParams(.01f, .2f);
                break;

            case Loco.Gliding:
            EnterLocoParams(0f, 0.2f);
            break;
        }

        // Enter hooks run after the table entry, timers and limits are set, so they see the new
        // state's values.
        switch (lState)
        {
            case Loco.VertPreFalling:
                jumping.VertPreFallEnter();
                break;
                
            case Loco.PreFalling:
                riding.PreFallEnter();
                break;
                
            case Loco.LandingGood:
                jumping.LandingGood();
                break;
                
            case Loco.LandingBad:
                jumping.BadLanding();
                break;
                
            case Loco.LandingUnknown:
                jumping.UnknownLanding();
                break;
                
            case Loco.SkidLeft:
                jumping.BadLanding();
                break;
                
            case Loco.SkidRight:
                jumping.BadLanding();
                break;
                
            case Loco.Grinding:
                grinding.GrindStart();
                break;
                
            case Loco.OllieFromGrind:
                jumping.JumpFromGrind();
                break;
                
            case Loco.Ollie:
                jumping.JumpFromGround();
                break;
                
            case Loco.Falling:
                jumping.FallEnter();
                break;
                
            case Loco.Prelanding:
                jumping.PrelandingEnter();
                break;
                
            case Loco.CurbPop:
                jumping.CurbPopEnter();
                break;
                
            case Loco.Bailing:
                bailing.Bail();
                break;
                
            case Loco.RunningOut:
                bailing.RunOutEnter();
                break;
                
            case Loco.JumpingOut:
                bailing.JumpOutEnter();
                break;
                
            case Loco.ToeBouncing:		// Trap fall through
            case Loco.ChestBouncing:
                bailing.Bounce();
                break;
                
            case Loco.AirBouncing:
                bailing.Bounce();
                break;
                
            case Loco.Dismounting:
                grinding.Dismount();
                break;
                
            case Loco.VertAir:
                jumping.VertAirEnter();
                break;
                
            case Loco.VertLaunch:
                jumping.VertLaunch();
                break;
                
            case Loco.VertLip:
                riding.VertLipEnter();
                break;
                
            case Loco.VertLipDismount:
                riding.VertLipDismountEnter();
                break;
                
            case Loco.VertPrelanding:
                jumping.PrelandingEnter();
                break;
                
            case Loco.AirSwitchFeet:
            case Loco.VertSwitchFeet:
                AirTurnAround();
                break;
                
            case Loco.SwitchFeet:
                TurnAround();
                break;
                
            case Loco.OllieCrouch:
            case Loco.NollieCrouch:
                riding.CrouchEnter();
                break;
                
            case Loco.StandTurningLeft:
            case Loco.StandTurningRight:
                break;
                
            case Loco.Gliding:
				break;

            case Loco.Chatting:
            	// Adds the flag to the Chatting table entry itself; nothing in this class removes
            	// it again.
            	onBackWheels = true;
                break;
                
            case Loco.Coasting:
                riding.CoastEnter();
                break;
                
            case Loco.PowerCarvingLeft:
                riding.PowerCarveEnter();
                break;
                
            case Loco.PowerCarvingRight:
                riding.PowerCarveEnter();
                break;
                
            case Loco.PowerCarvingLeftPost:
                riding.PowerCarvePostEnter();
                break;
                
            case Loco.PowerCarvingRightPost:
                riding.PowerCarvePostEnter();
                break;
                
            case Loco.GoldRun:                //Path to end score
                // End-of-run states call EndRun here and again on each update while in them.
                EndRun();
                break;
                
            case Loco.SilverRun:
                EndRun();
                break;
                
            case Loco.BronzeRun:
                EndRun();
                break;
                
            case Loco.FailRun:
                EndRun();
                break;
                
            case Loco.Revert:
                RevertEnter();
                break;

            case Loco.Teleport:
                // Entering Teleport asks RaceManager to move the rider to the respawn point; the
                // next transition pass leaves for Coasting.
                RaceManager.instance.TeleportToRespawnPoint();
                break;
        }
    }

    /// <summary>
    /// Runs the cleanup hook of the state being left, chosen by lastFrameLstate; states without a
    /// case have no cleanup here.
    /// </summary>
    private void ExitLocoState()
    {
        switch (lastFrameLstate)
        {
            case Loco.Grinding:
                grinding.GrindExit();
                break;

            case Loco.FSGrabCrouch:
            case Loco.BSGrabCrouch:
            case Loco.DoubleGrabCrouch:
            case Loco.OllieCrouch:
            case Loco.NollieCrouch:
                riding.CrouchExit();
                break;

            case Loco.VertLip:
                riding.VertLipExit();
                break;

            case Loco.Bailing:
                bailing.Recover();
                break;

            case Loco.RunningOut:
                bailing.RunOutExit();
                break;

            case Loco.JumpingOut:
                bailing.JumpOutExit();
                break;

            case Loco.Falling:
                jumping.FallingExit();
                break;

            case Loco.VertAir:
                jumping.VertAirExit();
                break;

            case Loco.VertLaunch:
                jumping.VertLaunchExit();
                break;

            case Loco.Ollie:
            case Loco.Nollie:
            case Loco.OllieFromGrind:
            case Loco.NollieFromGrind:
                jumping.OllieExit();
                break;

            case Loco.Chatting:
                ChatExit();
                break;

            case Loco.Dismounting:
                grinding.DismountExit();
                break;

            case Loco.LandingGood:
                jumping.LandingGoodExit();
                break;

            case Loco.LandingBad:
                jumping.LandingBadExit();
                break;

            case Loco.VertPrelanding:
                jumping.VertPrelandingExit();
                break;

            case Loco.ManualHeel:
                riding.ManualExit();
                break;

            case Loco.ManualNose:
                riding.ManualExit();
                break;

            // This hold it turned off we don't wannt to end inptu override while this is held
            case Loco.PowerCarvingLeft:
            case Loco.PowerCarvingRight:
                riding.PowerCarveExit();
                break;

            case Loco.PowerCarvingLeftPost:
            case Loco.PowerCarvingRightPost:
                riding.PowerCarvePostExit();
                break;

            case Loco.Coasting:
                riding.CoastExit();
                break;

            case Loco.GoldRun:
                // Leaving an end-of-run state raises input enable once through EndEndRun.
                EndEndRun();
                break;

            case Loco.SilverRun:
                EndEndRun();
                break;

            case Loco.BronzeRun:
                EndEndRun();
                break;

            case Loco.FailRun:
                EndEndRun();
                break;

            case Loco.StartRun:
                // Leaving StartRun lowers skin quality for ghost replays.
                StartRunExit();
                break;
            case Loco.Revert:
                // Leaving Revert applies the heading lock one last time.
                RevertUpdate();
                break;
        }
    }

    /// <summary>
    /// Per-frame update of the current state: counts down crouch and pump timers, sets acceleration
    /// and facing speed through UpdateLocoParams, runs the state's component update, chooses which
    /// component turns the rider, applies air drag, flags slope changes and advances locoTimer.
    /// </summary>
    private void UpdateLocoState()
    {
        // Both timers count down by dT and stop at 0.
        postCrouchTimer = Mathf.Max(0, postCrouchTimer - dT);
        postPumpTimer = Mathf.Max(0, postPumpTimer - dT);

        // Cleared each frame; in this method only the carving states set it, to -1 or 1.
        idealTurn = 0f;


        switch (lState)
        {                                               // Really, these are roughly the same state
            case Loco.Idling:
                UpdateLocoParams(riding.glideAccel, riding.idleTurnSpeed);
                break;

            case Loco.OllieCrouch:
                UpdateLocoParams(riding.glideAccel, riding.carveTurnSpeed);
                break;

            case Loco.TurningLeft:
                // Acceleration blends from glide to carve by carve strength: glide 0.98, carve 0.9
                // and carveValue 0.5 give 0.98 + (0.9 - 0.98) * 0.5 = 0.94.
                UpdateLocoParams(riding.glideAccel + (riding.carveAccel - riding.glideAccel) * Mathf.Abs(input.carveValue), riding.glideTurnSpeed);
                break;

            case Loco.TurningRight:
                UpdateLocoParams(riding.glideAccel + (riding.carveAccel - riding.glideAccel) * Mathf.Abs(input.carveValue), riding.glideTurnSpeed);
                break;

            case Loco.StandTurningLeft:
                UpdateLocoParams(riding.glideAccel, riding.idleTurnSpeed);
                break;

            case Loco.StandTurningRight:
                UpdateLocoParams(riding.glideAccel, riding.idleTurnSpeed);
                break;

            case Loco.CarvingLeft:
                UpdateLocoParams(riding.glideAccel + (riding.carveAccel - riding.glideAccel) * Mathf.Abs(input.carveValue), riding.carveTurnSpeed);
                break;

            case Loco.CarvingRight:
                UpdateLocoParams(riding.glideAccel + (riding.carveAccel - riding.glideAccel) * Mathf.Abs(input.carveValue), riding.carveTurnSpeed);
                break;

            case Loco.SkidLeft:
                UpdateLocoParams(1f, riding.carveTurnSpeed);
                break;

            case Loco.SkidRight:
                UpdateLocoParams(1f, riding.carveTurnSpeed);
                break;

            case Loco.PowerCarvingLeft:
                UpdateLocoParams(1f, riding.powerTurnSpeed);
                break;

            case Loco.PowerCarvingRight:
                UpdateLocoParams(1f, riding.powerTurnSpeed);
                break;

            case Loco.PowerCarvingLeftPost:
                UpdateLocoParams(1f, riding.powerTurnSpeed);
                break;

            case Loco.PowerCarvingRightPost:
                UpdateLocoParams(1f, riding.powerTurnSpeed);
                break;

            // TUNING IDEA
            case Loco.Gliding:
                UpdateLocoParams(riding.glideAccel, riding.glideTurnSpeed);
                break;

            case Loco.Prelanding:
                UpdateLocoParams(1f, 0f);
                break;

            case Loco.VertPrelanding:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.LandingGood:
                // Rotation speed reduced temporarily
                UpdateLocoParams(riding.glideAccel, riding.carveTurnSpeed);
                break;

            case Loco.LandingBad:
                UpdateLocoParams(1f, 0f);
                break;

            case Loco.LandingUnknown:
                UpdateLocoParams(riding.carveAccel, 0f);
                break;

            case Loco.Coasting:
                UpdateLocoParams(riding.glideAccel, riding.glideTurnSpeed);
                break;

            case Loco.SwitchFeet:
                UpdateLocoParams(riding.glideAccel, riding.glideTurnSpeed);
                break;

            case Loco.Braking:
                UpdateLocoParams(1f, riding.glideTurnSpeed);
                break;

            case Loco.Chatting:
                UpdateLocoParams(0f, 0f);
                break;

            case Loco.Grinding:
                UpdateLocoParams(1f, 180f);
                break;

            case Loco.OllieFromGrind:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.NollieFromGrind:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.Ollie:
            case Loco.Nollie:
                UpdateLocoParams(1f, jumping.ollieTurnSpeed);
                break;

            // Bailing skips UpdateLocoParams, so no gravity is added and facing speed is left as
            // it was.
            case Loco.Bailing:
                // Exact same as ollie for seeding, but not exit
                break;

            case Loco.RunningOut:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.JumpingOut:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.CurbPop:
                // Gotta ollie out of the curb. Same params
                UpdateLocoParams(1f, riding.glideTurnSpeed);
                break;

            case Loco.ToeBouncing:
                UpdateLocoParams(riding.coastAccel, riding.glideTurnSpeed);
                break;

            case Loco.ChestBouncing:
                UpdateLocoParams(riding.coastAccel, riding.glideTurnSpeed);
                break;

            case Loco.ReflectBS:
                //									  NOT Ollie. Tuning
                UpdateLocoParams(riding.coastAccel, riding.glideTurnSpeed);
                break;

            case Loco.ReflectFS:
                UpdateLocoParams(riding.coastAccel, riding.glideTurnSpeed);
                break;

            case Loco.PreFalling:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.VertPreFalling:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.Falling:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.AirSwitchFeet:
                UpdateLocoParams(1f, jumping.airTurnSpeed);
                break;

            case Loco.VertSwitchFeet:
                UpdateLocoParams(1f, jumping.vertTurnSpeed);
                break;

            case Loco.Dismounting:
                UpdateLocoParams(1f, 180f);
                break;

            case Loco.VertLaunch:
                UpdateLocoParams(1f, 0f);
                break;

            case Loco.VertAir:
                UpdateLocoParams(1f, jumping.vertTurnSpeed);
                break;

            case Loco.VertLip:
                UpdateLocoParams(1f, 0f);
                break;

            case Loco.VertLipDismount:
                UpdateLocoParams(1f, 0f);
                break;

            case Loco.GoldRun:
                UpdateLocoParams(riding.powerCarveAccel, 0f);
                break;

            case Loco.BronzeRun:
                UpdateLocoParams(riding.powerCarveAccel, 0f);
                break;

            case Loco.FailRun:
                UpdateLocoParams(riding.powerCarveAccel, 0f);
                break;
        }

        // This switch runs the state's behaviour on the owning component.
        switch (lState)
        {
            case Loco.Braking:
                riding.BrakingUpdate();
                break;

            case Loco.Chatting:
                riding.ChatUpdate();
                break;

            case Loco.Idling:
                riding.CoastUpdate();
                break;

            case Loco.Gliding:
                riding.CoastUpdate();
                break;

            case Loco.Coasting:
                riding.CoastUpdate();
                break;

            case Loco.FSGrabCrouch:
                riding.CoastUpdate();
                break;

            case Loco.BSGrabCrouch:
                riding.CoastUpdate();
                break;

            case Loco.DoubleGrabCrouch:
                riding.CoastUpdate();
                break;

            case Loco.StandTurningLeft:
                riding.StandTurnUpdate();
                break;

            case Loco.StandTurningRight:
                riding.StandTurnUpdate();
                break;

            case Loco.PowerCarvingLeft:
                riding.PowerCarveUpdate();
                break;

            case Loco.PowerCarvingRight:
                riding.PowerCarveUpdate();
                break;

            case Loco.PowerCarvingLeftPost:
                riding.PowerCarvePostUpdate();
                break;

            case Loco.PowerCarvingRightPost:
                riding.PowerCarvePostUpdate();
                break;

            case Loco.SkidLeft:
                riding.SkidUpdate();
                break;

            case Loco.SkidRight:
                riding.SkidUpdate();
                break;

            case Loco.CarvingLeft:
                // Carving sets the turn direction here instead of calling a component update.
                idealTurn = -1;
                break;

            case Loco.CarvingRight:
                idealTurn = 1;
                break;

            case Loco.Prelanding:
                jumping.PrelandingUpdate();
                break;

            case Loco.VertPrelanding:
                jumping.PrelandingUpdate();
                break;

            case Loco.Grinding:
                grinding.GrindRail(grindObj);
                break;

            case Loco.Nollie:
                jumping.OllieUpdate();
                break;

            case Loco.NollieFromGrind:
                jumping.OllieUpdate();
                break;

            case Loco.OllieFromGrind:
                jumping.OllieUpdate();
                break;

            case Loco.Ollie:
                jumping.OllieUpdate();
                break;

            case Loco.CurbPop:
                jumping.CurbPopUpdate();
                break;

            case Loco.Bailing:
                // Velocity is handed to the bail component and zeroed on the rider.
                bailing.velocity = velocity;
                velocity = Vector3.zero;
                break;

            case Loco.RunningOut:
                bailing.RunOutUpdate();
                break;

            case Loco.JumpingOut:
                bailing.JumpOutUpdate();
                break;

            case Loco.ToeBouncing:
            case Loco.ChestBouncing:
            case Loco.AirBouncing:
                bailing.BounceUpdate();
                break;

            case Loco.LandingGood:
                riding.LandUpdate();
                break;

            case Loco.LandingBad:
                riding.LandUpdate();
                break;

            case Loco.LandingUnknown:
                riding.LandUpdate();
                break;

            case Loco.PreFalling:
                riding.PrefallingUpdate();
                break;

            case Loco.VertPreFalling:
                riding.VertPrefallingUpdate();
                break;

            case Loco.Falling:
                jumping.FallingUpdate();
                break;

            case Loco.Dismounting:
                grinding.DismountingUpdate();
                break;

            case Loco.VertAir:
                jumping.VertAirUpdate();
                break;

            case Loco.VertSwitchFeet:
                jumping.VertAirUpdate();
                break;

            case Loco.VertLaunch:
                jumping.VertLaunchUpdate();
                break;

            case Loco.VertLip:
                riding.VertLipUpdate();
                break;

            case Loco.OllieCrouch:
            case Loco.NollieCrouch:
                riding.CrouchUpdate();
                break;

            case Loco.ManualOutro:
                riding.ManualOutroUpdate();
                break;

            case Loco.ManualNose:
                riding.ManualUpdate();
                break;

            case Loco.ManualHeel:
                riding.ManualUpdate();
                break;

            case Loco.Gate:
                riding.GateUpdate();
                break;

            case Loco.StartRun:
                riding.StartRunUpdate();
                break;

            case Loco.GoldRun:
                // EndRun repeats on every update in the end-of-run states.
                EndRun();
                break;

            case Loco.SilverRun:
                EndRun();
                break;

            case Loco.BronzeRun:
                EndRun();
                break;

            case Loco.FailRun:
                EndRun();
                break;

            case Loco.Revert:
                RevertUpdate();
                break;
        }

        // Turning goes to Riding when snapping, Jumping in jump states and Grinding on a rail;
        // otherwise the three spin speeds are zeroed.
        if (groundSnapping)
        {
            riding.Turn();
        }
        else if (JumpState(lState))
        {
            jumping.Turn();
        }
        else if (lState == Loco.Grinding)
        {
            grinding.Turn();
        }
        else
        {
            facingSpeed = 0f;
            pitchSpeed = 0f;
            rollSpeed = 0f;
        }

        // Direction is taken before drag, so drag rescales speed along the same direction.
        velNorm = velocity.normalized;

        if (AirState(lState))
        {
            float speed = velocity.magnitude;

            // Quadratic air drag: at 20 m/s with 0.001, drag is 0.4 and one 1/60 s step removes
            // about 0.0067 m/s.
            float drag = jumping.aerialDrag * speed * speed;

            speed -= drag * dT;

            velocity = speed * velNorm;
        }

        // Frame velocity change in the rider's local space; the Vector3 converts to a Vector4 with
        // w 0, so translation is ignored. A local upward change above 1 m/s flags slope out and a
        // downward one flags slope in; this class raises these flags and does not clear them.
        Vector3 diff = myTransform.worldToLocalMatrix * (velocity - oldVelocity);

        if (diff.y > 1f)
        {
            hitSlopeOut = true;
        }
        else if (diff.y < -1f)
        {
            hitSlopeIn = true;
        }        

        if (buPing)
        {
            GeneratedPlugin.DebugLog(currentFrame + " idealRotation "+idealRotation.eulerAngles+" rot "+myTransform.rotation.eulerAngles+" time "+idealRotLerpSpeed);
        }

        // losingRace is cleared at the end of every update.
        losingRace = false;

        // Advanced after the state's work, so a freshly entered state sees 0 on its first update
        // unless the timer was carried over.
        locoTimer += dT;
    }

    private void EnterLocoParams(float min, float max)
    {
        locoMinTime = min;
        locoMaxTime = max;
    }

    /// <summary>
    /// Applies gravity unless the state turns it off, runs skid or deceleration handling for a
    /// decel of 0 or below (Chatting passes 0), and sets facing speed: a held spin uses facing with
    /// the sign taken from iRight, and on the ground facing is used as given; in the air without a
    /// held spin facing speed keeps its last value.
    /// </summary>
    private void UpdateLocoParams(float decel, float facing)
    {
        if (!noGravity)
        {
            UpdateGravity();
        }

        if (decel <= 0.0f)
        {
            if (!board.isOnRamp || !iJumpReleased)
            {
                // Ice or a bad landing skids instead of decelerating along the board.
                if (board.wheelTerrain == TerrainType.Ice || lState == Loco.LandingBad)
                {
                    //Black ice
                    riding.ManageSkid();
                }
                else
                {
                    riding.DecelSkaterAlongBoard(decel);
                }
            }
        }

        if (iSpinHeldThisState)
        {
            if (iRight)
            {
                facingSpeed = facing;
            }
            else
            {
                facingSpeed = -facing;
            }
        }
        else if (!AirState())              //MOving midair?
        {
            facingSpeed = facing;
        }
    }
    #endregion UpdateStates

    /// <summary>
    /// Reruns the transition rules at once and enters the new state if it changed; the old state's
    /// exit hook is not called on this path. TurnAround uses it after flipping the rider.
    /// </summary>
    public void FindNewState()
    {
        Loco oldState = lState;

        UpdateTransitions();

        if (oldState == lState)
        {
            GeneratedPlugin.DebugLog("Hub state did not change");
        }
        else
        {
            EnterLocoState();
        }
    }

    public override void PoolUpdate()
    {
        if (!isInitialized) return;

        // Clears last frame's teleport flag before the base tick, which is told whether this rider
        // is a replay.
        RefreshStatus();
        UpdateTick(replay.runningFromReplay);

        // The speed boost updates after the tick.
        riding.UpdateSpeedBoost();
    }

    /// <summary>
    /// Animation ticks after movement; debug capture follows when enabled.
    /// </summary>
    public override void UpdatePostMove()
    {
        animationComponent.Tick();

        if (debugSkater.enabled)
        {
            debugSkater.StoreDebugAnimationStatesInfo(animationComponent);
        }
    }

    public override void LateTick()
    {
        if (inShopMode) return;

        LateUpdateMine();
    }

    /// <summary>
    /// Late order: UV tiling for fakey, bone mirroring over the animated pose, the late tick, then
    /// the board's post-animation step.
    /// </summary>
    public override void PoolLateUpdate()
    {
        if (!isInitialized) return;

        ActorStats.UpdateUVTiling(fakey);

        FixupBonePositions();

        LateTick();

        board.PostAnim();
    }

    /// <summary>
    /// Decides whether this rider does its board following and rotation this frame. Live riders and
    /// the main replay rider go every frame; other replay riders take turns by frame count, so with
    /// three on the list, the one at index 1 runs when Time.frameCount % 3 == 1.
    /// </summary>
    private bool IsItMyTurn()
    {
        if (!replay.runningFromReplay)
        {
            return true;
        }

        if (RaceManager.instance.replaySkater == this)
        {
            return true;
        }

        bool found = false;

        for (int idx = 0; idx < RaceManager.instance.onReplaySkaters.Count; ++idx)
        {
            Skater skater = RaceManager.instance.onReplaySkaters[idx];

            if (this == skater)
            {
                found = true;
                if (Time.frameCount % RaceManager.instance.onReplaySkaters.Count == idx)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        if (!found)
        {
            GeneratedPlugin.DebugLog("skater updating not in on list?");
        }

        return false;
    }

    /// <summary>
    /// Paths are refreshed for every rider that runs this; only live riders are pushed back in
    /// bounds.
    /// </summary>
    protected override void UpdateTerrainAndPaths()
    {
        FindPaths();

        if (replay != null && replay.runningFromReplay)
        {
            return;
        }

        OOBPush();
    }

    /// <summary>
    /// Late pass: board or off-board terrain following and rotation for riders whose turn it is,
    /// then replay playback or recording, then the camera.
    /// </summary>
    private void LateUpdateMine()
    {
        base.LateTick();

        if (IsItMyTurn())
        {
            if (!offBoard)
            {
                board.Late();
            }
            else
            {
                OffBoardLateTerrainFollowing();
            }
            UpdateLateRotation();
        }

        // On the results screen the time keeps running past the race end by adding the results
        // state time.
        float trueTime = RaceManager.instance.raceTime;

        if (RaceManager.instance.IsResultsScreen())
        {
            trueTime += RaceManager.instance.stateTime;
        }

        if (replay.runningFromReplay)
        {
            if (RaceManager.instance.IsRacing() || RaceManager.instance.IsResultsScreen())
            {
                Vector3 position;
                Quaternion rotation;
                Vector3 velocity;


                float tC;
                replay.RenderTransform(out position, out rotation, out velocity, out tC, out fakey, trueTime);

                // For the first 3 s of the race a replay rider is drawn with a shrinking offset
                // from its recorded position; at 1.5 s, half of initalOffset remains.
                if (RaceManager.instance.raceTime > 3)
                {
                    myTransform.position = position;
                }
                else
                {
                    myTransform.position = position + initalOffset * (3f - RaceManager.instance.raceTime) / 3f;
                }

                myTransform.rotation = rotation;

                this.velocity = velocity;
                riding.turnCommitment = tC;
            }

            board.LateReplay();
        }
        else if (RaceManager.instance.IsRacing() || RaceManager.instance.IsResultsScreen())
        {
            // A move of more than 1000 m (squared distance 1,000,000) since the last move is
            // logged.
            if ((myTransform.position - lastPos).sqrMagnitude > 1000000)
            {
                GeneratedPlugin.DebugLog("position misfire. vel " + velocity);
            }
            replay.RecordTransform(myTransform.position, myTransform.rotation, riding.turnCommitment, fakey, trueTime);
        }

        // The camera late tick runs only when the camera target's grandparent is this rider.
        if (Camera.main != null && Camera.main.GetComponent<SkaterCam>().target != null && Camera.main.GetComponent<SkaterCam>().target.parent != null && Camera.main.GetComponent<SkaterCam>().target.parent.parent == transform)
        {
            Camera.main.GetComponent<SkaterCam>().LateTick();
        }

        // Kept so the next UpdateTransitions records a trick only when it changes.
        lastFrameTrick = trickType;
    }

    /// <summary>
    /// While airborne with a pitch or roll spin, the rotation is left to that spin; otherwise live
    /// riders slerp toward idealRotation. Off a grind, the board bone is snapped to the board after
    /// IK.
    /// </summary>
    private void UpdateLateRotation()
    {
        if ((pitchSpeed != 0f || rollSpeed != 0f) && iAir)
        {
        }
        else if (!replay.runningFromReplay)
        {
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, idealRotation, idealRotLerpSpeed * dT);
        }

        if (!grindingState && !replay.runningFromReplay)
        {
            // Reset the bone to where the skater's girl is.
            //  the board will roll in the animated bone, but this post-IK.
            boardBone.position = board.myTransform.position;
            boardBone.rotation = board.myTransform.rotation;
        }
    }

    public void TurnAround()
    {
        if (replay.runningFromReplay)
        {
            return;
        }

        // Turns 180 degrees about the ideal up axis, applied to idealRotation, the rider and the
        // board together so the slerp does not undo it.
        Quaternion q = Quaternion.AngleAxis(180, idealRotation * Vector3.up);

        idealRotation = q * idealRotation;
        myTransform.rotation = q * myTransform.rotation;
        board.myTransform.rotation = q * board.myTransform.rotation;

        // The state is chosen again at once, then fakey flips.
        FindNewState();

        fakey = !fakey;
    }

    /// <summary>
    /// Flips fakey without rotating anything.
    /// </summary>
    public void AirTurnAround()
    {
        GeneratedPlugin.DebugLog("switching fakey");
        fakey = !fakey; //Kickflip
    }

    /// <summary>
    /// Rotates the rider transform 180 degrees and copies it to idealRotation; the board is not
    /// turned.
    /// </summary>
    public void SkiAirTurnAround()
    {
        if (replay.runningFromReplay)
        {
            return;
        }

        Quaternion q = Quaternion.AngleAxis(180, idealRotation * Vector3.up);
        myTransform.rotation = q * myTransform.rotation;
        idealRotation = myTransform.rotation;

        fakey = !fakey;
    }

    /// <summary>
    /// Moves the rider and its rigidbody by the same step, counting frames and saving lastPos for
    /// the misfire check.
    /// </summary>
    protected override void MoveIt(Vector3 move)
    {
        currentFrame++;
        lastPos = myTransform.position;
        if (move.sqrMagnitude > 1000000)
        {
            GeneratedPlugin.DebugLog("move is way too big " + move + " velocity " + velocity + " dt " + dT);
        }

        if (body != null)
            body.MovePosition(body.position + move);
        myTransform.position += move;
        if (body != null)
            body.position = myTransform.position;
    }

    /// <summary>
    /// Gravity is added unless the rider snaps to ground while in contact; gravity -20 and dT 0.02
    /// add -0.4 to vertical speed.
    /// </summary>
    public void UpdateGravity()
    {
        if (!groundSnapping || !InGroundContact())
        {
            velocity.y += gravity * dT;
        }
    }


    /// <summary>
    /// Copies local positions from another bone hierarchy by matching child names, skipping the
    /// positions of the pelvis and board or ski roots and not descending into the board or ski
    /// roots; the first name match per child is used.
    /// </summary>
    private static void CopyBonePositions(Transform mine, Transform theirs)
    {
        if (mine.name != "SkaterPelvis" && mine.name != "SkaterBoardRoot" && mine.name != "SkaterSkisRoot")
        {
            mine.localPosition = theirs.localPosition;
        }

        if (mine.name != "SkaterBoardRoot" && mine.name != "SkaterSkisRoot")
        {
            for (int i = 0; i < mine.childCount; ++i)
            {
                for (int j = 0; j < theirs.childCount; ++j)
                {
                    if (mine.GetChild(i).name == theirs.GetChild(j).name)
                    {
                        CopyBonePositions(mine.GetChild(i), theirs.GetChild(j));
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirrors a rotation across the plane named by FlipAxis by keeping the axis component normal
    /// to the plane and negating the two in it, with the angle unchanged: 30 degrees about (0, 1,
    /// 0) mirrored across YZ becomes 30 degrees about (0, -1, 0).
    /// </summary>
    public static Quaternion MirrorRotation(Quaternion rot, FlipAxis rotationMirrorAxis)
    {
        Vector3 mirrorAxis = new Vector3();
        mirrorAxis.x = rotationMirrorAxis == FlipAxis.YZ ? 1 : -1;
        mirrorAxis.y = rotationMirrorAxis == FlipAxis.XZ ? 1 : -1;
        mirrorAxis.z = rotationMirrorAxis == FlipAxis.XY ? 1 : -1;

        // Get axis angle
        float angle;
        Vector3 axis;
        rot.ToAngleAxis(out angle, out axis);

        axis = Vector3.Scale(axis, mirrorAxis);

        return ( Quaternion.AngleAxis(angle, axis) );
    }

    /// <summary>
    /// Negates the position component normal to the plane: (1, 2, 3) across YZ becomes (-1, 2, 3).
    /// </summary>
    public static Vector3 MirrorPosition(Vector3 pos, FlipAxis positionMirrorAxis)
    {
        Vector3 mirrorAxis = new Vector3();
        mirrorAxis.x = positionMirrorAxis == FlipAxis.YZ ? -1 : 1;
        mirrorAxis.y = positionMirrorAxis == FlipAxis.XZ ? -1 : 1;
        mirrorAxis.z = positionMirrorAxis == FlipAxis.XY ? -1 : 1;

        return Vector3.Scale(pos, mirrorAxis);
    }

    /// <summary>
    /// Mirrors the current animated pose for riding fakey: center bones, whose left and right
    /// entries are the same transform, are mirrored in place with special handling for pelvis,
    /// board root and deck, and paired bones swap their mirrored rotations and positions.
    /// </summary>
    private void MirrorBoneRotations(Transform trans)
    {
        for (int i = 0; i < boneTable.GetNumElements(); ++i)
        {
            // == Allows for null-null comparison / pointer equality
            if (boneTable[i].BoneLeft == boneTable[i].BoneRight)
            {
                Transform element = boneTable[i].BoneLeft;

                if (element == pelvis)
                {
                    // The pelvis is mirrored across XY and then yawed 180 degrees.
                    element.localRotation = MirrorRotation(element.localRotation, FlipAxis.XY);
                    element.localPosition = MirrorPosition(element.localPosition, FlipAxis.XY);
                    element.localRotation = Quaternion.AngleAxis(180, Vector3.up) * element.localRotation;
                }
                else if (element == boardBone)
                {
                    // Board root: yaw 180 first, then mirror across XY and XZ; the order matters
                    // because rotation products do not commute.
                    element.localRotation = Quaternion.AngleAxis(180, Vector3.up) * element.localRotation;
                    element.localPosition = MirrorPosition(element.localPosition, FlipAxis.XY);

                    element.localRotation = MirrorRotation(element.localRotation, FlipAxis.XY);
                    element.localRotation = MirrorRotation(element.localRotation, FlipAxis.XZ);
                }
                else if (element == deck)
                {
                    // The deck is mirrored across XY and XZ without yaw.
                    element.localRotation = MirrorRotation(element.localRotation, FlipAxis.XY);
                    element.localRotation = MirrorRotation(element.localRotation, FlipAxis.XZ);
                }
                else
                {
                    element.localRotation = MirrorRotation(element.localRotation, boneTable[i].LeftToRightFlipRotation);
                    element.localPosition = MirrorPosition(element.localPosition, boneTable[i].LeftToRightFlipPosition);
                }
            }
            else
            {
                Transform right = boneTable[i].BoneRight;
                Transform left = boneTable[i].BoneLeft;

                // Left's values are saved before being overwritten, so the right side gets the
                // original left pose.
                Quaternion rotation = left.localRotation;

                left.localRotation = MirrorRotation(right.localRotation, boneTable[i].LeftToRightFlipRotation);
                right.localRotation = MirrorRotation(rotation, boneTable[i].RightToLeftFlipRotation);
                                
                Vector3 pos = left.localPosition;

                left.localPosition = MirrorPosition(right.localPosition, boneTable[i].LeftToRightFlipPosition);
                right.localPosition = MirrorPosition(pos, boneTable[i].RightToLeftFlipPosition);
            }
        }
    }

    // Overlay this skater's boneTable onto the act/ani/b3d root bone:
    internal void FixupBonePositions()
    {
        // Board riders mirror whenever fakey; skiers mirror only while Falling.
        if (fakey && !isSkier)
        {
            MirrorBoneRotations(animationComponent.objectToAnimate.transform);
        }
		else if (fakey && isSkier && lState == Loco.Falling)
		{
			MirrorBoneRotations(animationComponent.objectToAnimate.transform);
		}
        lastFakey = fakey;
    }
	
    private void RefreshStatus()
    {
        bTeleportedLastFrame = false;
    }

    public void Teleport(Transform t, bool startRun)
    {
        // Starting a run clears racing, so Teleport sets iKick and the rider returns to Gate.
        if (startRun)
        {
            racing = false;
        }

        Teleport(t);
    }

    public void Teleport(Transform t)
    {
        if (t == null)
        {
            GeneratedPlugin.DebugLogError("Teleporting to missing transform");
            return;
        }

        // A SpawnPoint supplies a start speed; a plain transform gives 0.
        SpawnPoint spawn = (SpawnPoint)t.GetComponent(typeof(SpawnPoint));

        if (spawn != null)
        {
            Teleport(t.position, t.rotation, spawn.speed);
        }
        else
        {
            Teleport(t.position, t.rotation, 0);
        }
    }

    /// <summary>
    /// Moves the rider and board onto the ground below pos, aligns them to the surface, resets
    /// movement, trick and board state, refreshes paths and sets teleportSpeed.
    /// </summary>
    public void Teleport(Vector3 pos, Quaternion rot, float speed)
    {
        // Must raycast to the ground on a teleport.
        if (Physics.Raycast(pos + Vector3.up * 100f, Vector3.down, out hit, 200, collisionMask))
        {
            // The ray starts 100 above and runs 200 down on layer 0, so ground up to 100 below is
            // found; the rider sits 0.05 along the normal.
            pos = hit.point + hit.normal * 0.05f;

            // fw is the side axis and up is the heading laid onto the surface: forward (0, 0, 1)
            // on normal (0, 1, 0) gives fw (-1, 0, 0) and up (0, 0, 1), so the heading is kept.
            Vector3 fw = Vector3.Cross(rot * Vector3.forward, hit.normal);
            Vector3 up = Vector3.Cross(hit.normal, fw);

            rot = Quaternion.LookRotation(up, hit.normal);

            // Senses are set to grounded so the next transition pass treats the rider as landed.
            iWheelCollided = true;
            iAir = false;
        }
        else
        {
            GeneratedPlugin.DebugLog("spawn way underground or in the sky?");
        }

        myTransform.position = pos;
        myTransform.rotation = rot;
        idealRotation = rot;

        riding.ResetTurning();

        // Reset runs after the pose is set.
        Reset();

        //Since racing was really use for start transition(it was being hard set to tru) this was bugging the state of a respawn
        if (!racing)
        {
            // Without a race under way, the rider goes back to Gate on the next transition pass.
            iKick = true;
        }
        // We need raycast collisions before this gets set
        FindPaths();

        if (currentState != null)
            riding.TouchTurningUsingDownHillSpline(true);

        if (board != null)
            board.myTransform.position = pos;

        if (board != null)
            board.myTransform.rotation = rot;

        if (board != null)
            board.Reset();

        if (boardBone != null)
            boardBone.position = pos;

        if (boardBone != null)
            boardBone.rotation = rot;

        // Marks the frame so ShouldDrawTrail skips it; PoolUpdate clears it next frame.
        bTeleportedLastFrame = true;

        teleportSpeed = speed * boardStats.RecoverSpeedPercent();

        if (RaceManager.playerSkater == this && cam != null)
        {
            cam.SetTarget(myTransform);
        }

        velocity = Vector3.zero;

        jumping.jumpLaunch = false;

        // Forces a full garbage collection on each call.
        System.GC.Collect();
    }

    private void FindPaths()
    {
        // Out-of-bounds uses the nearest segment; downhill prefers the in-range segment best
        // aligned with velocity.
        FindNearestPathSegment(RaceManager.instance.oobPaths, out oobPath0, out oobPath1);
        FindNearestPathSegment(RaceManager.instance.downHillPaths, out downHillPath0, out downHillPath1, true, true);
    }

    /// <summary>
    /// For each spline, finds the segment around its node nearest the rider and writes p0, p1 and
    /// distToSkater onto the spline, then returns the end points of the nearest spline within
    /// maxDistanceFromPath or, with useDirection, of the in-range spline whose segment best matches
    /// the velocity direction. Returns false with zero points when no spline is given or none is in
    /// range.
    /// </summary>
    private bool FindNearestPathSegment(List<SnowSpline> splineList, out Vector3 path0, out Vector3 path1, bool downhill = false, bool useDirection = false)
    {
        if (RaceManager.instance == null || splineList == null || splineList.Count < 1)
        {
            path0 = Vector3.zero;
            path1 = Vector3.zero;
            GeneratedPlugin.DebugLog("no splines " + splineList);
            return false;
        }

        List<SnowSpline> goodList = new List<SnowSpline>();

        Vector3 playerPos = myTransform.position;
        float bestDist = float.MaxValue;
        SnowSpline bestSpline = null;

        foreach (SnowSpline spline in splineList)
        {
            if (spline == null || spline.Nodes == null)
            {
                GeneratedPlugin.DebugLog("empty spline");
                continue;
            }

            int closestPointOnSpline = -1;
            float minDux = float.MaxValue;
            // Find the closest node in this spline
            for (int i = 0; i < spline.Nodes.Length; i++)
            {
                // Squared distance avoids square roots; the smallest wins and ties keep the
                // earlier node.
                float dux = (playerPos - spline.Nodes[i]).sqrMagnitude;

                if(dux < minDux)
                {
                    minDux = dux;
                    closestPointOnSpline = i;
                }
            }

            if (closestPointOnSpline < 0)
            {
                GeneratedPlugin.DebugLog("bad spline");
                continue;
            }            
            else if (closestPointOnSpline == 0)
            {
                // End nodes have one neighbour, so the first and last segments are fixed.
                spline.p0 = 0;
                spline.p1 = 1;
            }
            else if (closestPointOnSpline == spline.Nodes.Length - 1)
            {
                spline.p0 = spline.Nodes.Length - 2;
                spline.p1 = spline.Nodes.Length - 1;
            }
            else
            {
                Vector3 diff = playerPos - spline.Nodes[closestPointOnSpline];
                // For middle nodes the segment on the rider's side is chosen: nodes (0,0,0),
                // (10,0,0), (20,0,0) and rider (12,0,3) give nearest node 1 and dot
                // (2,0,3)·(10,0,0) = 20 > 0, so segment 1 to 2.
                float d = Vector3.Dot(diff, spline.Nodes[closestPointOnSpline + 1] - spline.Nodes[closestPointOnSpline]);

                if (d > 0f)
                {
                    spline.p0 = closestPointOnSpline;
                    spline.p1 = closestPointOnSpline + 1;
                }
                else
                {
                    spline.p0 = closestPointOnSpline - 1;
                    spline.p1 = closestPointOnSpline;
                }
            }

            // In that example the distance is 3, since the rider projects to (12,0,0) on the
            // segment.
            spline.distToSkater = PointToSegmentDistance(spline.Nodes[spline.p0], spline.Nodes[spline.p1], playerPos);

            if (spline.distToSkater < maxDistanceFromPath)
            {
                goodList.Add(spline);
                if (spline.distToSkater < bestDist)
                {
                    bestDist = spline.distToSkater;
                    bestSpline = spline;
                }
            }

        }

        if (goodList.Count < 1)
        {
            GeneratedPlugin.DebugLog("no splines in range");

            foreach (SnowSpline spline in splineList)
            {
                GeneratedPlugin.DebugLog(spline + " is " + spline.distToSkater + "m from the sakter");
            }

            path0 = Vector3.zero;
            path1 = path0;
            return false;
        }

        if (!useDirection)
        {
            path0 = bestSpline.Nodes[bestSpline.p0];
            path1 = bestSpline.Nodes[bestSpline.p1];
            return true;
        }

        // Alignment is the dot of normalized velocity and segment direction; a segment must beat
        // -1, and ties keep the earlier spline.
        float bestDot = -1;
        SnowSpline splineAlongForward = null;

        foreach (SnowSpline spline in goodList)
        {
            Vector3 difference = spline.Nodes[spline.p1] - spline.Nodes[spline.p0];
            float dot = Vector3.Dot(velocity.normalized, difference.normalized);

            if (dot > bestDot)
            {
                bestDot = dot;
                splineAlongForward = spline;
            }
        }

        path0 = splineAlongForward.Nodes[splineAlongForward.p0];
        path1 = splineAlongForward.Nodes[splineAlongForward.p1];

        return true;
    }

    /// <summary>
    /// Distance from p to segment ab: t is the projection of ap onto ab divided by |ab|², and
    /// values outside 0..1 use the nearer end. With flatten the y values are zeroed to measure in
    /// the horizontal plane, and coincident ends fall back to point distance.
    /// </summary>
    private float PointToSegmentDistance(Vector3 a, Vector3 b, Vector3 p, bool flatten = false)
    {
        if (flatten)
        {
            a.y = b.y = p.y = 0;
        }

        Vector3 v = b - a;
        float l = v.sqrMagnitude;

        if (l == 0f)
            return Vector3.Distance(a, p);        // handle a == b case

        Vector3 u = p - a;
        float t = Vector3.Dot(u, v) / l;

        // project point onto line
        if (t < 0f)
            return Vector3.Distance(a, p);        // beyond 'a' end of segment
        else if (t > 1f)
            return Vector3.Distance(b, p);        // beyond 'b' end of segment

        // find perpendicular intersection point
        Vector3 intersection = a + t * v;

        // compute the distance between the intersection point and p
        return Vector3.Distance(p, intersection);
    }

    /// <summary>
    /// While the wheels are on the out-of-bounds terrain, steers the rider back toward the
    /// out-of-bounds path at a speed of at least 10 and realigns rider and board with the new
    /// heading; the first frame also bounces, plays the effect and counts the event.
    /// </summary>
    private void OOBPush()
    {   
        if (board.wheelTerrain == TerrainType.FuckYou)
        {          
            if(!wasOOB)
            {
                AnalyticsManager.LevelAndSessionCounter("OutOfBounds");

                // bounce
                iBounce = true;
                GetComponent<SnowboardEffects>().OOB();
            }
            
            Vector3 diff = oobPath1 - oobPath0;
            // wideGuy is the horizontal perpendicular to the path, so path (0, 0, 1) gives (-1, 0,
            // 0); its dot with the offset from the path start tells which side the rider is on.
            Vector3 wideGuy = Vector3.Cross(diff, Vector3.up);
            Vector3 skaterFrom0 = myTransform.position - oobPath0;

            speed = Mathf.Max(velocity.magnitude, 10f);

            if (oobSplinesReversePolarity)
            {
                if (Vector3.Dot(skaterFrom0, wideGuy) > 0)
                {
                    // Reverse polarity averages the current heading with the side vector, each a
                    // unit vector scaled by half the speed, so the result is at most the speed.
                    velocity = (velocity.normalized + wideGuy.normalized) * speed / 2f;
                }
                else
                {
                    velocity = (velocity.normalized - wideGuy.normalized) * speed / 2f;
                }
            }
            else
            {
                if (Vector3.Dot(skaterFrom0, wideGuy) > 0)
                {
                    // Normal polarity heads 45 degrees between path and side vector when the path
                    // is level: a rider on the +x side of path (0, 0, 1) has a negative dot, gets
                    // (-1, 0, 1) normalized, and moves back toward the path while going along it.
                    velocity = (diff - wideGuy).normalized * speed;
                }
                else
                {
                    velocity = (diff + wideGuy).normalized * speed;
                }
            }

            // The rider faces the new velocity on the ground normal, and idealRotation, turning
            // and the board follow so nothing pulls it back.
            myTransform.rotation = Quaternion.LookRotation(velocity, board.GetGroundNormal());
            idealRotation = myTransform.rotation;

            riding.ResetTurning();
            // The HUD thumb x is reset to the current pointer x.
            ScreenHud.instance.thumbX = InputEx.mousePosition.x;
            board.transform.rotation = myTransform.rotation;

            wasOOB = true;
        }
        else
        {
            wasOOB = false;
        }
    }

    /// <summary>
    /// Heading kept for the length of a revert.
    /// </summary>
    private float revertHeading;

    private void RevertEnter()
    {
        revertHeading = this.transform.rotation.eulerAngles.y;
    }

    /// <summary>
    /// Keeps pitch and roll but forces the yaw stored on entry.
    /// </summary>
    private void RevertUpdate()
    {
        Vector3 eulers = this.transform.rotation.eulerAngles;
        this.transform.rotation = Quaternion.Euler(eulers.x, revertHeading, eulers.z);
        idealRotation = myTransform.rotation;
    }

    /// <summary>
    /// Flips fakey and resets turning; RevertUpdate holds the heading.
    /// </summary>
    public void RevertTurn()
    {
        fakey = !fakey;

        riding.ResetTurning();
    }

    private void ChatExit()
    {
    }

    /// <summary>
    /// Runs on entry to and on each update of an end-of-run state: input enable is lowered on each
    /// call, speed decays by 5% per call (10, 9.5, 9.025), and the rider stops when animFlag is set
    /// on the ground. Two seconds into the results screen, the player's camera detaches and jumps
    /// to the results camera pose.
    /// </summary>
    private void EndRun()
    {
        input.DecreaseInputEnable();

        velocity *= 0.95f;

        // Finish out the stopping animation when hitting the ground
        if (animFlag && InGroundContact())
        {
            animFlag = false;
            velocity = Vector3.zero;
        }

        if (RaceManager.playerSkater == this && cam != null)
        {
            if (RaceManager.instance.IsResultsScreen() && RaceManager.instance.stateTime > 2f)
            {
                cam.SetTarget(null);

                if (HudCameraHolder.instance != null && HudCameraHolder.instance.resultsCamera != null)
                {
                    Camera.main.transform.position = HudCameraHolder.instance.resultsCamera.transform.position;
                    Camera.main.transform.rotation = HudCameraHolder.instance.resultsCamera.transform.rotation;
                }
            }
        }
    }

    /// <summary>
    /// Raises input enable once when leaving an end-of-run state.
    /// </summary>
    private void EndEndRun()
    {
        GeneratedPlugin.DebugLog("endendrun");

        input.IncreaseInputEnable();
    }

    /// <summary>
    /// Ghost replays without full ghost quality switch to two-bone skinning.
    /// </summary>
    private void StartRunExit()
    {
        if (replay.runningFromReplay && !RaceManager.instance.ghostsOnFull)
        {
            SkinnedMeshRenderer skin = GetComponentInChildren<SkinnedMeshRenderer>();
            skin.quality = SkinQuality.Bone2; // 2 bone skinning, but won't blowup boneTable with mirror funk
        }
    }

    /// <summary>
    /// Raycast result shared by Teleport and off-board terrain following.
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// Off-board ground following: the ray starts 1 above along -up for 1.75, reaching 0.75 below
    /// the rider. A hit with normal y above 0.01 updates the board's ground normal and terrain and
    /// snaps the rider up when the point is no more than 0.1 below it; a steep or missing hit marks
    /// the rider airborne.
    /// </summary>
    private void OffBoardLateTerrainFollowing()
    {
        
        if (Physics.Raycast(myTransform.position + 1 * myTransform.up, -myTransform.up, out hit, 1.75f, collisionMask))
        {
            if (hit.normal.y > .01)
            {
                if (hit.point.y > myTransform.position.y - .1f)          //If the hit point is above the snapObj's transform
                {
                    myTransform.position = hit.point;
                    iWheelCollided = true;
                }

                board.groundNormal = hit.normal;

                board.SetGroundTerrain(hit.collider);
            }
            else
            {
                iAir = true;
            }
        }
        else
        {
            iAir = true;
        }
    }

    /// <summary>
    /// Returns pooled children (name card, board, ragdoll) and clears references, marking the rider
    /// uninitialized so PoolUpdate and PoolLateUpdate return early until it is set up again.
    /// </summary>
    public override void OnDespawn()
    {
        ReplayNameCard replayNameCard = GetComponent<ReplayNameCard>();
        if(replayNameCard != null && replayNameCard.nameCardInstance != null)
        {
            replayNameCard.nameCardInstance.Despawn();
            replayNameCard.nameCardInstance = null;
        }

        // Should probably remove this Despawn eventually and just let OnDespawn handle it X->despawn->pool->onDespawn PART 2
        // Despawn returns the object to the right type of object pool using the script
        if (board != null)
            board.Despawn();
        board = null;
        isInitialized = racing = false;	// set up again by the next StartRace, as a new rider is

        boardPrefab = null;

        girlPelvis = null;

        snowboardTrailRenderer = null;
        skiLeftTrailRenderer = null;
        skiRightTrailRenderer = null;

        if (bailing.dollInstance != null)
        {
            bailing.dollInstance.GetComponent<PoolObject>().Despawn();
        }

        // The bool conversion of a Unity object is false for null or destroyed components.
        if ((bool)bailing)
        {
            bailing.Cleanup();
        }
    }

    /* States */
    #region Enums

    public enum Loco
    {
        /// <summary>
        /// Order matters: the state table is indexed by (int)Loco and sized by NUM_STATES, so new
        /// states go before NUM_STATES and need an entry in InitializeStates.
        /// </summary>
        Idling,

        Coasting,
        Gliding,
        Braking,
        Chatting,
        TurningLeft,
        TurningRight,
        CarvingLeft,
        CarvingRight,

        PowerCarvingLeft,
        PowerCarvingRight,
        PowerCarvingLeftPost,
        PowerCarvingRightPost,

        StandTurningLeft,
        StandTurningRight,
        SkidLeft,
        SkidRight,

        PreFalling,
        VertPreFalling,
        Falling,

        FSGrabCrouch,
        BSGrabCrouch,
        DoubleGrabCrouch,
        OllieCrouch,
        NollieCrouch,

        Ollie,
        Nollie,
        OllieFromGrind,
        NollieFromGrind,

        Prelanding,

        LandingGood,
        LandingBad,
        LandingUnknown,

        RunningOut,
        JumpingOut,
        Bailing,

        ToeBouncing,
        ChestBouncing,
        ReflectFS,
        ReflectBS,

        CurbPop,
        Grinding,
        Dismounting,
        SwitchFeet,

        VertJumpPrep,
        VertLaunch,
        VertAir,
        VertLip,
        VertLipDismount,
        VertPrelanding,
        AirSwitchFeet,
        VertSwitchFeet,

        ManualHeel,
        ManualNose,
        ManualOutro,

        Revert,
        AirBouncing,
        Gate,
        StartRun,
        FailRun,
        GoldRun,
        SilverRun,
        BronzeRun,
        Teleport,

        NUM_STATES
    }

    /// <summary>
    /// GrindTrick and GrindTrucksTrick test ranges starting at 0, so the grind and slide values
    /// must stay first and in this order; NumTricks is used as the no-trick value.
    /// </summary>
    public enum TrickType
    {
        None = -1,
        Grind50Frontside,
        Grind50Backside,
        Grind50FrontsideReversed,
        Grind50BacksideReversed,
        BoardSlideFront,
        BoardSlideBack,
        Ollie,
        Air,

        GrabBS,
        GrabNose,
        GrabMelon,
        GrabMute,
        GrabNuclear,
        GrabFS,
        GrabTail,

        GrabBSTweaked,
        GrabNoseTweaked,
        GrabMelonTweaked,
        GrabMuteTweaked,
        GrabNuclearTweaked,
        GrabFSTweaked,
        GrabTailTweaked,


        GrabStaleFish,
        GrabMethod,
        GrabCrail,
        GrabChickenSalad,
        GrabCanadianBacon,
        GrabRoastBeef,
        GrabJapanAir,
        GrabSuitCase,
        GrabSlob,

        GrabStaleFishTweaked,
        GrabMethodTweaked,
        GrabCrailTweaked,
        GrabChickenSaladTweaked,
        GrabCanadianBaconTweaked,
        GrabRoastBeefTweaked,
        GrabJapanAirTweaked,
        GrabSuitCaseTweaked,
        GrabSlobTweaked,

        NumTricks
    }
    #endregion Enums
}
