/*
 * Moves a skateboard, or a two-contact ski rig, each late frame so it follows the skater's
 * animated board bone while its wheels stay on scene colliders and out of them. From what the
 * board hits it sets the skater's grind, bounce, reflect, slide, bail, air and ramp states. Late
 * (or LateReplay) syncs the board to the bone and sweeps each wheel from its last position to its
 * new one with raycasts. It then turns the contacts into a board rotation and height, writes the
 * corrected velocity back to the skater and stores positions for the next frame's sweep. Rail
 * tests go through CheckObjectForGrind, which checks box rails by corner geometry and spline rails
 * segment by segment and writes the results straight into the skater. OnSpawn and AssignSkater
 * must run before Late, because almost every method reads skater and myTransform; PoolUpdate
 * clears the per-frame rail list that the grind checks share.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A PoolObject: OnSpawn sets it up on each reuse and PoolUpdate runs each frame, while Late,
/// LateReplay and PostAnim are public entry points that expect AssignSkater to have run first.
/// </summary>
public class SkateBoard : PoolObject {
	/// <summary>
	/// Turns on detailed DebugLog output for wheel and board collisions; in CheckWheelCollision it
	/// also stops penetration from being recorded, so turning it on changes how the board is pushed
	/// out.
	/// </summary>
	public bool collideDebug = false;
	/// <summary>
	/// Draws Debug.DrawLine traces of rays, contacts and corner boxes.
	/// </summary>
	public bool bDebugLines = false;
	
	public float bonkStepHeight = 0.1f;
				
	/// <summary>
	/// Head-on threshold for HandleBoardCollision: a dot product below -0.707 between travel
	/// direction and surface normal means they point more than 135 degrees apart.
	/// </summary>
	internal float bonkDot = -0.707f;
	internal float airBonkDot = -0.866f;
	/// <summary>
	/// In air collisions with walls, a wall whose flattened normal lines up with the skater's right
	/// axis by more than this absolute dot counts as a side hit that can reflect.
	/// </summary>
	public float reflectDot = 0.7f;
	
	internal Skater skater = null;
	
	/// <summary>
	/// Speed under which a head-on hit bounces instead of bailing; PoolUpdate rewrites it every
	/// frame, from the toughness fields or from the skater's board stats.
	/// </summary>
	internal float bounceSpeed = 3f;
	public float bounceSpeedToughnessLevel1 = 3f;
	public float bounceSpeedToughnessLevel100 = 12f;
	
	/// <summary>
	/// Child Wheel components found in OnSpawn; a count of four goes through Wheels, any other
	/// count through SimpleSki, which reads indices 0 and 1.
	/// </summary>
	internal Wheel[] wheel;
	
	/// <summary>
	/// Board pose at the end of the last Late; together with each wheel's lastPos it marks where
	/// this frame's sweep rays start.
	/// </summary>
	internal Vector3 lastPos;
	internal Quaternion lastRot;
	
	/// <summary>
	/// Working velocity for this frame: copied from the skater at the start of Late, changed by the
	/// bounce, reflect and slide responses, then written back to the skater.
	/// </summary>
	internal Vector3 boardVel;
	
	/// <summary>
	/// Averaged contact normal, kept across frames; GetGroundNormalFromWheels keeps the old value
	/// when no wheel qualifies, and Late does nothing while it is zero.
	/// </summary>
	internal Vector3 groundNormal;
	internal GameObject groundObject;
	
	/// <summary>
	/// Fallback for GetGroundPoint when no wheel qualifies; TestAir's probe and bail rays set it.
	/// </summary>
	private Vector3 groundPoint;

	internal GameObject grindObject;
	
	public float landingIdealRotLerp = 1f;
	
	public float skaterToBoardPitchThreshold = 30f;
	public float skaterFastSpeed = 9f;
	
	/// <summary>
	/// Scratch hits shared by many raycasts in this class, so a hit's contents hold only until the
	/// next raycast that writes the same field.
	/// </summary>
	private RaycastHit hit;
	private RaycastHit hit1;
	
	internal float terrainPitch = 1f;
	public float noReactReflectDot = 0.9f;
	
	/// <summary>
	/// Collider most recently hit by a wheel ray; cleared at the start of Wheels and SimpleSki.
	/// </summary>
	private Collider lastCollider;
	/// <summary>
	/// Counts up while canPlaySound is false; PoolUpdate reopens sound after minTimeBetweenBails
	/// seconds.
	/// </summary>
	private float soundTimer = 0f;
	public SkateAnimator legAnimator;
	
	public float grindGripBuffer = 2f;
	
	/// <summary>
	/// Four board-local corners at deck height, filled in OnSpawn in order around the rectangle;
	/// the grind checks scale and transform copies of them in localCorner.
	/// </summary>
	private Vector3[] boardCorner = new Vector3[4];
	public float skaterSlopeLerp = 5f;
	
	private Vector3 boardUp;
	
	public float minTimeBetweenBails = 0.33f;
	private bool canPlaySound = true;
	/// <summary>
	/// Set by CheckObjectForRamp and cleared in Wheels; while it and jump release are both set,
	/// HandleBoardCollision ignores hits.
	/// </summary>
	internal bool isOnRamp = false;
	
	
	private int wheelIteration = 0;
	/// <summary>
	/// Radius of the sphere each wheel is treated as: rays start this far above the wheel, and
	/// contacts sit this far off the surface.
	/// </summary>
	private float ballRadius = 0.025f;
	
	/// <summary>
	/// Per-pass counts from CheckWheelCollision: every wheel whose ray hit anything, and separately
	/// only the hits that count as ground, which drive air detection and board placement.
	/// </summary>
	private int wheelsColliding = 0;
	public bool buPing = false;
	private int wheelsCollidingWithNotWall = 0;
	
	private Vector3 lastPelvisPos;
	private float safePosTimer = 0f;
	
	/// <summary>
	/// Spline point index the current grind is near, and the neighbouring index of the matched
	/// segment; CheckForBoardStraddlingSegments sorts them into min and max.
	/// </summary>
	private int grindIndex = 0;
	private int grindIndex2 = 0;
	private SplineRail grindSpline = null;
	
	/// <summary>
	/// Rails already tested this frame; CheckObjectForGrind skips repeats unless it was called from
	/// a wheel collision, and PoolUpdate empties the list.
	/// </summary>
	private List<GameObject> objectsCheckedForGrindThisFrame;
	
	public bool grindDebug = false;
	
	/// <summary>
	/// Set by CheckWorldSegmentForGrind when two or more board corners lie past the end, or before
	/// the start, of the matched spline segment; CheckForBoardStraddlingSegments then looks at
	/// neighbouring segments.
	/// </summary>
	private bool twoPassed = false;
	private bool twoBehind = false;
	
	/// <summary>
	/// logFrame counts collision passes for log lines; counter is the pass number inside the retry
	/// loop in Wheels.
	/// </summary>
	private int logFrame = 0;
	private int counter = 0;
	
	internal TerrainType wheelTerrain = TerrainType.PackedSnow;
	internal TerrainType boardTerrain = TerrainType.PackedSnow;
	internal TerrainType bodyTerrain = TerrainType.PackedSnow;
	
	/// <summary>
	/// Outcome flags of the last board collision: bounce, reflect, slide, or penetrate when none of
	/// the others applied. Wheels clears them on each pass and stops once enough passes end with
	/// all four false.
	/// </summary>
	internal bool bBounce = false;
	internal bool bReflect = false;
	private bool bSlide = false;
	private bool bPenetrate = false;
	
	
	/// <summary>
	/// Length of TestAir's landing probe, set to 1.5 before each probe.
	/// </summary>
	internal float probeLength = 0f;
	
	/// <summary>
	/// Lift of 0.05 used to raise recast rays and to step the board up over low obstacles.
	/// </summary>
	public float cornerCollisionSmackHelpUp = 0.05f;
	/// <summary>
	/// Board collision box in local space: 0.2 wide, 0.08 tall and 1.2 long, centred 0.025 above
	/// the pivot.
	/// </summary>
	internal Vector3 boxCenter = new Vector3( 0f, 0.025f, 0f );
	internal Vector3 boxSize = new Vector3( 0.2f, 0.08f, 1.2f );
	
	private Vector3[] localCorner = new Vector3[4];
	
	public Transform myTransform;

	/// <summary>
	/// Minimum speed from the riding component; the bounce response and TestAir's stopped check use
	/// it.
	/// </summary>
	private float epsilonSpeed {
		get {
			return skater.riding.epsilonSpeed;
		}
	}
	
	/// <summary>
	/// Makes every wheel's last, current and ground positions equal to where the wheel is now, so
	/// the next sweep rays have zero length and a teleport or respawn doesn't register as a
	/// collision.
	/// </summary>
	public void Reset() {
		
		lastPos = myTransform.position;
		lastRot = myTransform.rotation;
		for ( int i = 0; i< wheel.Length; i++ )
		{
			wheel[i].curPos = wheel[i].myTransform.position;
			wheel[i].lastPos = wheel[i].myTransform.position;	
			wheel[i].groundPos = wheel[i].myTransform.position;	
			
			// Ground normals start as the board's up, which keeps groundNormal non-zero so Late
			// won't return early.
			wheel[i].groundNorm = lastRot * Vector3.up;
			wheel[i].collidedThisFrame = false;
		}
		groundNormal = lastRot * Vector3.up;
		
		magicFactorOfGroundSnapping = 11f;
	}

	/// <summary>
	/// The list is created only once, because pooled instances are spawned again; everything else
	/// is recomputed on each spawn.
	/// </summary>
	public override void OnSpawn()
	{
		myTransform = transform;

		wheel = GetComponentsInChildren<Wheel>();
		if( objectsCheckedForGrindThisFrame == null )
		{
			objectsCheckedForGrindThisFrame = new List<GameObject>();
		}

		groundObject = null;
		
		
		// With the default box: start at (0.1, 0.025, 0.6); corner 0 then moves to x = -0.1,
		// corner 2 becomes (0.1, 0.025, -0.6) and corner 3 becomes (-0.1, 0.025, -0.6), giving
		// front-left, front-right, back-right, back-left.
		boardCorner[0] = boxCenter + boxSize / 2f;
		boardCorner[0].y = boxCenter.y;
		boardCorner[1] = boardCorner[0];
		boardCorner[0].x -= boxSize.x;
		boardCorner[2] = boardCorner[1];
		boardCorner[2].z -= boxSize.z;
		boardCorner[3] = boardCorner[0];
		boardCorner[3].z -= boxSize.z;
		
		Reset();
	}
	
	
	/// <summary>
	/// Must run before Late or PostAnim; lastPelvisPos seeds TestAir's pelvis sweep, so the first
	/// frame casts from the pelvis's real position.
	/// </summary>
	public void AssignSkater( Skater s )
	{
		skater = s;
		legAnimator = skater.GetComponentInChildren<SkateAnimator>();
		lastPelvisPos = skater.pelvis.position;
	}
	
	/// <summary>
	/// Empties the per-frame grind list, advances the bail sound cooldown and refreshes
	/// bounceSpeed.
	/// </summary>
	public override void PoolUpdate ()
	{
		objectsCheckedForGrindThisFrame.Clear();
		
		if (!canPlaySound) {
			soundTimer += Time.deltaTime;
		}
		if (soundTimer >= minTimeBetweenBails) {
			canPlaySound = true;
		}
		
		// The default lies a tenth of the way between the two toughness speeds, 3 + (12 - 3) / 10
		// = 3.9 with the stock values; board stats replace it when present.
		bounceSpeed = bounceSpeedToughnessLevel1 + (bounceSpeedToughnessLevel100 - bounceSpeedToughnessLevel1) / 10f;
		if( skater != null && skater.boardStats != null ) {
			bounceSpeed = skater.boardStats.BonkSpeed();	
		}
	}

	
	/// <summary>
	/// Replay path: takes the skater's velocity before running the normal late step.
	/// </summary>
	public void LateReplay() {
		boardVel = skater.velocity;
		Late();
	}
	
	/// <summary>
	/// Finds a wheel by its num field, which is not its array index; returns null when no wheel has
	/// that number.
	/// </summary>
	public Wheel GetWheel( int wheelNum ) {
		for( int i = 0; i < wheel.Length; i++ )
		{
			if( wheel[i].num == wheelNum )
			{
				return wheel[i];	
			}
		}	
		return null;
	}
	
	/// <summary>
	/// With four wheels the front pair is indices 0 and 1; with two wheels, index 0 alone.
	/// </summary>
	public Vector3 GetGroundNormalFrontWheels() {
		if( wheel.Length == 4 ) {
			return GetGroundNormalFromWheels(0,1);
		}
		return GetGroundNormalFromWheels(0,0);
	}
	
	public Vector3 GetGroundNormalBackWheels() {
		if( wheel.Length == 4 ) {
			return GetGroundNormalFromWheels(2,3);
		}
		return GetGroundNormalFromWheels(1,1);
	}
	
	/// <summary>
	/// Uses the same index split as the ground normal helpers.
	/// </summary>
	public bool FrontCollided() {
		if( wheel.Length == 4 ) {
			return wheel[0].collidedThisFrame || wheel[1].collidedThisFrame;
		}
		return wheel[0].collidedThisFrame;
	}
	
	public bool BackCollided() {
		if( wheel.Length == 4 ) {
			return wheel[2].collidedThisFrame || wheel[3].collidedThisFrame;
		}
		return wheel[1].collidedThisFrame;
	}

	
	/// <summary>
	/// Averages over every wheel, from index 0 to the last.
	/// </summary>
	public Vector3 GetGroundNormal() {
		return GetGroundNormalFromWheels(0, wheel.Length - 1);
	}
	
	/// <summary>
	/// Which wheels count depends on state. While snapping or launching and airborne (not landing,
	/// not pre-falling), the wheels that did not collide this frame are averaged, since they still
	/// hold the normal from their last contact; otherwise only wheels that collided count. Example:
	/// contacts with (0,1,0) and (0,0.8,0.6) give (0,0.9,0.3), which is not renormalised. With no
	/// qualifying wheel, the stored groundNormal comes back unchanged.
	/// </summary>
	public Vector3 GetGroundNormalFromWheels(int firstIndex, int lastIndex) {
		
		Vector3 temp = Vector3.zero;
		int num = 0;
		if( skater.groundSnapping || skater.launching ) {
			if( !skater.landing && skater.iAir && skater.lState != Skater.Loco.PreFalling && skater.lState != Skater.Loco.VertPreFalling ) {
				for( int i = firstIndex; i < lastIndex + 1; i++ )
				{
					if( !wheel[i].collidedThisFrame )
					{
						num++;
						temp += wheel[i].groundNorm;
					}
				}
			} else {
				for( int i = firstIndex; i < lastIndex + 1; i++ )
				{
					if( wheel[i].collidedThisFrame )
					{
						num++;
						temp += wheel[i].groundNorm;
					}
				}	
			}
		} else {
			for( int i = firstIndex; i < lastIndex + 1; i++ )
			{
				if( wheel[i].collidedThisFrame )
				{
					num++;
					temp += wheel[i].groundNorm;
				}
			}

		}
		if( num > 0 ) {
			groundNormal = temp / num;
		}
		return groundNormal;
	}
	
	
	/// <summary>
	/// Uses the same wheel selection as GetGroundNormalFromWheels but averages contact positions;
	/// when no wheel qualifies it returns groundPoint without overwriting it.
	/// </summary>
	public Vector3 GetGroundPoint() {
		
		Vector3 temp = Vector3.zero;
		int num = 0;
		if( skater.groundSnapping || skater.launching ) {
			if( !skater.landing && skater.iAir && skater.lState != Skater.Loco.PreFalling && skater.lState != Skater.Loco.VertPreFalling ) {
				for( int i = 0; i < wheel.Length; i++ )
				{
					if( !wheel[i].collidedThisFrame )
					{
						num++;
						temp += wheel[i].curPos;
					}
				}
			} else {
				for( int i = 0; i < wheel.Length; i++ )
				{
					if( wheel[i].collidedThisFrame )
					{
						num++;
						temp += wheel[i].curPos;
					}
				}	
			}
		} else {
			for( int i = 0; i < wheel.Length; i++ )
			{
				if( wheel[i].collidedThisFrame )
				{
					num++;
					temp += wheel[i].curPos;
				}
			}

		}
		if( num > 0 ) {
			return temp / num;
		}
		return groundPoint;
	}
	
	private Vector2 curLightmapCoord = Vector2.zero;
	/// <summary>
	/// Returns the lightmap coordinate of the first wheel hit, either while airborne during
	/// snapping or after a wheel collision; otherwise returns zero.
	/// </summary>
	public Vector2 GetGroundLightmapCoords() {
		
		if( skater.groundSnapping || skater.launching ) {
			if( !skater.landing && skater.iAir && skater.lState != Skater.Loco.PreFalling && skater.lState != Skater.Loco.VertPreFalling ) {
				return curLightmapCoord;
			}
		} 
		if( skater.iWheelCollided ) {
			return curLightmapCoord;
		}
		
		return Vector2.zero;
	}
	
	
	/// <summary>
	/// Can only return true while the skater is in the Dismounting state.
	/// </summary>
	bool DismountingThisObject( GameObject obj ) {
		if( skater.lState != Skater.Loco.Dismounting ) {
			return false;	
		}
		if( obj == skater.grindObj ) {
			return true;
		}
		if( obj.transform.parent && obj == obj.transform.parent.gameObject ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Scale on ballRadius for the ground-snap ray, which starts 11 * 0.025 = 0.275 above each
	/// wheel and reaches twice that, 0.55, downward; Reset sets it back to 11.
	/// </summary>
	public float magicFactorOfGroundSnapping = 11f;
	
	/// <summary>
	/// Main per-frame board step. It needs a racing, unpaused skater and a non-zero groundNormal.
	/// Order matters, because the sweep in CheckWheelCollision runs from the lastPos values saved
	/// at the end of the previous call.
	/// </summary>
	public void Late() {
		
		if( !skater.racing ) {
			return;
		}
		if( RaceManager.instance.IsPaused() ) {
			return;
		}
		if( groundNormal == Vector3.zero ) {
			return;	
		}
		
		boardVel = skater.velocity;
		// The board first follows the animated board bone; collisions then correct that pose.
		SynchBoardToSkater();

		// A slow SilverRun skips collision entirely and leaves lastPos alone, so the next sweep
		// still starts from the older position.
		if( skater.lState == Skater.Loco.SilverRun && skater.velocity.magnitude < .1f ) {
			return;	
		}
		
		// grindOn is rebuilt each frame by the grind checks.
		skater.grindOn = false;
		
		if( skater.grindingState ) 
		{
			CheckObjectForGrind( skater.grindObj );
		}
		
		
		if( skater.lState != Skater.Loco.Bailing ) {
			
			if( wheel.Length == 4 ) {
				Wheels();
			} else {
				SimpleSki();	
			}
			// Unless grinding or bailing, the bone is pinned back to the corrected board pose and
			// the skater's target rotation is recomputed from the new ground.
			if( !skater.iGrind && !skater.iBail ) {
				skater.boardBone.position = myTransform.position;
				skater.boardBone.rotation = myTransform.rotation;
				SetSkaterIdealRot();
			}
		}
		
		// While bailing, velocity and last positions stay as they were, so the next non-bail frame
		// sweeps from the pose before the bail.
		if( !skater.iBail ) {
			skater.velocity = boardVel;
			
			if( buPing ) {
				GeneratedPlugin.DebugLog( "temp lastPos " + lastPos + " newPos " + myTransform.position	);
			}
			lastPos = myTransform.position;
			lastRot = myTransform.rotation;
			for( int i = 0; i < wheel.Length; i++ )
			{
				wheel[i].lastPos = wheel[i].myTransform.position;
				if( buPing ) {
					GeneratedPlugin.DebugLog( logFrame + " " + i + " lateDone wheel " + wheel[i].lastPos	);
						
				}
			}
		}
	}
	

	/// <summary>
	/// Runs after animation: pins the board bone to the board (not while bailing or when not
	/// racing) and ticks the leg IK animator; in replay the ideal rotation is not recomputed.
	/// </summary>
	public void PostAnim ()
	{
		if( skater.inShopMode ) {
			return;	
		}
		
		if( !skater.iBail && skater.racing ) {
			skater.boardBone.position = myTransform.position;
			skater.boardBone.rotation = myTransform.rotation;
			
			if( !skater.replay.runningFromReplay ) {
				SetSkaterIdealRot();
			}
		}

		if( !skater.iBail && legAnimator != null && !skater.stopIK) {
			legAnimator.LateTick();
		}
	}

	/// <summary>
	/// Runs up to six collide-and-place passes, because moving the board after one contact can
	/// create another. The loop ends early on the second pass with no bounce, reflect, slide or
	/// penetrate; those passes are counted over the whole loop, not in a row.
	/// </summary>
	void Wheels() {
		
		for( int i = 0; i < wheel.Length; i++ )
		{
			wheel[i].collidedThisFrame = false;
		}
		logFrame++;
		
		bool done = false;
		counter = 0;
		int numTimesNotChanged = 0;
		int max = 6;
		lastCollider = null;
		while( !done && counter < max )
		{
			bBounce = bReflect = bSlide = bPenetrate = false;
			
			wheelIteration = counter;
			counter++;
			CheckWheelCollision();

			WheelsToBoardRotationAndElevation();
			
			if( !bSlide && !bReflect  && !bBounce && !bPenetrate){
				numTimesNotChanged++;
			}
			if( numTimesNotChanged > 1 ) {
				break;	
			}
			
		}
		// Reaching the cap counts as failing to settle and bails, except while grinding; counter
		// also equals 6 when the early exit happens on the sixth pass.
		if( counter == max ) {
			
			if( !skater.iGrind ) {
				GeneratedPlugin.DebugLog( "wheels tried too many collides"	);
				skater.iBail = true;
			} else {
				GeneratedPlugin.DebugLogWarning("skipping bail because of grind - wheels tried too many collides");
			}
		}
		
		// Air and ramp flags are cleared here, then TestAir sets them again from this frame's
		// contacts.
		skater.iAir = false;
		isOnRamp = false;
		TestAir();
		
		wheelTerrain = GetTerrainTypeFromTerrainAlpha(Terrain.activeTerrain);
	}
	
	/// <summary>
	/// Two-contact version of Wheels: one collision pass with no retries, then ski placement and
	/// the same air test.
	/// </summary>
	void SimpleSki()
	{
		for( int i = 0; i < wheel.Length; i++ )
		{
			wheel[i].collidedThisFrame = false;
		}
		logFrame++;
		lastCollider = null;
		
		bBounce = bReflect = bSlide = bPenetrate = false;
		
		CheckWheelCollision();
		
		SkiToBoardRotationAndElevation();
		
		skater.iAir = false;
		TestAir();
		
		wheelTerrain = GetTerrainTypeFromTerrainAlpha(Terrain.activeTerrain);
		
	}
	
	/// <summary>
	/// Per-wheel push-out vectors gathered during a pass and combined at its end; the array is
	/// sized for four wheels.
	/// </summary>
	Vector3[] wheelPenetration = new Vector3[4];
	private Ray ray = new Ray();
	/// <summary>
	/// A wheel hit counts as ground only when its normal has a dot with board up above this value;
	/// 0.5 means within 60 degrees.
	/// </summary>
	public float groundFollowingMaxAngleUpSlope = .5f;
	public float groundFollowingMaxAngleDownSlope = .86f;
	/// <summary>
	/// For each wheel, sweeps a ray from its last position to its current transform position, both
	/// raised by ballRadius along board up. A ground-facing hit puts the wheel on the surface and
	/// slides it on for the rest of the distance. A steep hit becomes a board collision, and no hit
	/// triggers a short downward snap ray. At the end, the recorded penetrations are combined and
	/// the board and skater are pushed out together.
	/// </summary>
	private void CheckWheelCollision() {
		
		
		wheelsColliding = 0;
		wheelsCollidingWithNotWall = 0;
		boardUp = myTransform.up;
		for( int i = 0; i < wheel.Length; i++ )
		{
			wheelPenetration[i] = Vector3.zero;
			
			ray.origin = wheel[i].lastPos + boardUp * ballRadius ;
			ray.direction = wheel[i].myTransform.position - wheel[i].lastPos;
			float dist = (wheel[i].myTransform.position - wheel[i].lastPos).magnitude;
			
			// Layer mask 1 means only colliders on layer 0; every raycast and overlap in this
			// class uses it.
			if( Physics.Raycast( ray, out hit, dist, 1 ) )
			{
				if( bDebugLines ) {
					Debug.DrawLine( ray.origin, wheel[i].myTransform.position + boardUp * ballRadius, Color.red );
				}
				
				lastCollider = hit.collider;
				// A wheel contact may start a grind unless a bounce or reflect already happened;
				// fromColl is true while not snapping, which lets a rail already checked this
				// frame be tested again.
				if( !bBounce && !bReflect && !skater.iGrind && !skater.replay.runningFromReplay ) {
					CheckObjectForGrind( hit.collider.gameObject, skater.groundSnapping == false );
				}
				wheelsColliding++;
				
				// The lightmap coordinate resets on the first contact after a stretch with none,
				// so the first hit of the new stretch supplies it.
				if( !skater.iWheelCollided ) {
					curLightmapCoord = Vector2.zero;
				}
				skater.iWheelCollided = true;
				// Ground test: the normal is within about 60 degrees of board up, and it faces
				// upward at all or the skater is snapping to ground.
				if( Vector3.Dot(hit.normal, boardUp) > groundFollowingMaxAngleUpSlope && ( hit.normal.y > 0.01f || skater.groundSnapping ) )
				{
					wheelsCollidingWithNotWall++;
					
					groundObject = lastCollider.gameObject;
					
					skater.iWheelCollided = true;
					
					wheel[i].collidedThisFrame = true;
					
					wheel[i].groundNorm = hit.normal;
					// Contact point lifted by the wheel radius along the surface normal.
					wheel[i].curPos = hit.point + ballRadius * hit.normal;
					if( curLightmapCoord == Vector2.zero ) {
						curLightmapCoord = hit.lightmapCoord;	
					}
					
					if( bDebugLines ) {
						Debug.DrawLine( wheel[i].lastPos, wheel[i].curPos, Color.gray );
					}
				
				
					
					// The rest of the sweep distance becomes sliding along the surface. Example: a
					// 0.10 sweep that reaches contact after 0.04 moves on 0.06 along the ray
					// direction with its normal part removed.
					Vector3 travelVector = wheel[i].curPos - wheel[i].lastPos;
					float distRemaining = dist - travelVector.magnitude;
					
					float projDot = Vector3.Dot(ray.direction, hit.normal);
					Vector3 projVector = ray.direction - projDot * hit.normal;
				
				
					if( bDebugLines ) {
						Debug.DrawLine( wheel[i].curPos, wheel[i].curPos + projVector.normalized * distRemaining, Color.gray );
					}
					
					
					
					wheel[i].curPos += projVector.normalized * distRemaining;
					
					// When collisions may not rotate the board, the part of the motion that goes
					// into the surface becomes this wheel's push-out, and the pass counts as a
					// slide.
					if( skater.noBoardRotFromColl ) {
						Vector3 delta = wheel[i].myTransform.position - wheel[i].lastPos;
						float displace = Vector3.Dot(delta, -hit.normal);
						
						if( collideDebug ) {
							GeneratedPlugin.DebugLog( logFrame + " : " + counter + " " + i + " collision displacement " + displace + " norm " + hit.normal + " delta " + delta.x + " " + delta.y + " " + delta.z + 
								" hitNorm " + hit.normal + " myUp " + boardUp );
						} else {
							wheelPenetration[i] = hit.normal * displace;
						}
						bSlide = true;
					}
					
					if( collideDebug ) {
						GeneratedPlugin.DebugLog( logFrame + " : " + counter + " " + i + " - collision old->new - surface match " + wheel[i].curPos + " lastPos " + wheel[i].lastPos + " wheel " + i + " hit " + hit.point + " norm " + hit.normal +			
													" slide " + ( projVector.normalized * distRemaining ) );
					}
					
				} else {
					// Steep hit: recast 0.05 higher. If that ray still hits, the board itself
					// struck something; if it misses, the obstacle was lower than the lift, and
					// board and skater step up over it.
					ray.origin += boardUp * cornerCollisionSmackHelpUp;
					
					if( Physics.Raycast( ray, out hit1, dist, 1 ) ) {
						
						if( bDebugLines ) {
							Debug.DrawLine( ray.origin, wheel[i].myTransform.position, Color.black );
						}
						
						// Only surfaces not facing more than 135 degrees away from board up go to
						// HandleBoardCollision, and only one collision response is allowed per
						// pass.
						if( Vector3.Dot( hit1.normal, boardUp ) > -0.707f )
						{
							if( !bBounce && !bReflect && !bSlide ) {
								
								if( collideDebug ) {
									GeneratedPlugin.DebugLog( logFrame + " : " + counter + " " + i + " - collision old->new - steep " + hit1.normal + " wheel Pos " + wheel[i].myTransform.position + " pnt " + hit1.point + " last pnt " + wheel[i].lastPos + 
										" normDotskater " + Vector3.Dot( hit1.normal, skater.myTransform.up ) );
								}
								
								HandleBoardCollision( hit1.normal, wheel[i].lastPos + boardUp * ballRadius, wheel[i].myTransform.position + boardUp * ballRadius, i );
								
								if( collideDebug && skater.iBail ) {
									GeneratedPlugin.DebugLog( "bail at " + hit.point + " landing point " + skater.jumping.landPos );	
								}
								
								Vector3 cur = wheel[i].myTransform.position;
								Vector3 last = wheel[i].lastPos;
								
								// Any response records the part of the motion going into the
								// surface as this wheel's push-out. Example: a delta of (0,0,0.05)
								// into a wall with normal (0,0,-1) gives displace 0.05 and
								// push-out (0,0,-0.05).
								if( bBounce || bReflect || bSlide || bPenetrate ) {
									Vector3 delta = cur - last;
									
									float displace = Vector3.Dot(delta,-hit1.normal);
									
									if( collideDebug ) {
										GeneratedPlugin.DebugLog( logFrame + " : " + counter + " "  + i + " collision displacement " + displace + " norm " + hit1.normal );
									} else {
										wheelPenetration[i] = hit1.normal * displace;
									}
								}
							} else if( collideDebug ) {
								GeneratedPlugin.DebugLog( logFrame + " : " + counter + " wheel hits too stepp but already reflect or something " + hit1.normal + " idealUp " + skater.idealRotation * Vector3.up + " w " + i );
							}
						} else {
							if( collideDebug ) {
								GeneratedPlugin.DebugLog( logFrame + " : " + counter + " : " + i + " upside down hit prolly fuxing shite up " + skater.lState );
							}
							if( collideDebug ) {
								GeneratedPlugin.DebugLog( logFrame +  "- shite " + hit1.normal + " wheel Pos " + wheel[i].myTransform.position + " pnt " + hit1.point + " last pnt " + wheel[i].lastPos + 
								" normDotskater " + Vector3.Dot( hit1.normal, skater.myTransform.up ) + " w " + i );
							}
							
						}
						
						if( collideDebug ) {
							GeneratedPlugin.DebugLog( logFrame + " : " + counter + " " + "wheel hitting wall" );
						}
					} else {
						myTransform.position += boardUp * cornerCollisionSmackHelpUp;
						skater.myTransform.position += boardUp * cornerCollisionSmackHelpUp;
						if( collideDebug ) {
							GeneratedPlugin.DebugLog( logFrame + " : " + counter + " : " + i + " wheel hit steep BUT board is ok " );
						}
					}
				}
				if( bDebugLines ) {
					Debug.DrawLine( hit.point, hit.point + boardUp * .05f, Color.magenta );
				}
				if( bDebugLines ) {
					Debug.DrawLine( hit.point, hit.point - myTransform.right * .05f, Color.magenta );
				}
			} else {
				// No sweep hit: cast down from 0.275 above the wheel to find ground to follow.
				ray.origin = wheel[i].myTransform.position + boardUp * ballRadius * magicFactorOfGroundSnapping;
				ray.direction = -boardUp;
				if( wheelIteration == 1 ) {
					if( bDebugLines ) {
						Debug.DrawLine( ray.origin, ray.origin + ray.direction * ballRadius * 6f, Color.green );
					}
					if( bDebugLines ) {
						Debug.DrawLine( wheel[i].myTransform.position, wheel[i].myTransform.position + myTransform.forward * .05f, Color.green );
					}
					if( bDebugLines ) {
						Debug.DrawLine( wheel[i].myTransform.position, wheel[i].myTransform.position + myTransform.right * .05f, Color.green );
					}
				} else {
					if( bDebugLines ) {
						Debug.DrawLine( ray.origin, ray.origin + ray.direction * ballRadius * 6f, Color.yellow );
					}
					if( bDebugLines ) {
						Debug.DrawLine( wheel[i].myTransform.position, wheel[i].myTransform.position + myTransform.forward * .05f, Color.yellow );
					}
					if( bDebugLines ) {
						Debug.DrawLine( wheel[i].myTransform.position, wheel[i].myTransform.position + myTransform.right * .05f, Color.yellow );
					}
				}
				// Wheels lifted in a manual are not snapped: front indices 0 and 1 when on back
				// wheels, rear indices 2 and 3 when on front wheels.
				bool ignoreWheelGroundSnapping = skater.ignoreGroundSnapCollision;
				ignoreWheelGroundSnapping |= ( skater.onBackWheels && (i == 0 || i == 1) );
				ignoreWheelGroundSnapping |= ( skater.onFrontWheels && ( i == 2 || i == 3 ) );
				
				if( !ignoreWheelGroundSnapping && Physics.Raycast( ray, out hit, ballRadius * magicFactorOfGroundSnapping * 2f, 1 ) )
				{
					if( bDebugLines ) {
						Debug.DrawLine( ray.origin, ray.origin - boardUp * ballRadius * magicFactorOfGroundSnapping * 2f, Color.blue );
					}
					if( !skater.iGrind && !bSlide && !bBounce && !bReflect && !skater.replay.runningFromReplay ) {
						CheckObjectForGrind( hit.collider.gameObject, skater.groundSnapping == false );
					}
					wheelsColliding++;
					
					skater.iWheelCollided = true;
					
					if( Vector3.Dot(hit.normal, boardUp) > groundFollowingMaxAngleUpSlope )
					{
						if( hit.normal.y > 0.01f || skater.groundSnapping )
						{
							
							// A near-flat hit (normal.y > 0.9) is rejected as ground while the
							// board is on its side or upside down (up.y < 0.25).
							if( !( boardUp.y < 0.25f && hit.normal.y > 0.9f ) ) {
								wheelsCollidingWithNotWall++;
								
								groundObject = hit.collider.gameObject;
								
								skater.iWheelCollided = true;
								
								wheel[i].collidedThisFrame = true;
								// Snapped contacts are offset along board up, while swept contacts
								// use the hit normal.
								wheel[i].curPos = hit.point + ballRadius * boardUp;
								if( curLightmapCoord == Vector2.zero ) {
									curLightmapCoord = hit.lightmapCoord;	
								}
								
								if( bDebugLines ) {
									Debug.DrawLine( hit.point, hit.point + boardUp * .05f, Color.red );
								}
								if( bDebugLines ) {
									Debug.DrawLine( hit.point, hit.point - myTransform.right * .05f, Color.red );
								}
								wheel[i].groundNorm = hit.normal;
								lastCollider = hit.collider;
								// A grounded snap finishes this wheel; the code below only handles
								// rejected hits.
								continue;
							}
						}
					
					}
					
					// No ground: while launching, or on the first pass while snapping, the wheel
					// keeps its old contact and moves only within the plane of its last ground
					// normal; otherwise it just takes its transform position.
					if( skater.launching || ( wheelIteration == 0 && skater.groundSnapping ) )
					{
						Vector3 delta = wheel[i].myTransform.position - wheel[i].curPos;
						
						Vector3 rampDelta = MathUtil.ProjectOntoPlane( delta, wheel[i].groundNorm );
						wheel[i].curPos += rampDelta;
						if( collideDebug ) {
							GeneratedPlugin.DebugLog( "rampDelta " + rampDelta );	
						}
						
					} else {
						wheel[i].curPos = wheel[i].myTransform.position;	
					}
				} else {
					if( bDebugLines ) {
						Debug.DrawLine( ray.origin, ray.origin - boardUp * ballRadius * magicFactorOfGroundSnapping * 2f, Color.red );
					}
					if( skater.launching || ( wheelIteration == 0 && skater.groundSnapping ) )
					{
						Vector3 delta = wheel[i].myTransform.position - wheel[i].curPos;
						
						Vector3 rampDelta = MathUtil.ProjectOntoPlane( delta, wheel[i].groundNorm );
						wheel[i].curPos += rampDelta;
					} else {
						wheel[i].curPos = wheel[i].myTransform.position;	
					}
				}
			}
				
		}
		
		
		// A push-out is dropped when a later wheel's push points within about 26 degrees of it
		// (dot > 0.9) and is at least as large, so parallel pushes are not added twice. Example:
		// wheels 0 and 1 both pushing (0,0.02,0) sum to (0,0.02,0), not (0,0.04,0).
		Vector3 scooch = Vector3.zero;
		
		for( int i = 0; i < wheel.Length; i++ )
		{
		
			if( wheelPenetration[i] != Vector3.zero ){
				
				if( collideDebug ) {
					GeneratedPlugin.DebugLog( logFrame + " : " + counter + " : " + i + "  " + wheelPenetration[i] );
				}
			
				bool got = false;
				for( int j = i+1; j < 4; j++ )
				{
					if( Vector3.Dot( wheelPenetration[i].normalized, wheelPenetration[j].normalized ) > 0.9f &&
						wheelPenetration[i].magnitude <= wheelPenetration[j].magnitude )
					{
						got = true;	
					}
				}
				
				if( !got ) {
					scooch += wheelPenetration[i];
				}
			}
		}
		if( scooch != Vector3.zero ) {
			if( collideDebug ) {
				GeneratedPlugin.DebugLog( logFrame + " : " + counter + " scooch " + scooch );	
			}
			
			skater.myTransform.position += scooch;
			myTransform.position += scooch;
		}
		
		
		
	}
	
	
	
	/// <summary>
	/// Classifies a board-level hit, given the wheel ray segment from start to end and the surface
	/// normal norm, into bounce, reflect, slide or penetrate, and applies the matching velocity or
	/// rotation change. Hits on trailing wheels are ignored, as are hits during replay and hits on
	/// a ramp after jump release.
	/// </summary>
	void HandleBoardCollision( Vector3 norm, Vector3 start, Vector3 end, int wheelNum ) {
		if( isOnRamp && skater.iJumpReleased ) {
			return;	
		}
		
		if( skater.replay.runningFromReplay ) {
			return;	
		}
		
		// Moving forward along the board ignores the rear wheels (2 and 3, or 1 on skis); moving
		// backward ignores the front wheels (0 and 1, plus 0 on skis).
		if( Vector3.Dot(myTransform.forward, skater.velocity) > 0 ) {
			if( wheel.Length == 4 ) {
				if( wheelNum == 2 || wheelNum == 3 ) {
					return;	
				}
			} else if( wheelNum == 1 ) {
				return;	
			}
		}
		if( Vector3.Dot(myTransform.forward, skater.velocity) < 0 ) {
			if( wheel.Length == 4 ) {
				if( wheelNum == 0 || wheelNum == 1 ) {
					return;	
				}
			}
			if( wheelNum == 0 ) {
				return;	
			}
		}
		
		// Travel direction flattened into the skater's up plane; r is only passed on to
		// BailOnFrontWheels.
		Vector3 velNormSkatermode = MathUtil.ProjectOntoPlane( skater.velNorm, skater.myTransform.up ).normalized;
		float r = UnityEngine.Random.Range( Mathf.Abs(velNormSkatermode.x), Mathf.Abs(velNormSkatermode.z) );
		
		bBounce = bReflect = bSlide = bPenetrate = false;
		// Without ground snapping the airborne rules apply; the else branch handles rolling.
		if( !skater.groundSnapping ) {
			// Head-on, more than 135 degrees against the normal: recast the segment 0.05 higher.
			// If still blocked, a speed under a third of bounceSpeed (1.3 with the 3.9 default)
			// bounces; faster speeds bail, through the front-wheel rule when the board points
			// within 45 degrees of travel. An unblocked recast just lifts the board 0.05.
			if( Vector3.Dot( velNormSkatermode, norm ) < bonkDot ) {
				start += boardUp * cornerCollisionSmackHelpUp;
				end += boardUp * cornerCollisionSmackHelpUp;	
				
				Vector3 s = start;
				Vector3 dir = (end - start).normalized;
				if( Physics.Raycast( s, dir, out hit, (end - start).magnitude, 1 ) ) {
					if( skater.velocity.magnitude < bounceSpeed/3f )
					{
						bBounce = true;
						if( collideDebug ) {
							GeneratedPlugin.DebugLog( "air bounce" );	
						}
						
					} else {
						if( collideDebug ) {
							GeneratedPlugin.DebugLog( "bail because speed > bounce and hitting at bonk angle vel " + velNormSkatermode + 
								" norm " + norm + " up " + skater.myTransform.up	);
						}
						if( Vector3.Dot( myTransform.forward, skater.velNorm ) > 0.707 ) {
							BailOnFrontWheels( r, wheelNum );
						} else {
							skater.iBail = true;
							GeneratedPlugin.DebugLog( "bail on board collision " + velNormSkatermode + " norm " + norm );
						}
					}
				} else {
					myTransform.position += boardUp * cornerCollisionSmackHelpUp;
				}
			} else if( Vector3.Dot( velNormSkatermode, MathUtil.ProjectOntoPlane( norm, boardUp ).normalized ) < bonkDot ) {
				if( collideDebug ) {
					GeneratedPlugin.DebugLog( "shallow reversed board");	
				}
				
			} else if( Mathf.Abs( norm.y ) < 0.5f )
			{
				float airVelDotUp = -Vector3.Dot( skater.velNorm, skater.myTransform.up );
				float airFore = Vector3.Dot(skater.velNorm, skater.myTransform.forward );
				if( Mathf.Abs( Vector3.Dot(MathUtil.ProjectOntoPlane(norm, skater.myTransform.up).normalized, skater.myTransform.right) ) > reflectDot )
				{
					if( Mathf.Abs( airFore ) > Mathf.Abs( airVelDotUp ) )
					{
						if( collideDebug ) {
							GeneratedPlugin.DebugLog( "board collide reflect norm " + norm.y	);
						}
						bReflect = true;
					}
					else {
						if( airVelDotUp > 0f ) {
							bSlide = true;
							if( collideDebug ) {
								GeneratedPlugin.DebugLog( "air skim " + wheelNum );
							}
						} else {
							bSlide = true;
							if( collideDebug ) {
								GeneratedPlugin.DebugLog( "air slide" + wheelNum );
							}
						}
					}
				}
				else if( airVelDotUp > Mathf.Abs(airFore) ) {
					bSlide = true;
					if( collideDebug ) {
						GeneratedPlugin.DebugLog( "air skim" +wheelNum);
					}
				} else {
					bSlide = true;
					if( collideDebug ) {
						GeneratedPlugin.DebugLog( "air slide " + skater.velocity + " " + norm + " w " + wheelNum + " vel " + velNormSkatermode );
					}
				}
			} else {
				// Floor- or ceiling-like surfaces hit in the air bail when a leading wheel struck
				// them.
				if( collideDebug ) {
					GeneratedPlugin.DebugLog( logFrame + ":" + counter + " w" + wheelNum + " board collide bail ground " + norm.y + " skater " + skater.myTransform.up.y );
				}
				BailOnFrontWheels( r, wheelNum );
			}
		} else {
			// On the ground: head-on within the board plane bounces below bounceSpeed and
			// otherwise bails on a leading-wheel hit; every other hit reflects.
			if( Vector3.Dot( MathUtil.ProjectOntoPlane( norm , boardUp ).normalized, velNormSkatermode ) < bonkDot ) {
				if( skater.velocity.magnitude < bounceSpeed ) {
					bBounce = true;
					if( collideDebug ) {
						GeneratedPlugin.DebugLog( "bounce " + norm + " ground " + myTransform.up + " vel " + velNormSkatermode + " velocity " + skater.velocity
							+ " up " + myTransform.up + " velNorm " + skater.velNorm );
					}
				} else {
					
					BailOnFrontWheels( r, wheelNum );
					if( collideDebug ) {
						GeneratedPlugin.DebugLog( "slammed into something " + norm + " ground " + myTransform.up + " vel " + velNormSkatermode + " velocity " + skater.velocity
							+ " up " + myTransform.up + " velNorm " + skater.velNorm );
					}
				}
			} else {
				if( collideDebug ) {
					GeneratedPlugin.DebugLog( "reflect " + norm + " ground " + myTransform.up );
				}
				bReflect = true;
			}
		}
		
		if( bReflect ) {
			// Surfaces within 45 degrees of board up (local y > 0.707) are not reflected off.
			if( myTransform.InverseTransformDirection( norm ).y > .707f ) {
				if( collideDebug ) {
					GeneratedPlugin.DebugLog( "no reflect, too shallow");
				}
				return;
			}
			
			// Horizontal mirror of velocity, v - 2(v·n)n with y removed. Example: v = (0,0,10) and
			// n = (-0.6,0,-0.8) give v·n = -8 and proj = (-9.6,0,-2.8).
			Vector3 newVel = skater.velocity;
			newVel.y = 0f;
			Vector3 newNorm = norm;
			newNorm.y = 0f;
			newNorm.Normalize();
			float dot = Vector3.Dot( newVel, newNorm );
			Vector3 proj = newVel - ( ( 2f * (newNorm) ) * dot );
			
			skater.riding.turnCommitment = 0f;
			skater.facingSpeed = 0f;
			skater.pitchSpeed = 0f;
			skater.rollSpeed = 0f;
			
			
			if( proj.magnitude > 0.01f ) {
				// Heading turns about halfway (0.505) from the board rotation toward the mirrored
				// direction; full speed is kept along the new heading and any upward vertical
				// speed is halved.
				skater.myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation( proj, skater.myTransform.up ), 0.505f );
				skater.idealRotation = skater.myTransform.rotation;
				if( collideDebug ) {
					GeneratedPlugin.DebugLog( "reflect " + myTransform.rotation.eulerAngles );	
				}
				
				float vertVel = skater.velocity.y;
				
				if( vertVel > 0 ) {
					vertVel /= 2f;
				}
				boardVel =  skater.myTransform.rotation * Vector3.forward * skater.velocity.magnitude;
				boardVel.y = vertVel;
				
				// A glancing reflection, where the flattened normal lines up with skater right
				// less than noReactReflectDot, sets a backside or frontside reaction flag from the
				// side of the board the wall is on.
				if( Mathf.Abs(Vector3.Dot(MathUtil.ProjectOntoPlane(norm, boardUp).normalized, skater.myTransform.right)) < noReactReflectDot ) 
				{
					if( Vector3.Dot( myTransform.right, norm ) > 0 ) {
						skater.iReflectBS = true;
					} else {
						skater.iReflectFS = true;
					}
				}
			}
		} else if( bBounce ) {
			// Bounce applies only while moving forward along the board. A ray from one skater-up
			// above the contact, along the sweep and as long as the sweep plus the board length,
			// checks for a chest hit.
			if( Vector3.Dot( myTransform.forward, skater.velocity ) > 0 ) {
				Vector3 endd = start + skater.myTransform.up;
				Vector3 dirr = (end - start).normalized;
				if( Physics.Raycast( endd, dirr, out hit, (end - start).magnitude + boxSize.z, 1 ) ) {
					skater.iChestBounce = true;
					SetBodyTerrain( hit.collider );
				}
				// Horizontal velocity is reversed at 80%, with at least epsilonSpeed. Example:
				// (0,-1,2) becomes x 0 and z -1.6, with y kept at -1.
				boardVel.x = -skater.velocity.x * .8f;
				boardVel.z = -skater.velocity.z * .8f;
				Vector3 velNormSpeedZeroL = boardVel;
				velNormSpeedZeroL.y = 0f;
				float velNormSpeedZeroLMag = velNormSpeedZeroL.magnitude;
				if( velNormSpeedZeroLMag < epsilonSpeed ) {
					boardVel.x = epsilonSpeed * velNormSpeedZeroL.normalized.x;
					boardVel.z = epsilonSpeed * velNormSpeedZeroL.normalized.z;
				}
				
				boardVel.y = skater.velocity.y;
				skater.iBounce = true;
				if( collideDebug ) {
					GeneratedPlugin.DebugLog( "bounce boardVel " + boardVel );
				}
			}
			
		} else if( bSlide ) {
			// Slide removes only the part of velocity going into the surface. Example: v =
			// (3,0,-4) and n = (0,0,1) give slideVel = -4 and boardVel = (3,0,0).
			skater.iBounce = true;
			
			float slideVel = Vector3.Dot( skater.velocity, norm );
			
			if( slideVel < 0f) {
				boardVel = skater.velocity - 1f * norm * slideVel;
			}
			if( collideDebug ) {
				GeneratedPlugin.DebugLog( "slide " + skater.lState + " new vel " + boardVel );
			}
		} else {
			bPenetrate = true;
		}
	}
	
	
	
	
	/// <summary>
	/// Places the board from the skater's animated board bone before collision runs; rotation is
	/// handled differently for grinding, ground snapping and air.
	/// </summary>
	void SynchBoardToSkater()
	{
		Quaternion boardBoneRot = skater.boardBone.rotation;	
			
					
		// Grinding: position is copied and rotation eased toward the bone at
		// changingAngleRotLerpSpeed. The skater's rotation is saved, replaced by the grind balance
		// rotation for the call, then restored; wheel curPos values are set to their transforms.
		if( skater.grindingState ) {
			
			myTransform.position = skater.boardBone.position;
			
			Quaternion temp2 = skater.myTransform.rotation;
			Quaternion temp3 = Quaternion.identity;
			
			skater.myTransform.rotation = skater.grinding.GetRotationFromVectAndBalance( -20f * skater.riding.turnCommitment, out temp3 );
			Quaternion temp = boardBoneRot;
			
			myTransform.rotation = Quaternion.Lerp( myTransform.rotation, temp, skater.dT * skater.grinding.changingAngleRotLerpSpeed );
			
			
			skater.myTransform.rotation = temp2;
			skater.boardBone.rotation = myTransform.rotation;
			
			for( int i = 0; i < wheel.Length; i++ )
			{
				wheel[i].curPos = wheel[i].myTransform.position;	
			}
	
			
		} else if ( skater.lState != Skater.Loco.Bailing ) {
			// Snapping: the skater is briefly aligned to the ground normal while the board takes
			// the bone rotation, then set back. In replay the board eases 20% toward the bone, or
			// jumps to it when more than 90 degrees away.
			if( skater.groundSnapping ) {
				
				Quaternion oldSkaterRot = skater.myTransform.rotation;
				
				
				Vector3 gNormal = GetGroundNormal();
				if( skater.onBackWheels || skater.onFrontWheels || !skater.groundSnapping || skater.launching || ( skater.lastState == Skater.Loco.Chatting && skater.locoTimer < 0.5f ) ) {
					gNormal = GetGroundNormal();
				} else if( skater.velocity.magnitude < skater.jumping.vertLaunchSpeed ) {
					gNormal = myTransform.up;	
				}
				
				
				Vector3 boardForward = skater.myTransform.forward;
			
				// Two cross products make forward perpendicular to the ground normal: right = up ×
				// forward, then forward = right × up.
				Vector3 boardRight = Vector3.Cross( gNormal, boardForward );
				

				boardForward = Vector3.Cross(boardRight, gNormal);
				
				
				skater.myTransform.rotation = Quaternion.LookRotation(boardForward, gNormal);
				
				
				if( skater.noBoardRotFromAnim ) {
					
				} else if( skater.replay.runningFromReplay ) {
					
					if( Quaternion.Angle(boardBoneRot, myTransform.rotation ) > 90f ) {
						myTransform.rotation = boardBoneRot;
					} else {
						myTransform.rotation = Quaternion.Lerp( myTransform.rotation, boardBoneRot, 0.2f );
					}
				} else {
					myTransform.rotation = boardBoneRot;
				}
				
				myTransform.position = skater.boardBone.position;
				skater.myTransform.rotation = oldSkaterRot;
				
			} else {
				

				// Air: keep the last rotation when animation may not rotate the board; otherwise
				// follow the bone, eased at 5 * dT when interpBoardRot is set.
				if( skater.noBoardRotFromAnim ) {
					myTransform.rotation = lastRot;
				} else {
					
					if( skater.interpBoardRot ) {
						myTransform.rotation = Quaternion.Lerp( myTransform.rotation, boardBoneRot, 5f * skater.dT );
					} else {
						myTransform.rotation = boardBoneRot;
					}
				}
				myTransform.position = skater.boardBone.position;
			}
		}
	}
	
	
	/// <summary>
	/// Casts along the edges of the board box's top. Where geometry cuts an edge, that edge pivots
	/// so its far corner lands on the surface, the board rotates to the new rectangle, and board
	/// and skater shift so the pivot corner stays put. The front edge is tried before the back, and
	/// the left edge before the right.
	/// </summary>
	private bool AdjustBoardRotBasedOnCollision()
	{
		bool gotSomething = false;
		
		
		// Top corners with the default box: corner0 (-0.1,0.065,0.6), corner1 (0.1,0.065,0.6),
		// corner2 (0.1,0.065,-0.6), corner3 (-0.1,0.065,-0.6), each then moved into world space.
		Vector3 boardCorner0 = boxCenter;
		boardCorner0.x -= boxSize.x / 2f;
		boardCorner0.y += boxSize.y / 2f;
		boardCorner0.z += boxSize.z / 2f;
		Vector3 corner0 = myTransform.rotation * boardCorner0 + myTransform.position;	
		
		boardCorner0.x *= -1f;
		Vector3 corner1 = myTransform.rotation * boardCorner0 + myTransform.position;	
		
		boardCorner0.z *= -1f;
		Vector3 corner2 = myTransform.rotation * boardCorner0 + myTransform.position;
		
		boardCorner0.x *= -1f;
		Vector3 corner3 = myTransform.rotation * boardCorner0 + myTransform.position;
		
		
		Vector3 newCorner0 = corner0;
		Vector3 newCorner1 = corner1;
		Vector3 newCorner2 = corner2;
		Vector3 newCorner3 = corner3;
		
		
		
		Vector3 startP, endP;
		bool gotSide = false;
		bool gotBack = false;
		bool gotOtherSide = false;
		
		bool gotOtherBack = false;
		
		bool rev;
		
		Vector3 gotPoint = Vector3.zero;
		
		// Each edge is cast from its higher corner toward its lower one.
		if( corner0.y > corner1.y ) {
			startP = corner0;
			endP = corner1;
		} else {
			startP = corner1;
			endP = corner0;
		}
		// The corner at the ray's end is replaced by the point found from the hits, and its
		// neighbour on the other edge moves by the same amount, which keeps the rectangle's shape.
		if( HandleSide( startP, endP, out rev, out gotPoint, boxSize.x ) ) {
			if( !rev ) {
				if( corner0.y > corner1.y ) {
					newCorner1 = gotPoint;
					newCorner2 += newCorner1 - corner1;
							
				} else {
					newCorner0 = gotPoint;
					newCorner3 += newCorner0 - corner0;
				}
			} else {
				if( corner0.y > corner1.y ) {
					newCorner0 = gotPoint;
					newCorner3 += newCorner0 - corner0;		
				} else {
					newCorner1 = gotPoint;
					newCorner2 += newCorner1 - corner1;
				}
			}
			gotSomething = true;
			gotSide = true;
		} 
		
		
		if( !gotSide ) {
			if( corner3.y > corner2.y ) {
				startP = corner3;
				endP = corner2;
			} else {
				startP = corner2;
				endP = corner3;
			}
			if( HandleSide( startP, endP, out rev, out gotPoint, boxSize.x ) ) {
				if( !rev ) {
					if( corner3.y > corner2.y ) {
						newCorner2 = gotPoint;
						newCorner1 += newCorner2 - corner2;
								
					} else {
						newCorner3 = gotPoint;
						newCorner0 += newCorner3 - corner3;
					}
				} else {
					if( corner3.y > corner2.y ) {
						newCorner3 = gotPoint;
						newCorner0 += newCorner3 - corner3;		
					} else {
						newCorner2 = gotPoint;
						newCorner1 += newCorner2 - corner2;
					}
				}
				gotSomething = true;
				gotOtherSide = true;
			} 
		}
		
		if( corner0.y > corner3.y ) {
			startP = corner0;
			endP = corner3;
		} else {
			startP = corner3;
			endP = corner0;
		}
		if( HandleSide( startP, endP, out rev, out gotPoint, boxSize.z ) ) {
			if( !rev ) {
				if( corner0.y > corner3.y ) {
					newCorner3 = gotPoint;
					newCorner2 += newCorner3 - corner3;
						
				} else {
					newCorner0 = gotPoint;
					newCorner1 += newCorner0 - corner0;
				}
			} else {
				if( corner0.y > corner3.y ) {
					newCorner0 = gotPoint;
					newCorner1 += newCorner0 - corner0;
						
				} else {
					newCorner3 = gotPoint;
					newCorner2 += newCorner3 - corner3;
				}
			}
			gotSomething = true;
			gotBack = true;
		} 
		
		if( !gotBack ) {
			if( corner1.y > corner2.y ) {
				startP = corner1;
				endP = corner2;
			} else {
				startP = corner2;
				endP = corner1;
			}
			if( HandleSide( startP, endP, out rev, out gotPoint, boxSize.z ) ) {
				if( !rev ) {
					if( corner1.y > corner2.y ) {
						newCorner2 = gotPoint;
						newCorner3 += newCorner2 - corner2;
							
					} else {
						newCorner1 = gotPoint;
						newCorner0 += newCorner1 - corner1;
					}
				} else {
					if( corner1.y > corner2.y ) {
						newCorner1 = gotPoint;
						newCorner0 += newCorner1 - corner1;
							
					} else {
						newCorner2 = gotPoint;
						newCorner3 += newCorner2 - corner2;
					}
				}
				gotSomething = true;
				gotOtherBack = true;
			} 
		}
		
		
		if( gotSomething ) {
			// Rebuilds right and forward from the moved corners, using the opposite pair when
			// corner 2 did not move.
			Vector3 newSideRight = newCorner2 - newCorner3;
			Vector3 newSideForward = newCorner1 - newCorner2;
			
			if( newCorner2 == corner2 ) {
				newSideRight = newCorner1 - newCorner0;
				
				newSideForward = newCorner0 - newCorner3;
			}
			Quaternion oldRot = myTransform.rotation;
			
			if( skater.lState != Skater.Loco.Dismounting && !skater.noBoardRotFromColl ) {
				SetBoardRotFromForwardAndRightWithLimits( newSideForward, newSideRight );
			}
			
			
			
			// corrective is the pivot corner's offset in board space; oldRot * c - newRot * c
			// moves the board so that corner keeps its world position through the rotation.
			// Example: a pivot at local (0.1,0,0), an identity old rotation and a 90 degree yaw
			// give (0.1,0,0) - (0,0,-0.1) = (0.1,0,0.1).
			Vector3 corrective = Vector3.zero;
			
			if( gotSide ) {
				if( corner0 == newCorner0 ) {
					corrective -= boxSize.x / 2f * Vector3.right;
				} else {
					corrective += boxSize.x / 2f * Vector3.right;
				}
			} else if( gotOtherSide ) {
				if( corner3 == newCorner3 ) {
					corrective -= boxSize.x / 2f * Vector3.right;
				} else {
					corrective += boxSize.x / 2f * Vector3.right;
				}
			}
			
			if( gotBack ) {
				if( corner0 == newCorner0 ) {
					corrective += boxSize.z / 2f * Vector3.forward;
				} else {
					corrective -= boxSize.z / 2f * Vector3.forward;
				}
			} else if( gotOtherBack ) {
				if( corner1 == newCorner1 ) {
					corrective += boxSize.z / 2f * Vector3.forward;
				} else {
					corrective -= boxSize.z / 2f * Vector3.forward;
				}
			}
			
			corrective = oldRot * corrective - myTransform.rotation * corrective;
			
			myTransform.position += corrective;
			skater.myTransform.position += corrective;
			
			skater.iInternalCollision = true;	
			if( collideDebug ) {
				GeneratedPlugin.DebugLog( "internal collision corner0 " + corner0 + " corner1 " + corner1
					+ " corner2 " + corner2 + " corner3 " + corner3 + " newcorner0 " + newCorner0 + " newcorner1 " + newCorner1 +
					 " newcorner2 " + newCorner2 + " newcorner3 " + newCorner3	+ " y " + myTransform.up.y );
			}	
			
			if( bDebugLines ) {
				Debug.DrawLine( newCorner0, newCorner1, Color.red );
				
			}
			if( bDebugLines ) {
				Debug.DrawLine( newCorner1, newCorner2, Color.red );
				
			}
			if( bDebugLines ) {
				Debug.DrawLine( newCorner2, newCorner3, Color.red );
				
			}
			if( bDebugLines ) {
				Debug.DrawLine( newCorner3, newCorner0, Color.red );
				
			}
									
			skater.iWheelCollided = true;
		}
		
		
		return gotSomething;
	}
	
	/// <summary>
	/// Sets the airborne, bail, landing, grind and ramp flags after the wheel passes. In replay it
	/// only looks for ramps within 10 and then rails within 1. Otherwise it checks the wheel
	/// contact pattern, sweeps the pelvis since last frame, compares with terrain height, probes
	/// ahead for landing while airborne, and scans nearby rails and ramps.
	/// </summary>
	void TestAir()
	{
		if( skater.replay.runningFromReplay ) {
			Collider[] c = Physics.OverlapSphere(myTransform.position, 10, 1 );
			for( int i = 0; i < c.Length; i++ )
			{
				if( CheckObjectForRamp(c[i].gameObject) ) {
					return;	
				}
			}
			c = Physics.OverlapSphere(myTransform.position, 1, 1 );
			for( int i = 0; i < c.Length; i++ )
			{
				CheckObjectForGrind( c[i].gameObject );
			}
			return;
		}
			
		if( wheel.Length == 4 ) {
				
			// Airborne with four wheels when: fewer than two ground contacts; exactly two while
			// nearly stopped; exactly two while a leading wheel is off (0 or 1 going forward, 2 or
			// 3 going backward); or in a manual with both wheels of the grounded axle off.
			if( ( wheelsCollidingWithNotWall < 2 && !skater.onBackWheels && !skater.onFrontWheels)
					|| (wheelsCollidingWithNotWall == 2 && !skater.onBackWheels && !skater.onFrontWheels && skater.velocity.magnitude < epsilonSpeed )
					|| (wheelsCollidingWithNotWall == 2 && !skater.onBackWheels && !skater.onFrontWheels && Vector3.Dot(skater.velocity, myTransform.forward) > 0f && (!wheel[0].collidedThisFrame || !wheel[1].collidedThisFrame ) )
					|| (wheelsCollidingWithNotWall == 2 && !skater.onBackWheels && !skater.onFrontWheels && Vector3.Dot(skater.velocity, myTransform.forward) < 0f && (!wheel[2].collidedThisFrame || !wheel[3].collidedThisFrame ) )
					|| (wheelsCollidingWithNotWall <= 2 && skater.onBackWheels && (!wheel[2].collidedThisFrame && !wheel[3].collidedThisFrame) ) 
					|| (wheelsCollidingWithNotWall <= 2 && skater.onFrontWheels && (!wheel[0].collidedThisFrame && !wheel[1].collidedThisFrame) )
					) {
				skater.iAir = true;
			}
		} else {
			// Two-contact rule: airborne when none is grounded, or when only one is and the
			// leading contact (0 forward, 1 backward) is the one off.
			if( wheelsCollidingWithNotWall == 0 ) {
				skater.iAir = true;
			} else if( wheelsCollidingWithNotWall == 1 && ( (Vector3.Dot( skater.velocity, myTransform.forward ) > 0f && !wheel[0].collidedThisFrame) 
						|| ( Vector3.Dot( skater.velocity, myTransform.forward ) < 0f && !wheel[1].collidedThisFrame) ) ) {
				skater.iAir = true;
			}
		}
		
		// Skipped just after a teleport, when the pelvis sweep would span the jump, and in
		// StartRun.
		if( !skater.bTeleportedLastFrame && skater.lState != Skater.Loco.StartRun ) {
			
			// Any collider between last frame's and this frame's pelvis position causes a bail,
			// and the hit is recorded as ground normal, ground point and body terrain.
			if( Physics.Raycast(lastPelvisPos, (skater.pelvis.position - lastPelvisPos).normalized, out hit, (skater.pelvis.position - lastPelvisPos).magnitude, 1 ) )
			{ 
	        	GeneratedPlugin.DebugLog( skater.name + " skater delta pelvis ray " + skater.pelvis.position + " from " + lastPelvisPos + " hit " + hit.point + " obj " + hit.collider.gameObject.name +
					" wheels " + wheelsColliding + " not wall " + wheelsCollidingWithNotWall);
	        	skater.iBail = true;
				groundNormal = hit.normal;
				groundPoint = hit.point;
				lastPelvisPos = skater.pelvis.position;
				SetBodyTerrain( hit.collider );
				return;
			}
			// Bails when the skater is more than 2 below the sampled terrain surface (height plus
			// the terrain's origin y).
			if( Terrain.activeTerrain.SampleHeight(skater.myTransform.position) + Terrain.activeTerrain.transform.position.y > skater.myTransform.position.y + 2f )
			{
				skater.iBail = true;
				lastPelvisPos = skater.pelvis.position;
				GeneratedPlugin.DebugLog( "2m below surface " + Terrain.activeTerrain.SampleHeight(skater.myTransform.position) + " me " + skater.myTransform.position.y );
				return;
			}
		}
		
		if( skater.iAir ) {
			
			// While airborne, solid geometry within 1 along board up from the pelvis counts as
			// upside down and bails.
			if( !skater.bTeleportedLastFrame && Physics.Raycast( skater.pelvis.position, myTransform.up, out hit, 1f, 1 ) ) {
				skater.iBail = true;
				GeneratedPlugin.DebugLog( "upsidedown bail " + hit.collider.name + " boardUp " + myTransform.up + " for " + skater.name );
				groundNormal = hit.normal;
				groundPoint = hit.point;
				return;
			}
			
			// The probe point is the leading axle's midpoint (wheels 0 and 1 when moving along
			// board forward, 2 and 3 otherwise; wheel 0 or 1 on skis), cast down board up from 0.1
			// above it.
			Vector3 probePos = wheel[0].transform.position;
			if( wheel.Length == 4 ) {
				probePos = (wheel[0].transform.position + wheel[1].transform.position )/ 2f;
			}
			float dot = Vector3.Dot( myTransform.forward, skater.velNorm );
			if( dot < 0f ) {
				probePos = wheel[1].transform.position;
				if( wheel.Length == 4 ) {
					probePos = (wheel[2].transform.position + wheel[3].transform.position ) / 2f;
				} 
			}
			if( skater.groundSnapping || skater.VertState(skater.lState) ) {
				probeLength = 1.5f;
			} else {
				probeLength = 1.5f;	
			}
			if( bDebugLines ) {
				Debug.DrawLine( probePos + myTransform.up * .1f, probePos + myTransform.up * .1f - myTransform.up * probeLength, Color.black );
			}
			// A hit updates groundNormal and groundPoint. A rail hit stops here; otherwise a
			// surface within 60 degrees of board up flags an upcoming landing. A miss sets
			// groundNormal to world up.
			if( Physics.Raycast( probePos + myTransform.up * .1f, -myTransform.up, out hit, probeLength, 1 ) ) {
				groundNormal = hit.normal;
				groundPoint = hit.point;
				if( CheckObjectForGrind( hit.collider.gameObject ) ) {
					GeneratedPlugin.DebugLog( "land probe hit grind" );
					return;
				} else {
					if( bDebugLines ) {
						Debug.DrawLine( probePos + myTransform.up * .1f, hit.point, Color.black );
					}
					
					if( Vector3.Dot(hit.normal, myTransform.up) > .5f ) {
						skater.iLandAhoy = true;
					}
				}
			} else {
				if( bDebugLines ) {
					Debug.DrawLine( probePos + myTransform.up * .1f, probePos + myTransform.up * .1f - myTransform.up * probeLength, Color.red );
				}
				groundNormal = Vector3.up;
			}
			if( !skater.iGrind ) {
				// Airborne and not grinding: check rails within 0.5 of the board.
				Collider[] c = Physics.OverlapSphere(myTransform.position, .5f, 1 );
				for( int i = 0; i < c.Length; i++ )
				{
					CheckObjectForGrind( c[i].gameObject );
				}
			}
		} else if ( skater.lState == Skater.Loco.Grinding && skater.grindOn ) {
			
			// Grinding on top: refresh groundNormal from a ray of length 2 that starts 1 above the
			// board.
			if( Physics.Raycast( myTransform.position + myTransform.up, -myTransform.up, out hit, 2f, 1 ) ) {
				groundNormal = hit.normal;
			}
		}
		// Not grinding: rails within 1 are checked, and a non-zero grindIndex after a check clears
		// iGrind.
		if( !skater.iGrind ) {
			Collider[] c = Physics.OverlapSphere(myTransform.position, 1f, 1 );
			
			for( int i = 0; i < c.Length; i++ )
			{
				CheckObjectForGrind( c[i].gameObject );
				if( grindIndex != 0 ) {
					skater.iGrind = false;	
				}
			}
			
			
			// Grounded skaters look for ramps within half the distance covered in one jump window;
			// speed 10 and a window of 0.4 give a radius of 2.
			if( !skater.iAir ) {
				float rampDetectionDist = skater.speed * skater.input.jumpWindowLength * .5f;
				c = Physics.OverlapSphere(myTransform.position, rampDetectionDist, 1 );
				for( int i = 0; i < c.Length; i++ )
				{
					CheckObjectForRamp( c[i].gameObject );
				}
			}
		}
				
		// Stored for the next pelvis sweep; some earlier returns skip this, which leaves the older
		// position in place.
		lastPelvisPos = skater.pelvis.position;	
	}
	
	/// <summary>
	/// Chooses the push-only or the rotating internal collision response, depending on whether
	/// collisions may rotate the board.
	/// </summary>
	private void InternalCollision()
	{
		if( skater.noBoardRotFromColl ) {
			AdjustBoardPosBasedOnCollision();
		} else {
			AdjustBoardRotBasedOnCollision();
		}
	}
	
	/// <summary>
	/// Turns ground contacts into board orientation and height for one pass. With one or two
	/// contacts, a wheel pair looked up by num fixes one axis and the ground normal gives the
	/// other; otherwise three wheel positions give both axes. Nothing happens while bailing or when
	/// no wheel is on ground.
	/// </summary>
	private void WheelsToBoardRotationAndElevation()
	{
		Vector3 pointA, pointB, pointC;
		Vector3 boardForward = myTransform.forward;
		Vector3 boardRight = myTransform.right;
		Vector3 center = myTransform.position;
		Vector3 gNormal = GetGroundNormal();
		
		if( skater.iBail ) {
			return;
		}
		if( wheelsCollidingWithNotWall == 0 ) {
			return;
		}
		
		// Partial contact needs one or two ground wheels, not both manual flags at once, and a
		// state other than Falling, VertAir and VertSwitchFeet.
		bool partialContact = ( wheelsCollidingWithNotWall == 1 || wheelsCollidingWithNotWall == 2 )
			&& ( !skater.onFrontWheels || !skater.onBackWheels )
			&& skater.lState != Skater.Loco.Falling && skater.lState != Skater.Loco.VertAir && skater.lState != Skater.Loco.VertSwitchFeet;
		
		if( partialContact ) {
			// Pairs 1-2 and 3-4 are used as across-board (right) axes and pairs 1-4 and 2-3 as
			// along-board (forward) axes; the centre becomes the pair's midpoint. A single contact
			// only sets the centre.
			if( GetWheel(1).collidedThisFrame && GetWheel(2).collidedThisFrame ) {
				pointA = GetWheel(1).curPos;
				pointB = GetWheel(2).curPos;
				boardRight = (pointB - pointA).normalized;
				boardForward = Vector3.Cross( boardRight, gNormal );
				DetermineBoardRotFromForwardRight( boardForward, boardRight );
				center = (GetWheel(1).curPos + GetWheel(2).curPos) / 2f;
			} else if( GetWheel(3).collidedThisFrame && GetWheel(4).collidedThisFrame ) {
				pointA = GetWheel(4).curPos;
				pointB = GetWheel(3).curPos;
				boardRight = (pointB - pointA).normalized;
				boardForward = Vector3.Cross( boardRight, gNormal );
				DetermineBoardRotFromForwardRight( boardForward, boardRight );
				center = (GetWheel(4).curPos + GetWheel(3).curPos) / 2f;
			} else if( GetWheel(1).collidedThisFrame && GetWheel(4).collidedThisFrame ) {
				pointA = GetWheel(1).curPos;
				pointB = GetWheel(4).curPos;
				boardForward = (pointA - pointB).normalized;
				boardRight = Vector3.Cross( gNormal, boardForward );
				DetermineBoardRotFromForwardRight( boardForward, boardRight );
				center = (GetWheel(1).curPos + GetWheel(4).curPos) / 2f;
			} else if( GetWheel(2).collidedThisFrame && GetWheel(3).collidedThisFrame ) {
				pointA = GetWheel(2).curPos;
				pointB = GetWheel(3).curPos;
				boardForward = (pointA - pointB).normalized;
				boardRight = Vector3.Cross( gNormal, boardForward );
				DetermineBoardRotFromForwardRight( boardForward, boardRight );
				center = (GetWheel(2).curPos + GetWheel(3).curPos) / 2f;
			} else {
				for( int i = 0; i < 4; i++ )
				{
					if( wheel[i].collidedThisFrame ) {
						center = wheel[i].curPos;
						break;
					}
				}
			}
		} else {
			// Otherwise three wheel positions give right and forward as edge directions, and the
			// centre is the midpoint of a diagonal pair; a wheel that did not collide this pass
			// contributes whatever curPos the pass left it.
			Wheel w = GetWheel(1);
			if( w.collidedThisFrame ) {
				pointA = w.curPos;
				w = GetWheel(3);
				if( w.collidedThisFrame ) {
					pointB = w.curPos;
					w = GetWheel(4);
					if( w.collidedThisFrame ) {
						pointC = w.curPos;
						boardRight = (pointB - pointC).normalized;
						boardForward = (pointA - pointC).normalized;
						center = (pointA + pointB) / 2f;
					} else {
						pointC = GetWheel(2).curPos;
						boardRight = (pointC - pointA).normalized;
						boardForward = (pointC - pointB).normalized;
						center = (pointB + pointA) / 2f;
					}
				} else {
					pointB = GetWheel(2).curPos;
					pointC = GetWheel(4).curPos;
					boardRight = (pointB - pointA).normalized;
					boardForward = (pointA - pointC).normalized;
					center = (pointB + pointC) / 2f;
				}
			} else {
				pointA = GetWheel(2).curPos;
				pointB = GetWheel(3).curPos;
				pointC = GetWheel(4).curPos;
				boardRight = (pointB - pointC).normalized;
				boardForward = (pointA - pointB).normalized;
				center = (pointA + pointC) / 2f;
			}
			DetermineBoardRotFromForwardRight( boardForward, boardRight );
		}
		
		// The centre drops by the wheel radius to pivot height; in a manual it becomes the
		// grounded axle's midpoint instead.
		float radius = ballRadius;
		if( skater.onBackWheels ) {
			center = (wheel[2].curPos + wheel[3].curPos) / 2f;
			center -= radius * myTransform.up;
		} else if( skater.onFrontWheels ) {
			center = (wheel[0].curPos + wheel[1].curPos) / 2f;
			center -= radius * myTransform.up;
		} else {
			center -= radius * myTransform.up;
		}
		DetermineBoardFromCenter( center );
	}
	
	/// <summary>
	/// Two contacts: board forward runs from contact 1 to contact 0, up is forward × right, and the
	/// board is centred between them. With no ground contact it only realigns up to the skater in
	/// the Gate state.
	/// </summary>
	private void SkiToBoardRotationAndElevation()
	{
		if( wheelsCollidingWithNotWall == 0 ) {
			if( skater.lState == Skater.Loco.Gate ) {
				myTransform.rotation = Quaternion.LookRotation( myTransform.forward, skater.myTransform.up );
			}
			return;
		}
		Vector3 center = (wheel[0].curPos + wheel[1].curPos) / 2f;
		Vector3 skiForward = (wheel[0].curPos - wheel[1].curPos).normalized;
		Vector3 skiUp = Vector3.Cross( skiForward, myTransform.right );
		myTransform.rotation = Quaternion.LookRotation( skiForward, skiUp );
		DetermineBoardFromCenter( center );
	}
	
	/// <summary>
	/// Applies the new rotation only when not in a manual and collisions may rotate the board; in a
	/// manual during PreFalling or VertPreFalling it aligns up to the ground normal and keeps
	/// forward; otherwise rotation is left alone.
	/// </summary>
	private void DetermineBoardRotFromForwardRight( Vector3 forward, Vector3 right )
	{
		if( !skater.onBackWheels && !skater.onFrontWheels && !skater.noBoardRotFromColl ) {
			SetBoardRotFromForwardAndRightWithLimits( forward, right );
		} else if( skater.lState == Skater.Loco.PreFalling || skater.lState == Skater.Loco.VertPreFalling ) {
			right = Vector3.Cross( myTransform.forward, GetGroundNormal() );
			forward = Vector3.Cross( GetGroundNormal(), right );
			myTransform.rotation = Quaternion.LookRotation( forward, GetGroundNormal() );
		}
	}
	
	/// <summary>
	/// Moves board and skater along board up so the board sits at center; elevation is the signed
	/// distance along up, so a centre 0.03 above gives a 0.03 lift. When every wheel is on ground
	/// flatter than about 31 degrees (normal.y &gt; 0.86) and the skater is fine, once per second
	/// the pose enters a four-slot safe history, with the oldest in slot 0.
	/// </summary>
	private void DetermineBoardFromCenter( Vector3 center )
	{
		if( wheelsColliding == 0 ) {
			return;
		}
		float elevation = Vector3.Dot( center - myTransform.position, myTransform.up );
		myTransform.position += myTransform.up * elevation;
		skater.myTransform.position += myTransform.up * elevation;
		
		if( !skater.sNoGood && !skater.iBail && !skater.iBounce && wheel.Length == wheelsCollidingWithNotWall ) {
			bool flatGround = ( wheel.Length == 4 && wheel[0].groundNorm.y > 0.86f && wheel[1].groundNorm.y > 0.86f && wheel[2].groundNorm.y > 0.86f && wheel[3].groundNorm.y > 0.86f )
				|| ( wheel.Length == 2 && wheel[0].groundNorm.y > 0.86f && wheel[1].groundNorm.y > 0.86f );
			if( flatGround ) {
				if( safePosTimer <= 0f ) {
					for( int i = 0; i < 3; i++ )
					{
						skater.safePos[i] = skater.safePos[i + 1];
						skater.safeRot[i] = skater.safeRot[i + 1];
						skater.safeVel[i] = skater.safeVel[i + 1];
					}
					safePosTimer = 1f;
					skater.safePos[3] = myTransform.position;
					skater.safeRot[3] = myTransform.rotation;
					skater.safeVel[3] = skater.velocity;
				} else {
					safePosTimer -= skater.dT;
				}
			}
		}
	}
	
	/// <summary>
	/// Casts from start to end and, when a non-rail is hit, casts back from end to start. The
	/// return hit is projected onto the first hit's plane, and the returned corner lies sideLength
	/// from start toward that point, so the edge keeps its length while turning onto the surface. A
	/// rail hit or a missing return hit gives false; reversed comes back false on every path.
	/// </summary>
	private bool HandleSide( Vector3 start, Vector3 end, out bool reversed, out Vector3 newBoardCorner, float sideLength ) {
		
		Vector3 newRayHit = Vector3.zero;
		Vector3 outsideRayHit = Vector3.zero;
		Vector3 otherOutsideNorm = Vector3.zero;
		
		newBoardCorner = Vector3.zero;
		
		reversed = false;
		if( Physics.Raycast( start, (end - start).normalized, out hit, (start - end).magnitude, 1 ) )
		{
			outsideRayHit = hit.point;
			otherOutsideNorm = hit.normal;
			if( CheckObjectForGrind( hit.collider.gameObject ) ) {
				return false;
			}
			
			if( Physics.Raycast( end, (start - end).normalized, out hit, (start - end).magnitude, 1 ) )
			{
				if( CheckObjectForGrind( hit.collider.gameObject ) ) {
					return false;
				}
				newRayHit = hit.point;
				
				// relPosLength moves the return hit along the first normal until it lies in the
				// first hit's plane.
				float relPosLength = Vector3.Dot( (outsideRayHit - newRayHit), otherOutsideNorm );
				Vector3 projPoint = newRayHit + relPosLength * otherOutsideNorm;
				
				
				newBoardCorner = (projPoint - start).normalized * sideLength + start;
				
				if( collideDebug ) {
							
				GeneratedPlugin.DebugLog( "Internal side 2 " + hit.collider.gameObject );
				}
				return true;
				
			} else {
				return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Push-only variant: tries the front, back, left and right top edges in that order, moves
	/// board and skater by one offset on the first blocked edge, then stops. Rail hits also get a
	/// grind check.
	/// </summary>
	void AdjustBoardPosBasedOnCollision()
	{
		
		Vector3 boardCorner0 = boxCenter;
		boardCorner0.x -= boxSize.x / 2f;
		boardCorner0.y += boxSize.y / 2f;
		boardCorner0.z += boxSize.z / 2f;
		Vector3 corner0 = myTransform.rotation * boardCorner0 + myTransform.position;	
		
		boardCorner0.x *= -1f;
		Vector3 corner1 = myTransform.rotation * boardCorner0 + myTransform.position;	
		
		boardCorner0.z *= -1f;
		Vector3 corner2 = myTransform.rotation * boardCorner0 + myTransform.position;
		
		boardCorner0.x *= -1f;
		Vector3 corner3 = myTransform.rotation * boardCorner0 + myTransform.position;
		
		
		Vector3 startP, endP;
		RaycastHit hit, hit1;
		
		if( corner0.y > corner1.y ) {
			startP = corner0;
			endP = corner1;
		} else {
			startP = corner1;
			endP = corner0;
		}
		
		if( Physics.Raycast( startP, (endP - startP).normalized, out hit, (startP - endP).magnitude, 1 ) )
		{
			CheckObjectForGrind( hit.collider.gameObject );
			
			if( Physics.Raycast( endP, (startP - endP).normalized, out hit1, (startP - endP).magnitude, 1 ) )
			{
				// Blocked both ways: shift by the in-plane offset from the forward hit to the
				// return hit projected onto its plane.
				float relPosLength = Vector3.Dot( (hit.point - hit1.point), hit.normal );
				Vector3 projPoint = hit1.point + relPosLength * hit.normal;
				
				
				Vector3 diff = projPoint - hit.point;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
				
			} else {
				
				// Blocked one way only: move along that hit's normal by the far corner's distance
				// from the hit plane, which puts that corner on the plane.
				Vector3 diff = Vector3.Dot( hit.point - endP, hit.normal ) * hit.normal;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
			}
			
		} else
		{
			if( Physics.Raycast( endP, (startP - endP).normalized, out hit1, (startP - endP).magnitude, 1 ) )
			{
				Vector3 diff = Vector3.Dot( hit1.point - startP, hit1.normal ) * hit1.normal;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
			}
		}
		
		if( corner3.y > corner2.y ) {
			startP = corner3;
			endP = corner2;
		} else {
			startP = corner2;
			endP = corner3;
		}
		
		if( Physics.Raycast( startP, (endP - startP).normalized, out hit, (startP - endP).magnitude, 1 ) )
		{
			CheckObjectForGrind( hit.collider.gameObject );
			
			if( Physics.Raycast( endP, (startP - endP).normalized, out hit1, (startP - endP).magnitude, 1 ) )
			{
				float relPosLength = Vector3.Dot( (hit.point - hit1.point), hit.normal );
				Vector3 projPoint = hit1.point + relPosLength * hit.normal;
				
				
				Vector3 diff = projPoint - hit.point;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
				
			} else {
				
				Vector3 diff = Vector3.Dot( hit.point - endP, hit.normal ) * hit.normal;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
			}
			
		} else
		{
			if( Physics.Raycast( endP, (startP - endP).normalized, out hit1, (startP - endP).magnitude, 1 ) )
			{
				Vector3 diff = Vector3.Dot( hit1.point - startP, hit1.normal ) * hit1.normal;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
			}
		}
		
		
		if( corner0.y > corner3.y ) {
			startP = corner0;
			endP = corner3;
		} else {
			startP = corner3;
			endP = corner0;
		}
		
		if( Physics.Raycast( startP, (endP - startP).normalized, out hit, (startP - endP).magnitude, 1 ) )
		{
			CheckObjectForGrind( hit.collider.gameObject );
			
			if( Physics.Raycast( endP, (startP - endP).normalized, out hit1, (startP - endP).magnitude, 1 ) )
			{
				float relPosLength = Vector3.Dot( (hit.point - hit1.point), hit.normal );
				Vector3 projPoint = hit1.point + relPosLength * hit.normal;
				
				
				Vector3 diff = projPoint - hit.point;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
				
			} else {
				
				Vector3 diff = Vector3.Dot( hit.point - endP, hit.normal ) * hit.normal;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
			}
			
		} else
		{
			if( Physics.Raycast( endP, (startP - endP).normalized, out hit1, (startP - endP).magnitude, 1 ) )
			{
				Vector3 diff = Vector3.Dot( hit1.point - startP, hit1.normal ) * hit1.normal;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
			}
		}
		
		if( corner1.y > corner2.y ) {
			startP = corner1;
			endP = corner2;
		} else {
			startP = corner2;
			endP = corner1;
		}
		
		if( Physics.Raycast( startP, (endP - startP).normalized, out hit, (startP - endP).magnitude, 1 ) )
		{
			CheckObjectForGrind( hit.collider.gameObject );
			
			if( Physics.Raycast( endP, (startP - endP).normalized, out hit1, (startP - endP).magnitude, 1 ) )
			{
				float relPosLength = Vector3.Dot( (hit.point - hit1.point), hit.normal );
				Vector3 projPoint = hit1.point + relPosLength * hit.normal;
				
				
				Vector3 diff = projPoint - hit.point;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
				
			} else {
				
				Vector3 diff = Vector3.Dot( hit.point - endP, hit.normal ) * hit.normal;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
			}
			
		} else
		{
			if( Physics.Raycast( endP, (startP - endP).normalized, out hit1, (startP - endP).magnitude, 1 ) )
			{
				Vector3 diff = Vector3.Dot( hit1.point - startP, hit1.normal ) * hit1.normal;
				
				skater.myTransform.position += diff;
				myTransform.position += diff;
				return;
			}
		}
		
	}
	
	
	/// <summary>
	/// Refuses forward and right within about 2.6 degrees of parallel (|dot| &gt; 0.999), because
	/// their cross product would be near zero. Up is forward × right, and this local shadows the
	/// groundNormal field.
	/// </summary>
	private void SetBoardRotFromForwardAndRightWithLimits( Vector3 forward, Vector3 right ) {
		
		if( skater.lState == Skater.Loco.Dismounting ) {
			return;	
		}
		if( Mathf.Abs(Vector3.Dot( forward, right )) > .999f ) {
			GeneratedPlugin.DebugLog( "chasing error -- setboard rot failed " + forward + " " + right + 
					" wheelsColliding " + wheelsColliding + " wheelsCollidingNotWall " + wheelsCollidingWithNotWall);
			return;	
		} 
		
		Vector3 groundNormal = Vector3.Cross( forward, right );
		myTransform.rotation = Quaternion.LookRotation( forward, groundNormal );
		
	}
	
	/// <summary>
	/// Sets the skater's ideal rotation from the ground under the board, softened by a pitch
	/// threshold, and picks how fast the skater turns toward it. Skim mode eases the board halfway
	/// toward the groundNormal field and then carries on. Dismounting and no contact return early;
	/// launching and manuals return early with their own targets.
	/// </summary>
	void SetSkaterIdealRot() {
		
		Vector3 gNormal = GetGroundNormal();
	
		if( skater.onBackWheels || skater.onFrontWheels || !skater.groundSnapping || skater.launching || ( skater.lastState == Skater.Loco.Chatting && skater.locoTimer < 0.5f ) ) {
			gNormal = GetGroundNormal();
		} else if( skater.velocity.magnitude < skater.jumping.vertLaunchSpeed ) {
			gNormal = myTransform.up;	
		}
		
		if( skater.iSkim ) {
			skater.idealRotLerpSpeed = 1f;
			Vector3 boardForward = myTransform.forward;
			
			Vector3 boardRight = Vector3.Cross( groundNormal, boardForward );
			
			boardForward = Vector3.Cross(boardRight, groundNormal);
			myTransform.rotation = Quaternion.Slerp( myTransform.rotation, Quaternion.LookRotation(boardForward, groundNormal), 0.5f );
			
			GeneratedPlugin.DebugLog( "skim ");
		} else {
			if( skater.lState == Skater.Loco.Dismounting ) {
				return;	
			}
			
			if( wheelsColliding == 0 ) {
				return;	
			}
			
			// Launching, unless it is an acid drop: face along velocity, with up taken from the
			// averaged normals of wheels 0 and 1.
			if( skater.launching && !skater.jumping.acidDrop ) {
				Vector3 groundNormal2 = ( wheel[0].groundNorm + wheel[1].groundNorm ) / 2f;
				skater.idealRotation = Quaternion.LookRotation(skater.velocity, groundNormal2);
				skater.idealRotLerpSpeed = 10f;
				return;
			}
			if( skater.onBackWheels || skater.onFrontWheels ) {
				
				Vector3 boardForward2 = skater.myTransform.forward;
				
				Vector3 boardRight2 = Vector3.Cross( gNormal, boardForward2 );
				
				boardForward2 = Vector3.Cross(boardRight2, gNormal);
				
				
				skater.idealRotation = Quaternion.LookRotation(boardForward2, gNormal);
				
				skater.idealRotLerpSpeed = 10f;
				GeneratedPlugin.DebugLog( "on back wheels " + GetGroundNormal() );
				return;
			} else if( skater.landing ) {
				skater.idealRotLerpSpeed = landingIdealRotLerp;
			} else if( skater.iPipeUp || skater.iPipeDown ) {
				skater.idealRotLerpSpeed = 0.75f / skater.dT;
			} else {
				skater.idealRotLerpSpeed = skaterSlopeLerp;
			}
		}
		
		// Pitch threshold: a tilt smaller than skaterToBoardPitchThreshold keeps the skater
		// upright, and a larger one is reduced by it. With 30, a 45 degree slope gives a 15 degree
		// skater tilt and a 20 degree slope gives none.
		Quaternion ftR = Quaternion.FromToRotation( Vector3.up, gNormal );
		float fromPitch = 0f;
		Vector3 axis = Vector3.zero;
		ftR.ToAngleAxis(out fromPitch, out axis );
		fromPitch = MathUtil.ClampAngle180(fromPitch);
		if( Mathf.Abs(fromPitch) < skaterToBoardPitchThreshold ) {
			gNormal = Vector3.up;
		} else if( fromPitch > 0f ) {
			ftR = Quaternion.AngleAxis( fromPitch - skaterToBoardPitchThreshold, axis );
			gNormal = ftR * Vector3.up;
		} else if( fromPitch < 0f ) {
			ftR = Quaternion.AngleAxis( fromPitch + skaterToBoardPitchThreshold, axis );
			gNormal = ftR * Vector3.up;
		}
		
		// Keeps the ideal heading but makes it perpendicular to the softened normal.
		Vector3 newboardForward = skater.idealRotation * Vector3.forward;
		
		Vector3 newboardRight = Vector3.Cross( gNormal, newboardForward );
		
		newboardForward = Vector3.Cross(newboardRight, gNormal);
		skater.idealRotation = Quaternion.LookRotation(newboardForward, gNormal);
	}
	
	/// <summary>
	/// A wheel counts as trailing only when travel is within 60 degrees of board forward or
	/// backward (|dot| &gt; 0.5); in sideways travel every wheel counts as leading.
	/// </summary>
	bool FrontWheel( int num ) {
		if( Vector3.Dot( myTransform.forward, skater.velocity.normalized ) < -.5 ) {
			if( wheel.Length == 4 ) {
				if( num == 0 || num == 1 ) {
					return false;
				}
			}
			if( wheel.Length == 2 && num == 0 ) {
				return false;
			}
		} else if ( Vector3.Dot( myTransform.forward, skater.velocity.normalized ) > .5 ) {
			if( wheel.Length == 4 ) {
				if( num == 2 || num == 3 ) {
					return false;
				}
			}
			if( wheel.Length == 2 && num == 1 ) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Leading-wheel hits bail; trailing-wheel hits become penetrate.
	/// </summary>
	void BailOnFrontWheels( float force, int wheelNum ) {
		if( FrontWheel(wheelNum) ) {
			skater.iBail = true;
		} else {
			bPenetrate = true;
			if( collideDebug ) {
				GeneratedPlugin.DebugLog( "back wheel hit, not front for bail, so we are not going to bail");
			}
		}
	}
	
	private bool CheckObjectForGrind( GameObject obj ) {
		return CheckObjectForGrind( obj, false );
	}
	
	/// <summary>
	/// Tests a rail-tagged object for a grind and writes the result into the skater. Box colliders
	/// come first, tested by top-face edges along the axis the skater mostly travels in the rail's
	/// local space. Spline rails follow, tested segment by segment around the nearest or current
	/// point. Each object is checked once per frame unless fromColl is true.
	/// </summary>
	private bool CheckObjectForGrind( GameObject obj, bool fromColl ) {
		
		if( TagComponent.IsRail(obj) == false ) {
			return false;	
		}
		
		if( objectsCheckedForGrindThisFrame.Contains(obj) && !fromColl ) {
			return false;
		}
		// Added before testing, so repeat calls from later raycasts this frame return early.
		objectsCheckedForGrindThisFrame.Add(obj);
		
		BoxCollider[] boxes = obj.GetComponents<BoxCollider>();
		
		for( int i = 0; i < boxes.Length; i++ ) {
			
			Vector3 size = boxes[i].size;
			
			Vector3 center = boxes[i].center;
			
		
			// Top-face corners in collider space: 0 (-x,+z), 1 (+x,+z), 2 (+x,-z) and 3 (-x,-z),
			// all at +y/2 from the centre. Edges 0-1 and 3-2 run along x; edges 3-0 and 2-1 run
			// along z.
			Vector3 curCorner0 = center + (size / 2f);
		
			curCorner0.x -= size.x;
			
			Vector3 curCorner1 = center + (size / 2f);
		
			Vector3 curCorner2 = center + (size / 2f);
			curCorner2.z -= size.z;
			
			Vector3 curCorner3 = center - (size / 2f);
			curCorner3.y += size.y;
			
			bool objGrindLeft;
			bool objGrindRight;
		
			Vector3 velNormInObj = obj.transform.InverseTransformDirection( skater.velocity );
			// Travel mostly along local x tests the two x edges, otherwise the two z edges, each
			// oriented with the travel; below grindMinSpeed along that axis the whole check
			// returns false, spline rails included.
			if( Mathf.Abs(velNormInObj.x) > Mathf.Abs( velNormInObj.z ) ) {
			
				if( Mathf.Abs(velNormInObj.x) < skater.grindMinSpeed ) {
					return false;
				}
				if( velNormInObj.x > 0f ) {
					objGrindLeft = CheckLocalSegmentForGrind( obj, curCorner0, curCorner1, true );
					objGrindRight = CheckLocalSegmentForGrind( obj, curCorner3, curCorner2, false );
				} else {
					objGrindLeft= CheckLocalSegmentForGrind( obj, curCorner1, curCorner0, false );
					objGrindRight = CheckLocalSegmentForGrind( obj, curCorner2, curCorner3, true );
				}
			} else {
				if( Mathf.Abs(velNormInObj.z) < skater.grindMinSpeed ) {
					return false;
				}
				if( velNormInObj.z > 0f ) {
					objGrindLeft = CheckLocalSegmentForGrind( obj, curCorner3, curCorner0, true );
					objGrindRight = CheckLocalSegmentForGrind( obj, curCorner2, curCorner1, false );
				} else {
					objGrindLeft = CheckLocalSegmentForGrind( obj, curCorner0, curCorner3, false );
					objGrindRight = CheckLocalSegmentForGrind( obj, curCorner1, curCorner2, true );
				}
			}
			if( objGrindLeft || objGrindRight ) {
				SetGroundTerrain( obj.collider );
				return true;	
			}
		}
		
		
		bool objGrindWorld = false;
		
		SplineRail[] rails = obj.GetComponents<SplineRail>();
		int got = 0;

		int prevGrindIndex = 0;
		// For each spline, start from the current grind index when already grinding it, else from
		// the closest point. constVectDir and constVectDirNext measure how well travel lines up
		// with the segments ending and starting at that point. When both are under 0.1 in size
		// (nearly perpendicular), nothing is tested; otherwise the segments in the travel
		// direction are tried, and while grinding the index advances when the board is nearer a
		// segment's far point.
		for( got = 0; got < rails.Length; got++ )
		{
			int closestIndex = -1;
			if( skater.grindingState && rails[got] == grindSpline ) {
				prevGrindIndex = grindIndex;
			} else {
				prevGrindIndex = rails[got].GetClosestIndex(myTransform.position, out closestIndex);
			}
			// A second attempt uses the closest index, unless this spline is already being ground.
			for( int i = 0; i < 2; i++ )
			{
				float constVectDir = 0f;
				float constVectDirNext = 0f;
				if( prevGrindIndex > 0 ) {
					constVectDir = Vector3.Dot( skater.velNorm, (rails[got].points[prevGrindIndex] - rails[got].points[prevGrindIndex - 1]).normalized );
				}
				if( prevGrindIndex < rails[got].points.Length - 1 ) {
					constVectDirNext = Vector3.Dot( skater.velNorm, (rails[got].points[prevGrindIndex + 1] - rails[got].points[prevGrindIndex]).normalized );
				}
				
				if( !( Mathf.Abs(constVectDir) < 0.1 && Mathf.Abs(constVectDirNext) < 0.1 ) ) {
					
					int startIndex, endIndex;
					
					if( Mathf.Abs(constVectDir) < 0.1 ) {
						if( constVectDirNext > 0f ) {
							startIndex = prevGrindIndex;
							endIndex = prevGrindIndex + 1;
							grindIndex2 = endIndex;
							if( CheckWorldSegmentForGrind( obj, rails[got].points[startIndex], rails[got].points[endIndex], true ) ) {
								if( skater.grindingState && rails[got] == grindSpline ) {
									if( ( rails[got].points[startIndex] - myTransform.position ).magnitude > 
										( rails[got].points[endIndex] - myTransform.position ).magnitude )
									{
										prevGrindIndex = endIndex;
										grindIndex2 = startIndex;
									}
								}
								objGrindWorld = true;
								break;
							}
							
						} else {
							startIndex = prevGrindIndex + 1;
							endIndex = prevGrindIndex;
							grindIndex2 = startIndex;
							if( CheckWorldSegmentForGrind( obj, rails[got].points[startIndex], rails[got].points[endIndex], false ) ) {
								objGrindWorld = true;
								break;
							}
						}
					} else if( Mathf.Abs(constVectDirNext) < 0.1f ) {
							
						if( constVectDir > 0f ) {
							startIndex = prevGrindIndex-1;
							endIndex = prevGrindIndex;
							grindIndex2 = startIndex;
							if( CheckWorldSegmentForGrind( obj, rails[got].points[startIndex], rails[got].points[endIndex], true ) ) {
								objGrindWorld = true;
								break;
							}
							
						} else {
							startIndex = prevGrindIndex;
							endIndex = prevGrindIndex - 1;
							grindIndex2 = endIndex;
							if( CheckWorldSegmentForGrind( obj, rails[got].points[startIndex], rails[got].points[endIndex], false ) ) {
								if( skater.grindingState && rails[got] == grindSpline ) {
									if( ( rails[got].points[startIndex] - myTransform.position ).magnitude > 
										( rails[got].points[endIndex] - myTransform.position ).magnitude )
									{
										prevGrindIndex = endIndex;
										grindIndex2 = startIndex;
									}
								}
								objGrindWorld = true;
								break;
							}
							
						}
					} else if( constVectDirNext > 0f ) {
						
						
						startIndex = prevGrindIndex;
						endIndex = prevGrindIndex + 1;
						grindIndex2 = endIndex;
						if( CheckWorldSegmentForGrind( obj, rails[got].points[startIndex], rails[got].points[endIndex], true ) ) {
							if( skater.grindingState && rails[got] == grindSpline ) {
								if( (rails[got].points[startIndex] - myTransform.position).magnitude > 
									( rails[got].points[endIndex] - myTransform.position ).magnitude )
								{
									prevGrindIndex = endIndex;
									grindIndex2 = startIndex;
								}
							}
							objGrindWorld = true;
							break;
						}
						startIndex = prevGrindIndex-1;
						endIndex = prevGrindIndex;
						grindIndex2 = startIndex;
						if( CheckWorldSegmentForGrind( obj, rails[got].points[startIndex], rails[got].points[endIndex], true ) ) {
							objGrindWorld = true;
							break;
						}
						
					} else {
						startIndex = prevGrindIndex;
						endIndex = prevGrindIndex-1;
						grindIndex2 = endIndex;
						if( CheckWorldSegmentForGrind( obj, rails[got].points[startIndex], rails[got].points[endIndex], false ) ) {
							if( skater.grindingState && rails[got] == grindSpline ) {
								if( ( rails[got].points[startIndex] - myTransform.position).magnitude > 
									( rails[got].points[endIndex]-myTransform.position).magnitude )
								{
									prevGrindIndex = endIndex;
									grindIndex2 = startIndex;
								}
							}
							objGrindWorld = true;
							break;
						}
						startIndex = prevGrindIndex + 1;
						endIndex = prevGrindIndex;
						grindIndex2 = startIndex;
						if( CheckWorldSegmentForGrind( obj, rails[got].points[startIndex], rails[got].points[endIndex], false ) ) {
							objGrindWorld = true;
							break;
						}
					}
				}
				if( (skater.grindingState || skater.iGrind) && rails[got] == grindSpline ) {
					break;	
				}
				prevGrindIndex = closestIndex;
			}
			if( objGrindWorld ) {
				break;	
			}
		}
		
		// On success the spline's top, reverse and num fields feed the grind state, and the index
		// is kept for the next frame. Grinding slower than grindMinSpeed along grindVect turns
		// into a dismount.
		if( objGrindWorld ) {
			skater.grindOn = rails[got].top;
			if( rails[got].reverse ) {
				skater.grindLeft = !skater.grindLeft;
			}
			skater.grinding.splineNumOnGrindObj = rails[got].num;
			grindSpline = rails[got];
			grindIndex = prevGrindIndex;

			CheckForBoardStraddlingSegments();
			
			if( Vector3.Dot( skater.velocity, skater.grindVect ) < skater.grindMinSpeed ) {
				skater.iGrind = false;
				skater.iDismount = true;
				GeneratedPlugin.DebugLog( "temp iDismount because of speed");
			}
			SetGroundTerrain( obj.collider );
		}
	
		return objGrindWorld;
	}
	
	
	/// <summary>
	/// Tests the board against one box-rail edge given in rail space. The board corners are widened
	/// 1.5x sideways (more while already grinding), taken through the board bone into world space
	/// and then into rail space. A match needs corners on both sides of the edge, at least two
	/// corners within the edge's length, and no corner higher than the board length above the rail.
	/// </summary>
	private bool CheckLocalSegmentForGrind( GameObject obj, Vector3 localStart, Vector3 localEnd, bool bLeftSide ) {
		
		float sizeSideMult = 1.5f;
		float sizeFrontMult = 1f;
		if( skater.grindingState ) {
			// The grip buffer lies a tenth of the way from the level-1 value to the level-100
			// value.
			float buffer = skater.grinding.grindGripBufferLevel1 + (skater.grinding.grindGripBufferLevel100 - skater.grinding.grindGripBufferLevel1) / 10f;
			sizeSideMult *= buffer;	
		}
		
		for( int i = 0; i < 4; i++ )
		{
			localCorner[i] = boardCorner[i];
			localCorner[i].x *= sizeSideMult;
			localCorner[i].z *= sizeFrontMult;
			localCorner[i] = skater.boardBone.TransformPoint(localCorner[i]);
		}
		
		// A skier riding fakey swaps the front and back corners.
		if( skater.fakey && skater.isSkier ) {
			Vector3 tempSkiPoint0 = localCorner[0];
			Vector3 tempSkiPoint1 = localCorner[1];
			localCorner[0] = localCorner[3];
			localCorner[1] = localCorner[2];
			localCorner[3] = tempSkiPoint0;
			localCorner[2] = tempSkiPoint1;
				
		}
		for( int i = 0; i < 4; i++ )
		{
			if( grindDebug ) {
				Debug.DrawLine( localCorner[i], localCorner[(i+1)%4], Color.blue );
			}
		}
		
		if( bDebugLines ) {
			Debug.DrawLine( obj.transform.TransformPoint(localStart), obj.transform.TransformPoint(localEnd), Color.red );
		}
		
		for( int i = 0; i < 4; i++ )
		{
			localCorner[i] = obj.transform.InverseTransformPoint( localCorner[i] );
		}

		Vector3 localSegment = localEnd - localStart;
		float localSegmentMag = localSegment.magnitude;
		localSegment.Normalize();
		
		Vector3 localSide = Vector3.Cross( localSegment, skater.myTransform.up );
		if ( bLeftSide ) {
			localSide *= -1f;	
		}
		
		int inside = 0;
		int right = 0;
		int above = 0;
		
		for( int i = 0; i < 4; i++ )
		{
			Vector3 localAxis = localCorner[i] - localStart;
			
			float relativePosDist = Vector3.Dot( localAxis, localSegment );
			
			if( relativePosDist >= 0f && relativePosDist <= localSegmentMag ) {
				inside++;	
			}
			
			Vector3 localAxisProject = localStart + relativePosDist * localSegment;
			
			Vector3 locDistFromAxisAhead = localCorner[i] - localAxisProject;
			
			float locDistSide = Vector3.Dot( localSide, locDistFromAxisAhead );
			
			if( locDistSide > 0f ) {
				right++;
			}
			
			float localRailHeight = localStart.y + (localEnd.y - localStart.y) * relativePosDist / localSegmentMag;
			// Height limits are divided by the rail's |localScale.y|, so along local y they keep
			// their world size.
			if( localCorner[i].y > localRailHeight + boxSize.z * sizeFrontMult / Mathf.Abs(obj.transform.localScale.y) ) {
				
				if( grindDebug ) {
					GeneratedPlugin.DebugLog( i + " Failed grind on " + obj.name + " too high " + localCorner[i].y + " " + localRailHeight + " " + boxSize.z  + " " + sizeFrontMult + 
						" " + myTransform.position.y + " " + skater.myTransform.position.y + " local start " + localStart + " local end " + localEnd + " dist " + relativePosDist + " edge " + localSegmentMag + " boardbone " + skater.boardBone.position );
				}
				return false;	
			} else if( localCorner[i].y > localRailHeight - boxSize.y / Mathf.Abs(obj.transform.localScale.y) ) {	
				above++;
			}
		}
		// right must be 1, 2 or 3, meaning corners lie on both sides of the edge.
		if( right != 1 && right != 2 && right != 3 ) {	
			
			if( grindDebug ) {
				GeneratedPlugin.DebugLog( "Failed grind with " + inside + " inside and " + above + " above " + right + " right " + obj.name );
			}
			return false;
		}	
		
		if( inside >= 2 ) {
			GeneratedPlugin.DebugLog( "Found Grind Box " + Time.frameCount );
			
			// Already grinding the same object on its other edge: both edges' directions and
			// starts are averaged, giving a grind down the middle. Otherwise a new grind starts on
			// this edge.
			if( skater.iGrind && skater.grindObj == obj && bLeftSide != skater.grindLeft ) {
				skater.grindVect = ( skater.grindVect + obj.transform.TransformDirection(localSegment).normalized ) / 2f;
				skater.grindStartCorner = ( skater.grindStartCorner + obj.transform.TransformPoint( localStart)) / 2f;
				skater.grindOn = true;
			} else {
				skater.iGrind = true;	
				skater.grindVect = obj.transform.TransformDirection(localSegment).normalized;
				skater.grindStartCorner = obj.transform.TransformPoint( localStart );
				skater.grindObj = obj;
				skater.grindLeft = bLeftSide;
			}
			
			return true;
		}
		
		if( grindDebug ) {
			GeneratedPlugin.DebugLog( "Failed grind with " + inside + " inside and " + above + " above " + right + " right " + obj.name );
		}
		return false;
		
	}
	
	/// <summary>
	/// World-space spline segment test with a much wider box: board corners scaled 50x sideways and
	/// 5x lengthwise (±5 and ±3 in board space for the default box). The point 0.2 ahead of the
	/// board must first project onto the segment through the MathUtil helper, which is passed
	/// boxSize.z. Success needs corners on both sides and either a corner within the segment or
	/// corners past both ends.
	/// </summary>
	private bool CheckWorldSegmentForGrind( GameObject obj, Vector3 start, Vector3 end, bool bLeftSide ) {
	
		
		float sizeSideMult = 5f;
		float sizeFrontMult = 5f;
		Vector3 closestPoint;
		if( !MathUtil.ProjectPointOnSegment( myTransform.position + myTransform.forward*.2f, start, end, out closestPoint, boxSize.z ) ) {
			
			return false;	
		}
		
		float widerThanABoardSpin = 10f;
		
		sizeSideMult *= widerThanABoardSpin;
		
		for( int i = 0; i < 4; i++ )
		{
			localCorner[i] = boardCorner[i];
			localCorner[i].x *= sizeSideMult;
			localCorner[i].z *= sizeFrontMult;
			localCorner[i] = skater.board.myTransform.TransformPoint(localCorner[i]);
		}
		for( int i = 0; i < 4; i++ )
		{
			if( grindDebug ) {
				Debug.DrawLine( localCorner[i], localCorner[(i+1)%4], Color.blue );
			}
		}
		Vector3 edge = end - start;
		float edgeMag = edge.magnitude;
		edge.Normalize();
		
		Vector3 side = Vector3.Cross( edge, skater.myTransform.up );
		if ( bLeftSide ) {
			side *= -1f;	
		}
		
		int inside = 0;
		int right = 0;
		int above = 0;
		int fromFront = 0;
		int timesThroughEndFront = 0;
		
		for( int i = 0; i < 4; i++ )
		{
			Vector3 hangingOut = localCorner[i] - start;
			
			float relativePosDist = Vector3.Dot( hangingOut, edge );
			
			if( relativePosDist > edgeMag ) {
				timesThroughEndFront++;	
			} else if( relativePosDist < 0f ) {
				fromFront++;	
			} else {
				inside++;
			}
			
			Vector3 localAxisProject = start + relativePosDist * edge;
			
			Vector3 locDistFromAxisAhead = localCorner[i] - localAxisProject;
			
			float locDistSide = Vector3.Dot( side, locDistFromAxisAhead );
			
			if( locDistSide > 0f ) {
				right++;
			}
			float localRailHeight = start.y + (end.y - start.y) * relativePosDist / edgeMag;
			
			// Too high means more than boxSize.z * 5 = 6 above the interpolated rail height.
			if( localCorner[i].y > localRailHeight + boxSize.z * sizeFrontMult ) {
				GeneratedPlugin.DebugLog( "Failed grind too high ");
				if( bDebugLines ) {
					Debug.DrawLine( start, end, Color.red );
				}
				return false;	
			} else if( localCorner[i].y > localRailHeight - boxSize.y / Mathf.Abs(obj.transform.localScale.y) ) {	
				above++;
			}
		}
		
		if( ( right == 1 || right == 2 || right == 3 ) && ( inside >=1 || (timesThroughEndFront > 0 && fromFront > 0 ) ) ) {
			skater.iGrind = true;	
			skater.grindVect = edge.normalized;
			skater.grindStartCorner = start;
			skater.grindObj = obj;
			SplineRail sp = skater.grindObj.GetComponent<SplineRail>();
			if( sp != null && sp.top) {
				skater.grindOn = true;	
			}
			
			skater.grindLeft = bLeftSide;
			
			twoPassed = false;
			twoBehind = false;
			// Two or more corners past the end, or before the start, mark straddling for
			// CheckForBoardStraddlingSegments.
			if(timesThroughEndFront >=2 ) {
				twoPassed = true;
			}
			if( fromFront >=2 ) {
				twoBehind = true;	
			}
			
			if( grindDebug ) {
				GeneratedPlugin.DebugLog( Time.frameCount + " suceed grind with " + inside + " inside and " + above + " above "  + " numRight " + right +
						" grindCorner "  + skater.grinding.grindStartCorner + " start " + start + " end " + end );
			}
			
			if( grindDebug ) {
				Debug.DrawLine( start, end, Color.green );
			}
			
			return true;
		}
		GeneratedPlugin.DebugLog( logFrame + " fail grind with " + inside + " inside and " + above + " above "  + " numRight " + right +
						" grindCorner "  + skater.grinding.grindStartCorner + " start " + start + " end " + end );
		if( grindDebug ) {
			Debug.DrawLine( start, end, Color.red );
		}
		return false;
	}
	
	/// <summary>
	/// When the board hangs over the end or start of the matched spline segment, looks up to 8
	/// segments further on for one within 45 degrees of travel that the board's leading or trailing
	/// edge crosses in 2D. It then rebuilds grindVect and grindStartCorner from the crossing
	/// points.
	/// </summary>
	private void CheckForBoardStraddlingSegments() {

		if( !twoBehind && !twoPassed ) {
			return;	
		}
		Vector3 start = skater.myTransform.position + skater.grindVect.normalized * boxSize.z / 2f;
		Vector3 end = skater.myTransform.position - skater.grindVect.normalized * boxSize.z / 2f;
		
		int min = grindIndex;
		int max = grindIndex2;
		if( grindIndex2 < grindIndex ) {
			min = grindIndex2;
			max = grindIndex;
		}
		
		float minDistance = (grindSpline.points[max] - grindSpline.points[min]).magnitude;
		Vector3 minVect = (grindSpline.points[max] - grindSpline.points[min]).normalized;
		
		float orig = Vector3.Dot( skater.velNorm, minVect );
		
		Vector3[] otherCorn = new Vector3[2];
		Vector3[] otherCorn2 = new Vector3[2];
		
		int c = 0;
		int c2 = 0;
		
		// Corners ahead of the board centre along the travel direction go to otherCorn and corners
		// behind go to otherCorn2, two each.
		for( int i = 0; i < 4; i++ )
		{
			localCorner[i] = boardCorner[i];
			
			localCorner[i] = myTransform.TransformPoint(localCorner[i]);
			
			float t2 = Vector3.Dot( localCorner[i] - myTransform.position, grindSpline.points[max] - grindSpline.points[min] );
			
			if( orig > 0f && t2 > 0f || (orig<0f && t2<0f) ) {
				if( c >= 2 ) {
					otherCorn2[c2] = localCorner[i];
					c2++;
				} else {
					otherCorn[c] = localCorner[i];
					c++;
				}
			} 
			
			if( (orig>0f && t2<0f) || (orig<0f && t2>0f)) {
				
				if( c2 >= 2 ) {
					otherCorn[c] = localCorner[i];
					c++;
				} else {
					otherCorn2[c2] = localCorner[i];
					c2++;
				}
			}
		}
		// A mismatch is only logged; the searches below still use both arrays.
		if( c != 2 || c2 != 2 ) {
			GeneratedPlugin.DebugLog( "board doesn't have 2 corners in front and back on grind");
		}
		Vector3 v1 = skater.grindVect;
		Vector3 v2 = skater.grindVect;
		bool  found = false;
		if( twoPassed ) {
			
			// The forward search is skipped when a leading corner still lies within the current
			// segment's span.
			for( int i = 0; i < 2; i++ )
			{
				Vector3 vec = otherCorn[i] - grindSpline.points[min];
				float behind = Vector3.Dot( vec, minVect );
				if( behind <= minDistance && behind > 0 ) {
					twoPassed = false;
				}
			}
			if( twoPassed ) {
				int step = 0;
				for( ; step < 8; step++ )
				{
					float dot = 0f;
					if( orig > 0f && max + 1 < grindSpline.points.Length ) {
						min++;
						max++;
						v1 = (grindSpline.points[max] - grindSpline.points[min]).normalized;
						dot = Vector3.Dot( skater.velNorm, v1);
					} else if ( orig < 0f && min > 0 ){
						min--;
						max--;
						v1 = (grindSpline.points[min] - grindSpline.points[max]).normalized;
						dot = Vector3.Dot( skater.velNorm, v1);
					} else {
						break;	
					}
					
					if( dot > 0.707 ) {
						float t = 0f;
						Vector3 p = MathUtil.IntersectSegments2D( otherCorn[0], otherCorn[1], grindSpline.points[min], grindSpline.points[max], out t );
						
						if( t >= 0f && t <= 1f ) {
							start = p;
							found = true;
							break;
						}
					}
				}
				// Eight steps without a crossing are only logged.
				if( step == 8 ) {
					GeneratedPlugin.DebugLog("grind segments are way too small front");
				}
			}
		}
		if( twoBehind ) {
			
			int min2 = grindIndex;
			int max2 = grindIndex2;
			if( grindIndex2 < grindIndex ) {
				min2 = grindIndex2;
				max2 = grindIndex;
			}
			for( int i = 0; i < 2; i++ )
			{
				Vector3 vec = otherCorn2[i] - grindSpline.points[min2];
				float behind = Vector3.Dot( vec, minVect );
				if( behind <= minDistance && behind > 0 ) {
					twoBehind = false;
				}
			}
			if( twoBehind ) {
				
				for( int i = 0; i < 8; i++ )
				{
					float dot = 0f;
					if( orig < 0f && max2 + 1 < grindSpline.points.Length ) {
						min2++;
						max2++;
						v2 = (grindSpline.points[min2] - grindSpline.points[max2]).normalized;
						dot = Vector3.Dot( skater.velNorm, v2);
					} else if ( orig > 0f && min2 > 0 ){
						min2--;
						max2--;
						v2 = (grindSpline.points[max2] - grindSpline.points[min2]).normalized;
						dot = Vector3.Dot( skater.velNorm, v2);
					} else {
						break;	
					}
					
					// Unlike the forward search, a misaligned segment ends the backward search.
					if( dot > 0.707 ) {
						float t = 0f;
						Vector3 p = MathUtil.IntersectSegments2D( otherCorn2[0], otherCorn2[1], grindSpline.points[min2], grindSpline.points[max2], out t );
						
						if( t >= 0f && t <= 1f ) {
							end = p;
							found = true;
							break;
						}
					} else {
						break;	
					}
				}
			}
		}
		
		// The new direction runs from the trailing point to the leading point and is used only
		// when a crossing was found and the forward direction rises at least as much as the
		// backward one; a side without a crossing keeps the board's half-length point along
		// grindVect.
		if(found && v1.y >= v2.y ) {
			
			skater.grindVect = (start - end).normalized;
			skater.grindStartCorner = end;
			if( grindDebug ) {
				GeneratedPlugin.DebugLog( "temp strattle " + skater.currentFrame + " grindVect " + skater.grindVect + " orig " + skater.grindStartRot * Vector3.forward + " current " +
				                         myTransform.forward);
			}
			skater.grinding.UpdateGrindAngle();
		}
	}
	
	/// <summary>
	/// Decides whether a ramp-tagged object is near enough to count. Other skaters accept any ramp.
	/// The player needs a box collider: the board's offset along the ramp's right axis, flattened
	/// onto the ground, counts when within half the ramp width. Otherwise the travel time, at speed
	/// times approach alignment, must be under half the jump window. Example: width 4, offset 5,
	/// speed 10 and alignment 1 give (2 + 5) / 10 = 0.7.
	/// </summary>
	private bool CheckObjectForRamp( GameObject obj ) {
		if( TagComponent.IsRamp( obj ) ) {
			if( skater != RaceManager.playerSkater ) {
				isOnRamp = true;
				return true;
			}
			
			BoxCollider box = obj.GetComponent<BoxCollider>();
			if( box == null ) {
				GeneratedPlugin.DebugLog("ramp with nonbox colldier");	
				return false;
			}
			Vector3 rampRightVect = obj.transform.right;
			
			Vector3 rampRightVectInGroundCoords = MathUtil.ProjectOntoPlane( rampRightVect, GetGroundNormal() ).normalized;
			float fowardDotRightVect = Vector3.Dot( skater.velNorm, -rampRightVectInGroundCoords );
			
			float rampWidth = box.size.x * box.transform.lossyScale.x;
			Vector3 dist = base.transform.position - obj.transform.position;
			
			float lengthToRamp = Vector3.Dot( dist, rampRightVectInGroundCoords );
			float distFromMiddle = rampWidth / 2f + lengthToRamp;
			float timeToReadRamp = distFromMiddle / (skater.speed * fowardDotRightVect);
			
			if( Mathf.Abs( lengthToRamp ) < ( rampWidth / 2f ) ) {	
				isOnRamp = true;
				return true;
			}
			if( fowardDotRightVect < 0.1f ) {
				return false;
			}
			if( timeToReadRamp < (skater.input.jumpWindowLength * 0.5f) ) {
				isOnRamp = true;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Only the player samples terrain type at the board position; every other skater reports
	/// PackedSnow.
	/// </summary>
	public TerrainType GetTerrainTypeFromTerrainAlpha( Terrain terrain ) {
		if( skater != RaceManager.playerSkater ) {
			return TerrainType.PackedSnow;	
		}
		return GetTerrainAlpha.GetTerrainTypeDirect(terrain, myTransform.position );
	}
	
	/// <summary>
	/// Only colliders on a Terrain object update wheelTerrain; other surfaces keep the previous
	/// type.
	/// </summary>
	public void SetGroundTerrain( Collider coll ) {
		if( coll == null ) {
			return;	
		}
		Terrain terrain = coll.gameObject.GetComponent<Terrain>();
		if( terrain != null ) {
			wheelTerrain = GetTerrainTypeFromTerrainAlpha(terrain);
		}
	}
	
	public TerrainType GetGroundTerrain() {
		return wheelTerrain;
	}
	
	public void SetBodyTerrain( Collider coll ) {
		Terrain terrain = coll.gameObject.GetComponent<Terrain>();
		if( terrain != null ) {
			bodyTerrain = GetTerrainTypeFromTerrainAlpha(terrain);
		}
	}
	
	/// <summary>
	/// Walks up parents until it reaches the root or the level object parent; a board with no
	/// parent returns itself.
	/// </summary>
	Transform GetTopParent()
	{
		Transform myTran = myTransform.parent;
		if( myTran == null )
		{
			return myTransform;	
		}
		while( myTran.parent != null && myTran != LevelManager.instance.currentLevelObjectParent )
		{
			myTran = myTran.parent;	
		}
		return myTran;
	}
	
	
}
