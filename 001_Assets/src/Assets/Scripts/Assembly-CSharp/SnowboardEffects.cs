/*
 * Drives the visual and audio feedback for one rider. Each frame, Update compares the rider's
 * current locomotion state with the previous frame's state. On each change it spawns or despawns
 * pooled sounds and effects such as carve loops, terrain-enter sounds, jump sounds, grind effects,
 * fall wind and speed-boost lines. Init must run first: it caches the rider, the hand bones and
 * the ring buffer of carve sprays, and it records the camera rest position that the landing bobble
 * offsets from. Outside callers report discrete events through the public methods, several of
 * which start short coroutines that despawn their effect after a fixed delay, while Reset tears
 * down everything that may be live.
 */
using System;
using System.Collections;
using UnityEngine;

public class SnowboardEffects : MonoBehaviour
{
	/// <summary>
	/// Cached in Init from the same GameObject; most methods dereference it without a check, so
	/// Init has to run before them.
	/// </summary>
	private Skater skater;

	public AssetManagerRef landingGoodCloudRef;

	public AssetManagerRef badLandingSlideRef;

	public AssetManagerRef carvingSprayRef;

	public AssetManagerRef carvingSprayGhostRef;

	public AssetManagerRef carvingSprayPowderRef;

	public AssetManagerRef carvingSprayPowderGhostRef;

	public AssetManagerRef carvingSprayIceRef;

	public AssetManagerRef carvingSprayIceGhostRef;

	public AssetManagerRef handTrailRef;

	public AssetManagerRef speedLinesRef;

	public AssetManagerRef screenSplatterRef;

	public AssetManagerRef failedTrickInputRef;

	public AssetManagerRef grindEffectRef;

	public AssetManagerRef gateVFXGreenRef;

	public AssetManagerRef gateVFXBlueRef;

	public AssetManagerRef gateVFXBlackRef;

	public AssetManagerRef endRunSprayRef;

	/// <summary>
	/// Five-entry arrays indexed by trick input index; DistortionRingCo clamps its index to 4 to
	/// stay inside this length.
	/// </summary>
	public AssetManagerRef[] distortionRingRef = new AssetManagerRef[5];

	public AssetManagerRef[] successfulTricklInputRef = new AssetManagerRef[5];

	public AssetManagerRef[] trickZoneLoopingRef = new AssetManagerRef[5];

	public bool disableLandingCloud;

	public bool disableRooster;

	public bool disableGhostRooster;

	public bool disableSpeedLines;

	public bool disableScreenSplatter;

	public bool disableDistortionRing;

	public bool disableStarBurst;

	public bool disableFailedTrickEffect;

	public bool disableGrindEffect;

	public ManagedEntryRef snowCarveSoundRef;

	public ManagedEntryRef powderCarveSoundRef;

	public ManagedEntryRef iceCarveSoundRef;

	public ManagedEntryRef grindSoundRef;

	public ManagedEntryRef trickInputFailSound;

	public ManagedEntryRef trickInputMissedSound;

	public ManagedEntryRef trickInputNailedSweetenerSound;

	public ManagedEntryRef[] trickInputSuccessSound = new ManagedEntryRef[5];

	public ManagedEntryRef landInputSuccessSound;

	public ManagedEntryRef landInputFailSound;

	public ManagedEntryRef bailSnowSound;

	public ManagedEntryRef bailRockSound;

	public ManagedEntryRef snowLandSound;

	public ManagedEntryRef rockLandSound;

	public ManagedEntryRef landSweetenerSound;

	public ManagedEntryRef oobSoundRef;

	public ManagedEntryRef[] bounceRockRef = new ManagedEntryRef[3];

	public ManagedEntryRef gateSoundGreenRef;

	public ManagedEntryRef gateSoundBlueRef;

	public ManagedEntryRef gateSoundBlackRef;

	public ManagedEntryRef speedBoostSoundRef;

	public ManagedEntryRef fallSoundRef;

	public ManagedEntryRef turnLeftSnowSoundRef;

	public ManagedEntryRef turnRightSnowSoundRef;

	public ManagedEntryRef turnLeftPowderSoundRef;

	public ManagedEntryRef turnRightPowderSoundRef;

	public ManagedEntryRef turnLeftIceSoundRef;

	public ManagedEntryRef turnRightIceSoundRef;

	public ManagedEntryRef teleportSoundRef;

	public ManagedEntryRef jumpSoundRef;

	public ManagedEntryRef slushEnterSoundRef;

	public ManagedEntryRef iceEnterSoundRef;

	public ManagedEntryRef snowEnterSoundRef;

	/// <summary>
	/// Carve sprays start only above minCarveEffectSpeed and after the carve state has lasted
	/// carvingMinTime seconds, and each spray lives carvingSprayKillTime seconds;
	/// carvingSprayDeltatime is read only in Init, to size the spray ring buffer.
	/// </summary>
	public float minCarveEffectSpeed = 10f;

	public float carvingSprayKillTime = 1f;

	public float carvingSprayDeltatime = 0.2f;

	public float carvingMinTime = 0.5f;

	/// <summary>
	/// A rooster's size is a random factor between these bounds, shrunk linearly for speeds below
	/// speedOfFullSizeRooster.
	/// </summary>
	public float minRandomRooster = 1f;

	public float maxRandomRooster = 4f;

	public float speedOfFullSizeRooster = 50f;

	public float carveXOffset = 0.08f;

	public float powerSlideMult = 2f;

	public float skidMult = 4f;

	/// <summary>
	/// Pitch range for the carve loop, mapped from speed 0 up to speed 50.
	/// </summary>
	public float minCarvePitch = 0.5f;

	public float maxCarvePitch = 1.5f;

	/// <summary>
	/// Per-index countdowns for the star-burst coroutines; coroutines started with the same index
	/// share one entry.
	/// </summary>
	private float[] trickInputSuccessCoTimer = new float[5];

	internal PoolRef speedLinesPoolRef;

	public Transform[] trailBones;

	/// <summary>
	/// Ring buffer of live carve sprays, with carveSprayTimer holding each slot's remaining life;
	/// stays null when Init returns early, which turns Rooster into a no-op.
	/// </summary>
	private Transform[] carvingSprayEffect;

	private Transform[] carvingSprayPowderEffect;

	private Transform[] carvingSprayIceEffect;

	private bool carvingLeftOn;

	private bool carvingRightOn;

	private float carveSprayRepeatTimer;

	private float[] carveSprayTimer;

	/// <summary>
	/// Slot that the next spray overwrites; it wraps modulo carveSprays.
	/// </summary>
	private int currentCarveSprayIndex;

	private int carveSprays;

	private PoolRef leftHandTrailRef;

	private PoolRef rightHandTrailRef;

	public float cameraBobbleHeight = 0.2f;

	public float cameraBobbleTime = 0.4f;

	/// <summary>
	/// Camera rest position captured in Init; the landing bobble lerps between it and
	/// targetBobblePos, and Reset restores it for the player.
	/// </summary>
	private Vector3 originalQUALARACameraPos;

	private Transform leftHand;

	private Transform rightHand;

	private bool isInitialized;

	/// <summary>
	/// Set by Reset and cleared at the end of Update, so the first ground frame after a reset
	/// respawns the carve loop sound.
	/// </summary>
	private bool firstFrame;

	private PoolRef speedBoostPoolRef;

	private PoolRef fallPoolRef;

	/// <summary>
	/// Previous frame's airborne flag; the fall sound starts when it turns true and stops when it
	/// turns false.
	/// </summary>
	private bool lastFallingFast;

	public bool forceGhostCarvingOn;

	/// <summary>
	/// Previous frame's speed boost, used to detect a boost starting from exactly zero and ending
	/// at exactly zero.
	/// </summary>
	private float lastSpeedBoost;

	private bool lastFrameGrinding;

	private PoolRef grindPoolRef;

	private PoolRef grindSoundPoolRef;

	private PoolRef carvePoolRef;

	private int rockBounceIndex;

	/// <summary>
	/// Ground terrain of the previous frame, written at the end of Update; comparing against it
	/// detects terrain changes for sounds and for killing sprays.
	/// </summary>
	private TerrainType lastTerrain;

	private float lastTerrainEnterTime;

	private float lastTurnTime;

	private bool wasOnRamp;

	/// <summary>
	/// Only cleared in this class; Update consumes it once on the results screen to play the
	/// end-of-run spray.
	/// </summary>
	internal bool endRunSpray;

	private PoolRef trickZoneRef;

	private PoolRef trickInputSuccessEffect;

	private PoolRef trickInputFailEffect;

	/// <summary>
	/// Counts down from cameraBobbleTime to zero while a landing bobble plays.
	/// </summary>
	private float qualaraCameraBobbleTimer;

	private Vector3 targetBobblePos;

	public void Init()
	{
		skater = GetComponent<Skater>();
		isInitialized = true;
		leftHand = skater.myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterSpine1/SkaterSpine2/SkaterSpine3/SkaterChest/SkaterLArmCollarbone/SkaterLArm11/SkaterLArm12/SkaterLArm21/SkaterLArm22/SkaterLArm23/SkaterLArmPalm");
		rightHand = skater.myTransform.Find("Skater/SkaterRoot/SkaterPelvis/SkaterSpine1/SkaterSpine2/SkaterSpine3/SkaterChest/SkaterRArmCollarbone/SkaterRArm11/SkaterRArm12/SkaterRArm21/SkaterRArm22/SkaterRArm23/SkaterRArmPalm");
		// Without a race manager, or for a replay ghost while ghosts are not on full, setup stops
		// here: the spray buffers stay null and the camera rest position is not recorded.
		if (RaceManager.instance == null)
		{
			return;
		}
		if (!RaceManager.instance.ghostsOnFull && skater.replay != null && skater.replay.runningFromReplay)
		{
			return;
		}
		// One slot per repeat interval within the spray lifetime, plus one; for example a kill
		// time of 1.5 and an interval of 0.5 give 3 + 1 = 4 slots.
		carveSprays = (int)(carvingSprayKillTime / carvingSprayDeltatime) + 1;
		carvingSprayEffect = new Transform[carveSprays];
		currentCarveSprayIndex = 0;
		carveSprayTimer = new float[carveSprays];
		// Only the player's rider gets speed lines; they are spawned hidden here and shown by
		// Update while a boost is active.
		if (skater == RaceManager.playerSkater && speedLinesRef != null && !disableSpeedLines)
		{
			speedLinesPoolRef = PoolObject.Spawn(speedLinesRef, new Vector3(0f, 0f, 3f), default(Quaternion));
			speedLinesPoolRef.gameObject.SetActive(false);
		}
		originalQUALARACameraPos = QUALARASystem.instance.transform.position;
	}

	public void Reset()
	{
		// Sprays are despawned only for riders that could have spawned them, matching the early
		// exit in UpdateCarvingEffects.
		if (skater != null && (skater == RaceManager.playerSkater || RaceManager.instance.ghostsOnFull) && carvingSprayEffect != null)
		{
			for (int i = 0; i < carvingSprayEffect.Length; i++)
			{
				if (carvingSprayEffect[i] != null && (bool)carvingSprayEffect[i].GetComponent<PoolObject>())
				{
					carvingSprayEffect[i].GetComponent<PoolObject>().Despawn();
				}
			}
		}
		if (speedLinesPoolRef.gameObject != null)
		{
			speedLinesPoolRef.gameObject.SetActive(false);
		}
		// The camera offset belongs to the player, so only the player's rider restores it.
		if (skater == RaceManager.playerSkater)
		{
			QUALARASystem.instance.transform.position = originalQUALARACameraPos;
		}
		qualaraCameraBobbleTimer = 0f;
		carvePoolRef.Despawn();
		fallPoolRef.Despawn();
		speedBoostPoolRef.Despawn();
		firstFrame = true;
		trickZoneRef.Despawn();
		leftHandTrailRef.Despawn();
		rightHandTrailRef.Despawn();
		endRunSpray = false;
		trickZoneRef.Despawn();
		grindPoolRef.Despawn();
		grindSoundPoolRef.Despawn();
		trickInputFailEffect.Despawn();
		trickInputSuccessEffect.Despawn();
	}

	/// <summary>
	/// Spawns one carve spray for the current terrain on the board bone and stores it in the next
	/// ring-buffer slot; left mirrors it by negating the x scale and the x offset.
	/// </summary>
	private void Rooster(bool left)
	{
		if (carvingSprayEffect == null)
		{
			return;
		}
		Transform transform = null;
		// Terrains other than packed snow, ice and powder, rock for example, spawn nothing, and
		// the method returns below.
		if (skater.board.GetGroundTerrain() == TerrainType.PackedSnow)
		{
			transform = PoolObject.Spawn(carvingSprayRef, base.transform.position, base.transform.rotation).transform;
		}
		else if (skater.board.GetGroundTerrain() == TerrainType.Ice)
		{
			transform = PoolObject.Spawn(carvingSprayIceRef, base.transform.position, base.transform.rotation).transform;
		}
		else if (skater.board.GetGroundTerrain() == TerrainType.Powder)
		{
			transform = PoolObject.Spawn(carvingSprayPowderRef, base.transform.position, base.transform.rotation).transform;
		}
		if (transform == null)
		{
			return;
		}
		transform.parent = skater.boardBone;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		// A skier riding fakey has the spray turned 180 degrees about the up axis.
		if (skater.isSkier && skater.fakey)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		}
		Vector3 localScale = transform.localScale;
		Vector3 localPosition = transform.localPosition;
		// Example: a random factor of 3 at speed 25 with a full-size speed of 50 and a turn
		// commitment of 0.5 gives 3 × 0.5 × 0.25 = 0.375 for the x and y scale, while z keeps an
		// unscaled random size.
		float num = minRandomRooster + UnityEngine.Random.Range(0f, maxRandomRooster - minRandomRooster);
		num *= Mathf.Min(1f, skater.speed / speedOfFullSizeRooster);
		num *= skater.riding.turnCommitment * skater.riding.turnCommitment;
		if (left)
		{
			localScale.x = -1f * num;
			localPosition.x = 0f - carveXOffset;
		}
		else
		{
			localScale.x = 1f * num;
			localPosition.x = carveXOffset;
		}
		localScale.y = num;
		localScale.z = minRandomRooster + UnityEngine.Random.Range(0f, maxRandomRooster - minRandomRooster);
		transform.localScale = localScale;
		localPosition.z = -0.5f * UnityEngine.Random.Range(0f, 1f);
		transform.localPosition = localPosition;
		// Overwriting a slot first despawns the spray still in it, so no more than carveSprays
		// sprays are tracked at once.
		if (carvingSprayEffect[currentCarveSprayIndex] != null)
		{
			carvingSprayEffect[currentCarveSprayIndex].GetComponent<PoolObject>().Despawn();
			carvingSprayEffect[currentCarveSprayIndex] = null;
		}
		carvingSprayEffect[currentCarveSprayIndex] = transform;
		carveSprayTimer[currentCarveSprayIndex] = carvingSprayKillTime;
		// Restarts the countdown UpdateCarvingEffects uses to emit another spray every 0.2 seconds
		// while a carve holds.
		carveSprayRepeatTimer = 0.2f;
		currentCarveSprayIndex = (currentCarveSprayIndex + 1) % carveSprays;
	}

	/// <summary>
	/// Ages the tracked sprays, despawning each one on expiry, when the trail should no longer
	/// draw, or when the terrain changed since last frame, then starts or repeats roosters for each
	/// carve direction.
	/// </summary>
	private void UpdateCarvingEffects()
	{
		if (skater != RaceManager.playerSkater && !RaceManager.instance.ghostsOnFull)
		{
			return;
		}
		for (int i = 0; i < carveSprays; i++)
		{
			if (carveSprayTimer[i] > 0f && carvingSprayEffect[i] != null)
			{
				carveSprayTimer[i] -= Time.fixedDeltaTime;
				if (carveSprayTimer[i] <= 0f)
				{
					carvingSprayEffect[i].GetComponent<PoolObject>().Despawn();
					carvingSprayEffect[i] = null;
				}
				else if (!skater.ShouldDrawTrail() || skater.board.GetGroundTerrain() != lastTerrain)
				{
					carvingSprayEffect[i].GetComponent<PoolObject>().Despawn();
					carvingSprayEffect[i] = null;
				}
			}
		}
		// Ageing above still runs when roosters are disabled for the player, so sprays already
		// live are still cleared.
		if (skater == RaceManager.playerSkater && disableRooster)
		{
			return;
		}
		// Speed is refreshed from velocity before the threshold test. While replaying, the carve
		// input test is skipped and only state, speed and time decide.
		skater.speed = skater.velocity.magnitude;
		// Right spray: a carving or turning right state held longer than carvingMinTime, above
		// minCarveEffectSpeed, with carve input above 0.1 or a running replay; the listed
		// power-carve and skid states qualify without those checks.
		if ((skater.lState == Skater.Loco.CarvingRight || skater.lState == Skater.Loco.TurningRight) && skater.speed > minCarveEffectSpeed && ((double)skater.locoTimer > (double)carvingMinTime) && (skater.input.carveValue > 0.1f || skater.replay.runningFromReplay) || skater.lState == Skater.Loco.PowerCarvingRight || skater.lState == Skater.Loco.SkidLeft)
		{
			// The first frame of a carve sprays at once; later frames wait on the repeat
			// countdown, which both directions decrement.
			if (!carvingRightOn)
			{
				carvingRightOn = true;
				Rooster(left: false);
			}
			else
			{
				carveSprayRepeatTimer -= Time.deltaTime;
				if (carveSprayRepeatTimer <= 0f)
				{
					Rooster(left: false);
				}
			}
		}
		else
		{
			carvingRightOn = false;
		}
		if ((skater.lState == Skater.Loco.CarvingLeft || skater.lState == Skater.Loco.TurningLeft) && skater.speed > minCarveEffectSpeed && ((double)skater.locoTimer > (double)carvingMinTime) && (skater.input.carveValue < -0.1f || skater.replay.runningFromReplay) || skater.lState == Skater.Loco.PowerCarvingLeft || skater.lState == Skater.Loco.SkidRight)
		{
			if (!carvingLeftOn)
			{
				carvingLeftOn = true;
				Rooster(left: true);
			}
			else
			{
				carveSprayRepeatTimer -= Time.deltaTime;
				if (carveSprayRepeatTimer <= 0f)
				{
					Rooster(left: true);
				}
			}
		}
		else
		{
			carvingLeftOn = false;
		}
	}

	private void Update()
	{
		// Both this component and the rider must have finished Init.
		if (!isInitialized || !skater.isInitialized)
		{
			return;
		}
		// Number keys 1 to 5 fire the trick success feedback for indices 0 to 4 on the player's
		// rider.
		if (InputEx.GetKeyDown(KeyCode.Alpha1) && skater == RaceManager.playerSkater)
		{
			TrickInputSuccess(0);
		}
		if (InputEx.GetKeyDown(KeyCode.Alpha2) && skater == RaceManager.playerSkater)
		{
			TrickInputSuccess(1);
		}
		if (InputEx.GetKeyDown(KeyCode.Alpha3) && skater == RaceManager.playerSkater)
		{
			TrickInputSuccess(2);
		}
		if (InputEx.GetKeyDown(KeyCode.Alpha4) && skater == RaceManager.playerSkater)
		{
			TrickInputSuccess(3);
		}
		if (InputEx.GetKeyDown(KeyCode.Alpha5) && skater == RaceManager.playerSkater)
		{
			TrickInputSuccess(4);
		}
		// On the results screen the end spray fires once, and after one second in that state Reset
		// runs on every frame, clearing effects and the camera offset.
		if (RaceManager.instance.IsResultsScreen() && skater == RaceManager.playerSkater)
		{
			if (endRunSpray)
			{
				endRunSpray = false;
				EndRunSpray();
			}
			if (RaceManager.instance.stateTime > 1f)
			{
				Reset();
			}
			return;
		}
		// Any other non-racing state resets on every frame and skips all feedback.
		if (!RaceManager.instance.IsRacing())
		{
			Reset();
			return;
		}
		// A replay in the silver run state resets only on entering it and otherwise skips all
		// feedback.
		if (skater.replay.runningFromReplay && skater.lState == Skater.Loco.SilverRun)
		{
			if (skater.lastFrameLstate != skater.lState)
			{
				Reset();
			}
			return;
		}
		// Grind loops stop on leaving a grind or leaving a ramp; this runs before the distance
		// cull so distant riders still release them.
		if ((!skater.IsGrinding(skater.lState) && lastFrameGrinding) || (!skater.board.isOnRamp && wasOnRamp))
		{
			grindPoolRef.Despawn();
			grindSoundPoolRef.Despawn();
		}
		// Taking off or starting a bail cuts the carve loop sound.
		if (skater.AirState() && !skater.AirState(skater.lastFrameLstate))
		{
			carvePoolRef.Despawn();
		}
		if (skater.lState == Skater.Loco.Bailing && skater.lastFrameLstate != Skater.Loco.Bailing)
		{
			carvePoolRef.Despawn();
		}
		// Riders other than the player more than 50 units from the main camera (2500 is 50
		// squared) skip the rest, so lastFrameGrinding, wasOnRamp and lastTerrain are not updated
		// for them.
		if ((RaceManager.playerSkater != skater) && (Camera.main.transform.position - base.transform.position).sqrMagnitude > 2500f)
		{
			return;
		}
		// A grind loop starts on entering a grind, on grinding again right after a paused frame,
		// or on stepping onto a ramp.
		if (!disableGrindEffect && grindEffectRef != null && ((skater.IsGrinding(skater.lState) && (!lastFrameGrinding || RaceManager.instance.WasPausedLastFrame())) || (skater.board.isOnRamp && !wasOnRamp)))
		{
			grindSoundPoolRef = PoolSound.Spawn(grindSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
			grindPoolRef = PoolObject.Spawn(grindEffectRef, skater.transform.position, default(Quaternion));
			grindPoolRef.transform.parent = skater.transform;
		}
		lastFrameGrinding = skater.IsGrinding(skater.lState);
		// Entering a bounce state plays the next rock bounce sound, cycling 0, 1, 2, 0 with three
		// entries.
		if ((skater.lState == Skater.Loco.ToeBouncing || skater.lState == Skater.Loco.ChestBouncing) && skater.lastFrameLstate != Skater.Loco.ToeBouncing && skater.lastFrameLstate != Skater.Loco.ChestBouncing)
		{
			PoolSound.Spawn(bounceRockRef[rockBounceIndex].Get<PoolSoundEntry>(), SoundGroupType.SFX);
			rockBounceIndex++;
			rockBounceIndex %= bounceRockRef.Length;
		}
		// While on a ramp no turn, carve loop or terrain-enter sounds are handled.
		if (skater.board.isOnRamp)
		{
		}
		else
		{
			// Turn sounds fire on entering a carve, no more than once per 0.5 seconds across both
			// directions; any terrain other than packed snow or powder uses the ice sound.
			if (skater.lState == Skater.Loco.CarvingLeft && skater.lastFrameLstate != Skater.Loco.CarvingLeft && Time.timeSinceLevelLoad - lastTurnTime > 0.5f)
			{
				lastTurnTime = Time.timeSinceLevelLoad;
				if (skater.board.GetGroundTerrain() == TerrainType.PackedSnow)
				{
					PoolSound.Spawn(turnLeftSnowSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
				else if (skater.board.GetGroundTerrain() == TerrainType.Powder)
				{
					PoolSound.Spawn(turnLeftPowderSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
				else
				{
					PoolSound.Spawn(turnLeftIceSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
			}
			if (skater.lState == Skater.Loco.CarvingRight && skater.lastFrameLstate != Skater.Loco.CarvingRight && Time.timeSinceLevelLoad - lastTurnTime > 0.5f)
			{
				lastTurnTime = Time.timeSinceLevelLoad;
				if (skater.board.GetGroundTerrain() == TerrainType.PackedSnow)
				{
					PoolSound.Spawn(turnRightSnowSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
				else if (skater.board.GetGroundTerrain() == TerrainType.Powder)
				{
					PoolSound.Spawn(turnRightPowderSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
				else
				{
					PoolSound.Spawn(turnRightIceSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
			}
			if (skater.GroundState() && !skater.IsGrinding(skater.lState) && skater.lState != Skater.Loco.Bailing)
			{
				// Example: a turn commitment of 0.5 gives 0.25 + 0.75 × 0.25 = 0.4375, halved at
				// speed 25 to about 0.22 of the SFX volume; the pitch at speed 25 is 0.5 + 0.5 ×
				// 1.0 = 1.0 with the defaults.
				float num = skater.riding.turnCommitment * skater.riding.turnCommitment;
				num = 0.25f + 0.75f * num;
				num *= Mathf.Min(skater.velocity.magnitude / 50f, 1f);
				float num2 = minCarvePitch + Mathf.Min(skater.speed / 50f, 1f) * (maxCarvePitch - minCarvePitch);
				// The loop is respawned after a landing, after a reset or on a terrain change,
				// picking the sound for the new terrain; on other frames only its volume and pitch
				// change.
				if (skater.AirState(skater.lastFrameLstate) || firstFrame || lastTerrain != skater.board.GetGroundTerrain())
				{
					carvePoolRef.Despawn();
					if (skater.board.GetGroundTerrain() == TerrainType.PackedSnow)
					{
						carvePoolRef = PoolSound.Spawn(snowCarveSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
					}
					else if (skater.board.GetGroundTerrain() == TerrainType.Powder)
					{
						carvePoolRef = PoolSound.Spawn(powderCarveSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
					}
					else
					{
						carvePoolRef = PoolSound.Spawn(iceCarveSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
					}
				}
				if (carvePoolRef.gameObject != null)
				{
					carvePoolRef.gameObject.audio.volume = num * Volume.SFX;
					carvePoolRef.gameObject.audio.pitch = num2;
				}
			}
			// Terrain-enter sounds fire on a ground terrain change no more than once per second;
			// packed snow plays only when its entry resolves to a sound.
			if (skater.GroundState() && !skater.IsGrinding(skater.lState) && skater.lState != Skater.Loco.Bailing && skater.board.GetGroundTerrain() != lastTerrain && Time.timeSinceLevelLoad - lastTerrainEnterTime > 1f)
			{
				lastTerrainEnterTime = Time.timeSinceLevelLoad;
				if (skater.board.GetGroundTerrain() == TerrainType.Ice)
				{
					PoolSound.Spawn(iceEnterSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
				else if (skater.board.GetGroundTerrain() == TerrainType.Powder)
				{
					PoolSound.Spawn(slushEnterSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
				else if (skater.board.GetGroundTerrain() == TerrainType.PackedSnow && snowEnterSoundRef.Get<PoolSoundEntry>() != null)
				{
					PoolSound.Spawn(snowEnterSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
			}
		}
		// Ollie and revert both play the jump sound on their first frame.
		if (skater.lState == Skater.Loco.Ollie && skater.lastFrameLstate != Skater.Loco.Ollie)
		{
			PoolSound.Spawn(jumpSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
		}
		if (skater.lState == Skater.Loco.Revert && skater.lastFrameLstate != Skater.Loco.Revert)
		{
			PoolSound.Spawn(jumpSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
		}
		wasOnRamp = skater.board.isOnRamp;
		if (skater == RaceManager.playerSkater || RaceManager.instance.ghostsOnFull)
		{
			UpdateCarvingEffects();
			UpdateLandignCameraBobble();
			// A good landing triggers feedback only after a jump from a ramp.
			if (skater.lState == Skater.Loco.LandingGood && skater.lastFrameLstate != Skater.Loco.LandingGood && skater.jumping.jumpFromRamp)
			{
				GoodLanding();
			}
			if (skater.lState == Skater.Loco.LandingBad && skater.lastFrameLstate != Skater.Loco.LandingBad)
			{
				BadLanding();
			}
			// The fall sound fades in over the first three seconds in the air: 1.5 seconds gives
			// half the SFX volume, and after three seconds the volume is left as it is.
			bool flag = skater.AirState();
			if (flag && !lastFallingFast)
			{
				fallPoolRef = PoolSound.Spawn(fallSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			}
			if (!flag && lastFallingFast)
			{
				fallPoolRef.Despawn();
			}
			if (flag && fallPoolRef.gameObject != null && skater.timeInAir < 3f)
			{
				float num3 = Mathf.Min(skater.timeInAir / 3f, 1f);
				fallPoolRef.gameObject.audio.volume = num3 * Volume.SFX;
			}
			lastFallingFast = flag;
			// Bails on rock play the rock sound only; other terrains also show the bad landing
			// slide.
			if (skater.lState == Skater.Loco.Bailing && skater.lastFrameLstate != Skater.Loco.Bailing)
			{
				if (skater.board.GetGroundTerrain() != TerrainType.Rock)
				{
					PoolSound.Spawn(bailSnowSound.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
					StartCoroutine(BadLandingCo());
				}
				else
				{
					PoolSound.Spawn(bailRockSound.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
				}
			}
			if (screenSplatterRef != null && skater.lState == Skater.Loco.Bailing && skater.lastFrameLstate != Skater.Loco.Bailing)
			{
				StartCoroutine(Splatter());
			}
			if (speedLinesRef != null && !disableSpeedLines)
			{
				// The speed lines are spawned again whenever the pooled reference has no object.
				if (speedLinesPoolRef.gameObject == null)
				{
					speedLinesPoolRef = PoolObject.Spawn(speedLinesRef, new Vector3(0f, 0f, 3f), default(Quaternion));
				}
				if (skater.riding.speedBoost > 0f)
				{
					speedLinesPoolRef.gameObject.SetActive(true);
					// The scale follows the boost ratio; at half the maximum bonus it is (1.15,
					// 1.3, 1).
					Vector3 localScale = Vector3.Lerp(Vector3.one, new Vector3(1.3f, 1.6f, 1f), skater.riding.speedBoost / skater.riding.speedBoostMaxSpeedBonus);
					speedLinesPoolRef.transform.localScale = localScale;
					// Hand trails are spawned once per boost, parented to the palms, and despawned
					// when the boost ends.
					if (leftHandTrailRef.gameObject == null)
					{
						leftHandTrailRef = PoolObject.Spawn(handTrailRef, leftHand.position, leftHand.rotation, leftHand);
						rightHandTrailRef = PoolObject.Spawn(handTrailRef, rightHand.position, rightHand.rotation, rightHand);
					}
				}
				else
				{
					speedLinesPoolRef.gameObject.SetActive(false);
					leftHandTrailRef.Despawn();
					rightHandTrailRef.Despawn();
				}
			}
			// Boost sound edges compare against exactly zero, so a boost must fully end before the
			// sound can start again.
			if (skater.riding.speedBoost > 0f && lastSpeedBoost == 0f)
			{
				speedBoostPoolRef = PoolSound.Spawn(speedBoostSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			}
			if (skater.riding.speedBoost == 0f && lastSpeedBoost > 0f)
			{
				speedBoostPoolRef.Despawn();
			}
			lastSpeedBoost = skater.riding.speedBoost;
		}
		// Written after all the comparisons above, so they all see the previous frame's terrain.
		lastTerrain = skater.board.GetGroundTerrain();
		firstFrame = false;
	}

	/// <summary>
	/// Replaces the looping trick zone effect with the one for index, plays the success sound and,
	/// unless disabled, the star burst; nailed adds a sweetener sound.
	/// </summary>
	public void TrickInputSuccess(int index, bool nailed = false)
	{
		trickZoneRef.Despawn();
		trickZoneRef = PoolObject.Spawn(trickZoneLoopingRef[index], skater.pelvis.position, skater.cam.transform.rotation, skater.pelvis);
		// The sound index is clamped to the last entry, so index 7 with five sounds plays entry 4.
		index = Mathf.Min(index, trickInputSuccessSound.Length - 1);
		PoolSound.Spawn(trickInputSuccessSound[index].Get<PoolSoundEntry>(), SoundGroupType.SFX);
		if (!disableStarBurst)
		{
			StartCoroutine(TrickInputSuccessCoroutine(index));
		}
		if (nailed && trickInputNailedSweetenerSound != null)
		{
			PoolSound.Spawn(trickInputNailedSweetenerSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		}
	}

	/// <summary>
	/// Keeps the star burst facing the main camera for three seconds, then despawns it. A new call
	/// with the same index restarts the shared countdown, so an older coroutine for that index
	/// keeps its effect alive as well.
	/// </summary>
	private IEnumerator TrickInputSuccessCoroutine(int index)
	{
		PoolRef effect = PoolObject.Spawn(successfulTricklInputRef[index], skater.pelvis.position, skater.cam.transform.rotation, skater.pelvis);
		trickInputSuccessEffect = effect;
		effect.transform.parent = skater.pelvis;
		trickInputSuccessCoTimer[index] = 3f;
		while (trickInputSuccessCoTimer[index] > 0f)
		{
			trickInputSuccessCoTimer[index] -= Time.deltaTime;
			// The effect may be despawned by Reset while this runs, so rotation is set only while
			// the reference is still valid.
			if (effect.isValid)
			{
				effect.transform.rotation = Camera.main.transform.rotation;
			}
			yield return 0;
		}
		effect.Despawn();
	}

	public void TrickInputFail(bool visualEffet = true)
	{
		PoolSound.Spawn(trickInputFailSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		if (!disableFailedTrickEffect && visualEffet)
		{
			StartCoroutine(TrickInputFailCoroutine());
		}
	}

	public void TrickInputMissed()
	{
		PoolSound.Spawn(trickInputMissedSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		if (!disableFailedTrickEffect)
		{
			StartCoroutine(TrickInputFailCoroutine());
		}
	}

	/// <summary>
	/// Only one fail effect is tracked: a new one despawns the previous one first, and after 1.5
	/// seconds each coroutine despawns whichever effect is current then.
	/// </summary>
	private IEnumerator TrickInputFailCoroutine()
	{
		trickInputFailEffect.Despawn();
		trickInputFailEffect = PoolObject.Spawn(failedTrickInputRef, default(Vector3), default(Quaternion));
		yield return new WaitForSeconds(1.5f);
		trickInputFailEffect.Despawn();
	}

	private IEnumerator Splatter()
	{
		PoolRef effect = PoolObject.Spawn(screenSplatterRef, default(Vector3), default(Quaternion));
		yield return new WaitForSeconds(1f);
		effect.Despawn();
	}

	/// <summary>
	/// Plays the land success sound and the trick sound one step above the current trick input
	/// index when one exists; index 3 plays entry 4, and index 4 plays none.
	/// </summary>
	public void GoodLanding()
	{
		PoolSound.Spawn(landInputSuccessSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		if (trickInputSuccessSound.Length > skater.input.trickInputIndex + 1)
		{
			PoolSound.Spawn(trickInputSuccessSound[skater.input.trickInputIndex + 1].Get<PoolSoundEntry>(), SoundGroupType.SFX);
		}
		if (!disableLandingCloud)
		{
			StartCoroutine(GoodLandingCo());
		}
		if (!disableDistortionRing)
		{
			StartCoroutine(DistortionRingCo());
		}
	}

	private IEnumerator GoodLandingCo()
	{
		PoolRef effect = PoolObject.Spawn(landingGoodCloudRef, skater.myTransform.position, default(Quaternion));
		yield return new WaitForSeconds(1f);
		effect.Despawn();
	}

	private IEnumerator DistortionRingCo()
	{
		// Clamped to the last ring, so high trick indices reuse the index 4 effect.
		int index = Mathf.Min(4, skater.input.trickInputIndex);
		PoolRef ringRef = PoolObject.Spawn(distortionRingRef[index], skater.myTransform.position, default(Quaternion));
		ringRef.transform.parent = skater.transform;
		yield return new WaitForSeconds(1f);
		ringRef.Despawn();
	}

	/// <summary>
	/// The slide effect is skipped when no reference is assigned.
	/// </summary>
	public void BadLanding()
	{
		PoolSound.Spawn(landInputFailSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		if (badLandingSlideRef != null)
		{
			StartCoroutine(BadLandingCo());
		}
	}

	private IEnumerator BadLandingCo()
	{
		PoolRef effect = PoolObject.Spawn(badLandingSlideRef, skater.myTransform.position, skater.myTransform.rotation, base.transform);
		yield return new WaitForSeconds(3f);
		effect.Despawn();
	}

	/// <summary>
	/// Ice lands with the rock sound. A ramp landing by the player gets full bobble intensity and a
	/// sweetener, other landings half intensity, and any trick zone effect is cleared.
	/// </summary>
	public void CommonLanding()
	{
		if (skater.board.GetGroundTerrain() == TerrainType.Ice || skater.board.GetGroundTerrain() == TerrainType.Rock)
		{
			PoolSound.Spawn(rockLandSound.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
		}
		else
		{
			PoolSound.Spawn(snowLandSound.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
		}
		float intensity = 0.5f;
		if (skater.jumping.jumpFromRamp && RaceManager.playerSkater == skater)
		{
			intensity = 1f;
			PoolSound.Spawn(landSweetenerSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		}
		StartLandingCameraBobble(intensity);
		trickZoneRef.Despawn();
	}

	public void OOB()
	{
		// Only the player's rider hears the out-of-bounds sound.
		if (!(RaceManager.playerSkater != skater))
		{
			PoolSound.Spawn(oobSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		}
	}

	public void Teleport()
	{
		// A teleport clears all live effects first, for every rider.
		Reset();
		if (!(RaceManager.playerSkater != skater))
		{
			PoolSound.Spawn(teleportSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		}
	}

	/// <summary>
	/// Color 0 is green, 1 blue and 2 black; other values do nothing. The gate effect is spawned
	/// under this transform and is not tracked or despawned here.
	/// </summary>
	public void Gate(int color)
	{
		switch (color)
		{
		case 0:
			PoolSound.Spawn(gateSoundGreenRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			if (gateVFXGreenRef != null)
			{
				PoolObject.Spawn(gateVFXGreenRef, skater.myTransform.position, skater.myTransform.rotation, base.transform);
			}
			break;
		case 1:
			PoolSound.Spawn(gateSoundBlueRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			if (gateVFXBlueRef != null)
			{
				PoolObject.Spawn(gateVFXBlueRef, skater.myTransform.position, skater.myTransform.rotation, base.transform);
			}
			break;
		case 2:
			PoolSound.Spawn(gateSoundBlackRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			if (gateVFXBlackRef != null)
			{
				PoolObject.Spawn(gateVFXBlackRef, skater.myTransform.position, skater.myTransform.rotation, base.transform);
			}
			break;
		}
	}

	private void EndRunSpray()
	{
		// Reuses the powder right-turn sound for the end-of-run spray.
		PoolSound.Spawn(turnRightPowderSoundRef.Get<PoolSoundEntry>(), base.transform.position, base.transform, SoundGroupType.SFX);
		StartCoroutine(EndRunSprayCo());
	}

	/// <summary>
	/// Timeline: the spray shows from 0 to 1.5 seconds and the screen splatter from 0.5 to 2
	/// seconds.
	/// </summary>
	private IEnumerator EndRunSprayCo()
	{
		PoolRef sprayRef = PoolObject.Spawn(endRunSprayRef, skater.myTransform.position, skater.myTransform.rotation, base.transform);
		yield return new WaitForSeconds(0.5f);
		PoolRef splatterPoolRef = PoolObject.Spawn(screenSplatterRef, default(Vector3), default(Quaternion));
		yield return new WaitForSeconds(1f);
		sprayRef.Despawn();
		yield return new WaitForSeconds(0.5f);
		splatterPoolRef.Despawn();
	}

	private void StartLandingCameraBobble(float intensity)
	{
		// Example: with a height of 0.2 and intensity 0.5 the target sits 0.1 above the rest
		// position.
		targetBobblePos = originalQUALARACameraPos + Vector3.up * cameraBobbleHeight * intensity;
		// The timer starts one frame short, and the call below subtracts another frame right away,
		// so the rise begins on the same frame as the landing.
		qualaraCameraBobbleTimer = cameraBobbleTime - Time.deltaTime;
		UpdateLandignCameraBobble();
	}

	/// <summary>
	/// Only the player's camera moves. During the first quarter of cameraBobbleTime the camera
	/// rises toward the target, and during the remaining three quarters it lerps back; with 0.4
	/// seconds it rises from 0.4 to 0.3 on the timer and falls from 0.3 to 0.
	/// </summary>
	private void UpdateLandignCameraBobble()
	{
		if (!(RaceManager.playerSkater != skater))
		{
			qualaraCameraBobbleTimer = Mathf.Max(0f, qualaraCameraBobbleTimer - Time.deltaTime);
			if (qualaraCameraBobbleTimer > cameraBobbleTime * 3f / 4f)
			{
				// t runs from 1 down to 0 over the rise, so 1 - t moves the camera from rest to
				// the target.
				float t = (qualaraCameraBobbleTimer - cameraBobbleTime * 3f / 4f) / (cameraBobbleTime / 4f);
				QUALARASystem.instance.transform.position = Vector3.Lerp(originalQUALARACameraPos, targetBobblePos, 1f - t);
			}
			else if (qualaraCameraBobbleTimer > 0f)
			{
				float t2 = qualaraCameraBobbleTimer / (cameraBobbleTime * 3f / 4f);
				QUALARASystem.instance.transform.position = Vector3.Lerp(originalQUALARACameraPos, targetBobblePos, t2);
			}
		}
	}
}
