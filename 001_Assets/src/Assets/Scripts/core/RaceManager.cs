/*
 * Runs one skating run per Unity frame: Update gathers one-frame input flags, EvaluateState picks
 * the next State, and on a change ExitState handles the state just left before EnterState sets up
 * the new one; then timers advance, ghosts are swapped and the flags are cleared. A first-run
 * tutorial chain of states is evaluated only when none of the main transitions matched and a
 * BaseGame instance exists. Ghost skaters are spawned from competition or professional replay
 * bytes each time GET_READY is entered, and only a subset is shown at once. When a finished run
 * leaves COMPLETE, the player's replay is converted, results go to the lobby server, a local best
 * time is proposed and later confirmed or reverted by the reply, and a new competition best
 * uploads the replay. State is shared with other components through the static playerSkater and
 * raceCalculator and through flags such as screenClosed, inTrigger and inputSkip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SharedGameData;
using PlayerIOClient;
using Debug=UnityEngine.Debug;

public class RaceManager : MonoBehaviour {
	
	/// <summary>
	/// Every value is a node of the EvaluateState graph; the values from WELCOME_SCREEN through
	/// OLLIE are reached only through the tutorial branch.
	/// </summary>
	public enum State {
		NONE,
		GET_READY,
		RACEPREP,
		WELCOME_SCREEN,
		PRESS_TO_START,
		START_MOVING,
		RACE,
		REPLAY,
		LEARN_TURNING_SCREEN,
		TURNING,
		SPAWN_TURNING_SCREEN,
		TURNINGSUCCESS,
		TURNINGFAIL,
		RESTART,
		LEARN_TRICK_SCREEN,
		LEARN_TRICK_SCREEN2,
		LEARN_TRICK_SCREEN_EXIT,
		TRICKING,
		RECOVER,
		BADLANDING,
		RESTART_FROM_BAD_LANDING,
		PRERAMP,
		ONRAMP,
		TRICKFAIL,
		TRICKFAILPOST,
		POSTRAMP,
		LANDED,
		SECONDJUMPPREP,
		SECONDJUMPPREP2,
		TRICKING2,
		ONRAMP2,
		POSTRAMP2,
		TRICKFAIL2,
		TRICKFAILPOST2,
		SECONDJUMP,
		LANDED2,
		BADLANDING2,
		RESTART_FROM_BAD_LANDING2,
		RECOVER2,
		OLLIEPREP,
		OLLIE,
		COMPLETE,
		MENU,
		PAUSED,
		QUIT,
	}
	
	/// <summary>
	/// Resolved through Singleton&lt;RaceManager&gt; on every access rather than cached in a field
	/// here.
	/// </summary>
	public static RaceManager instance { get { return Singleton<RaceManager>.instance; } }
	
	/// <summary>
	/// UploadReplay returns without saving when the replay byte array is longer than this.
	/// </summary>
	public const int maxReplaySize = 307200; // 300KB (2.4M bits)
	
	/// <summary>
	/// Caps how many competition replays are loaded and the range ChangeNumberOfGhosts accepts;
	/// Start drops it to 2 on devices that are not high end.
	/// </summary>
	public int numReplays = 8;
	/// <summary>
	/// At GET_READY the first this-many entries of allReplaySkaters stay shown and the rest are
	/// hidden.
	/// </summary>
	public int numSkatersToDisplay = 4;
	
	internal float startRaceTime = 2f;
	internal float resultsTime = 3f;
	
	internal PoolRef cameraRef;
	
	/// <summary>
	/// Static, so it outlives this component; StartGame spawns a player only when it is null, and
	/// both QUIT and leaving COMPLETE despawn it and set it back to null.
	/// </summary>
	public static Skater playerSkater;
	
	/// <summary>
	/// Every ghost spawned for the current run; after GET_READY each one is also in exactly one of
	/// onReplaySkaters (shown) or offReplaySkaters (hidden).
	/// </summary>
	internal List<Skater> allReplaySkaters = new List<Skater>();
	internal List<Skater> onReplaySkaters = new List<Skater>();
	List<Skater> offReplaySkaters = new List<Skater>();	
	
	private SpawnPoint[] spawnPoints;
	
	internal SkaterCam cam;
	
	/// <summary>
	/// lastFrameState holds the state at the start of this frame's evaluation; lastState holds the
	/// state before the most recent change and is what PAUSED resumes into.
	/// </summary>
	internal State state = State.MENU;
	State lastFrameState = State.MENU;
	State lastState = State.MENU;
	
	/// <summary>
	/// Filled once in Start by ReadPaths and ReadBoxes; the lists themselves are created in Awake.
	/// </summary>
	internal List<SnowSpline> oobPaths;
	internal List<SnowSpline> downHillPaths;
	internal List<BoxCollider> spawnBoxes;
	
	public Transform endGateCameraTarget;
	
	[RequiredField] public Material skyBox1;
	
	internal bool inCompetition;
	
	internal Skater replaySkater;
	
	public ManagedEntryRef pauseSoundRef;
	public ManagedEntryRef unpauseSoundRef;
	public ManagedEntryRef startRaceSoundRef;
	public ManagedEntryRef endRaceSoundRef;
	public ManagedEntryRef silverRaceSoundRef;
	public ManagedEntryRef goldRaceSoundRef;
	
	public ManagedEntryRef ambientTrackRef;
	internal PoolRef ambientRef;
	
	private ReplayCameraInterface replayCameraInterface;
	
	private GameObject spawnParent;
	
	/// <summary>
	/// stateTime counts seconds in the current state and is reset on entry; raceTime only grows in
	/// IsRacing states and is rewound by TeleportToRespawnPoint; endRaceTime is the raceTime
	/// snapshot taken on entering COMPLETE.
	/// </summary>
	internal float stateTime = 0;
	internal float raceTime = 0;
	[HideInInspector] public float endRaceTime = 0;
	
	/// <summary>
	/// Set by RunComplete and read by EvaluateState; reset on StartGame and GET_READY.
	/// </summary>
	private bool raceComplete = false;
	
	/// <summary>
	/// Cycles 1, 2, 3, 1 ... so successive turning successes show the three feedback texts in turn.
	/// </summary>
	internal int feedbackCounter = 0;
	
	/// <summary>
	/// One-frame flags: set by Update, Pause, Quit, Restart and similar calls, read by
	/// EvaluateState, and cleared at the end of every Update.
	/// </summary>
	internal bool inputSkip = false;
	internal bool inputRestart = false;
	private bool inputPause = false;
	private bool inputReplay = false;
	private bool inputStart = false;
	private bool inputQuit = false;
	
	/// <summary>
	/// Spawn point index used only on entering RESTART: TURNINGFAIL sets 0, while the trick fail
	/// and bad landing states set 1.
	/// </summary>
	private int restartSpot = 0;
	
	/// <summary>
	/// inTrigger is cleared on entering LANDED, LANDED2 and SECONDJUMP, so the next tutorial step
	/// needs a fresh trigger entry.
	/// </summary>
	internal bool inTrigger = false;
	internal bool inTrigger2 = false;
	internal bool secondRamp = false;
	internal bool firstTrick = false;
	
	/// <summary>
	/// Static; rebuilt by InitializeCalculator for every submitted run.
	/// </summary>
	public static RaceCalculator raceCalculator;
	internal float totalCash = 0;
	
	/// <summary>
	/// EnterState clears this when a state that waits on a screen begins; EvaluateState advances
	/// such states once it reads true.
	/// </summary>
	internal bool screenClosed = false;
	internal bool replayCameraSetMode = false;
	/// <summary>
	/// Set when R is pressed on the results screen; it keeps the player's replay bytes on leaving
	/// COMPLETE, drives MENU to GET_READY to REPLAY, and is cleared on entering REPLAY.
	/// </summary>
	bool replayLastRun = false;
	/// <summary>
	/// Set by a turning success; TURNING fails after 5 seconds only while this is still false.
	/// </summary>
	bool hasTurned = false;
	
	//hack for debugging in debug environments
	static internal bool debugRunningFromLevel = true;
	
	internal bool ghostsOnFull = false;
	
	/// <summary>
	/// The player's own converted replay, kept only when replaying the last run, and loaded into
	/// the player on entering REPLAY.
	/// </summary>
	byte[] playerReplayThis = null;
	
	//respawn transform - use GetRespawnBox() to try to assign this automatically
	internal Transform currentRespawnTransform;
	//time the respawn path is assigned
	internal float timeLastRespawnTransformAssigned = 0f;
	
	/// <summary>
	/// The lists are created here so that Start's ReadPaths and ReadBoxes have something to append
	/// to; the frame rate is capped at 30.
	/// </summary>
	void Awake() {
		oobPaths = new List<SnowSpline>();
		downHillPaths = new List<SnowSpline>();
		spawnBoxes = new List<BoxCollider>();
		
		Application.targetFrameRate = 30;
	}
	
	// Use this for initialization
	public void Start () {
		// StartGame only raises inputStart, so the actual race setup waits for the next Update;
		// that is why the ghost counts lowered below and spawnParent found at the end of Start are
		// still in place when GET_READY is entered.
		if(debugRunningFromLevel==true)
			StartGame();
		if(DeviceSupport.IsHighEnd == false) {
			numReplays = 2;
			numSkatersToDisplay = 2;
			QualitySettings.SetQualityLevel(0);
			Debug.Log("quality settings = "+QualitySettings.GetQualityLevel());
		} else {
			QualitySettings.SetQualityLevel(1);
			Debug.Log("quality settings = "+QualitySettings.GetQualityLevel());
		}
		
		ReadPaths();
		ReadBoxes();
		
		//hack b/c busted MGT
		replayCameraInterface = this.GetComponentInChildren<ReplayCameraInterface>();
		// Kept inactive until EnterExitReplayCameraSetting turns it on during a replay.
		if(replayCameraInterface!=null)
			replayCameraInterface.gameObject.SetActive(false);
		
		//new code
		spawnParent = GameObject.Find("Spawn Points");
	}
	
	/// <summary>
	/// Raises inputStart so the next Update moves MENU to GET_READY, which is where the run is
	/// actually reset; this method only prepares HUD, camera, player and sounds.
	/// </summary>
	public void StartGame() {
		GeneratedPlugin.DebugLog("racemanager - startgame "+playerSkater);
		inputStart = true;
		lastFrameState = State.NONE;
		raceComplete = false;
		replayCameraSetMode = false;
		
		// Instantiate Hud Components
		SpawnHud ();
		
		// spawn player if we haven't yet (doesn't if you're running from the level)
		if(playerSkater == null)
		{
			// The camera is spawned before the player because GET_READY later points cam at the
			// player.
			GeneratedPlugin.DebugLog("spawn player and camera");
			SpawnCamera();
			SpawnPlayer ();
		}
		else {
			// The player already exists from an earlier run, so only its appearance is rebuilt.
			CharacterManager.instance.BuildSkater();
		}
		
		RenderSettings.skybox = skyBox1;
		
		// The ambient loop is despawned on pause and on some tutorial screens and respawned when
		// PAUSED is left.
		ambientRef = PoolSound.Spawn(ambientTrackRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
	}
	
	public void ReturnToMenu() {
		
	}
	
	/// <summary>
	/// Any existing player is despawned first so only one player skater exists; the new one is
	/// placed at the origin and moved to a spawn point later by SetSkaterAtSpawnPoint.
	/// </summary>
	void SpawnPlayer() {
		if(playerSkater!=null) {
			GeneratedPlugin.DebugLog("two skaters");
			playerSkater.Despawn(false);
		}
		
		PoolRef skater = PoolObject.Spawn("skaterMan", Vector3.zero, default(Quaternion));
		playerSkater = skater.gameObject.GetComponent<Skater>();
		playerSkater.actorStats.GrabProfileStats();
		CharacterManager.instance.BuildSkater();
	}
	
	/// <summary>
	/// cam is found by type, so it works whether the camera was just pooled or was already in the
	/// scene; it is unparented so it moves freely.
	/// </summary>
	void SpawnCamera() {
		//hack for debugging in debug environments run game from inGame level
		if(debugRunningFromLevel==true) {
			cameraRef = PoolObject.Spawn("Main Camera", Vector3.zero, default(Quaternion));
		}
		cam = (SkaterCam) GameObject.FindObjectOfType(typeof(SkaterCam));
		cam.transform.parent = null;
		
		cam.replayCameraOverrides = false;
	}
	
	/// <summary>
	/// Children are gathered including inactive ones; a missing root object only logs an error and
	/// leaves that list empty.
	/// </summary>
	void ReadPaths() {
		var links = GameObject.Find("_OOBSplines");
		if(links == null) {
			GeneratedPlugin.DebugLogError("Can't find oob game object named _OOBSplines");
		}
		else {
			// Load Paths
			var splineLinks = links.GetComponentsInChildren<SnowSpline>(true);
			
			for(int i = 0; i < splineLinks.Length; i++) {
				oobPaths.Add(splineLinks[i]);
			}
		}
		var linksD = GameObject.Find("_DownHillSplines");
		
		if(linksD == null) {
			GeneratedPlugin.DebugLogError("Can't find oob game object named _DownHillSplines");
		}
		else {
			// Load Paths
			var splineLinksD = linksD.GetComponentsInChildren<SnowSpline>(true);
			
			for(int i = 0; i < splineLinksD.Length; i++) {
				downHillPaths.Add(splineLinksD[i]);
			}
		}
	}
	
	/// <summary>
	/// Box order here is the order GetRespawnBox checks, so the first containing box wins when
	/// boxes overlap.
	/// </summary>
	void ReadBoxes() {
		var boxes = GameObject.Find("_Respawns");
		if(boxes == null) {
			GeneratedPlugin.DebugLogError("Can't find spawn game object named _Respawns");
		}
		else {
			var boxLinksD = boxes.GetComponentsInChildren<BoxCollider>(true);
			
			for(int i = 0; i < boxLinksD.Length; i++) {
				spawnBoxes.Add(boxLinksD[i]);
			}
		}
	}
	
	/// <summary>
	/// Resets the screen stack to the in-game UI state.
	/// </summary>
	public void SpawnHud() {
		ScreenStack.ResetToState(GlobalOptions.instance.inGameUIState);
	}
	
	// Update is called once per frame
	void Update () {
		// C toggles replay camera mode; EnterExitReplayCameraSetting ignores it outside replay.
		if(InputEx.GetKeyDown(KeyCode.C)) {
			EnterExitReplayCameraSetting(!replayCameraSetMode);
		}
		// A click only counts after 0.2 s in the state, so the press that caused the state cannot
		// also skip it.
		if(state==State.GET_READY || state==State.PRESS_TO_START) {
			if(InputEx.GetMouseButtonDown(0) && stateTime > 0.2f) {
				inputSkip = true;
			}
		}
		
		if(playerSkater != null) {
			// Any nonzero averaged swipe after 0.4 s counts as a skip; PRERAMP and ONRAMP zero
			// touchVelAvg on entry so a stale swipe cannot trigger it.
			if(state==State.RACEPREP || state==State.ONRAMP || state==State.ONRAMP2) {
				if(playerSkater.input.touchVelAvg!=Vector2.zero && stateTime > 0.4f) {
					inputSkip = true;
				}
			}
		}
		
		if(InputEx.GetKeyDown(KeyCode.Return)) {
			inputRestart = true;
		}
		
		if(InputEx.GetKeyDown(KeyCode.R)) {
			inputReplay = true;
		}
		
		if(InputEx.GetKeyDown(KeyCode.Space)) {	
			Pause();
		}
		
		// Debug shortcut that ends the run immediately, except while editing the replay camera.
		if( InputEx.GetKeyDown(KeyCode.W)) {
			if(replayCameraSetMode == false)
				instance.RunComplete();
		}
		
		// Only one transition happens per frame; lastState must be assigned before ExitState,
		// which reads it to see whether COMPLETE was just left.
		lastFrameState = state;
		EvaluateState();
		
		if(lastFrameState != state) {
			lastState = lastFrameState;
			ExitState();
			EnterState();
		}
		
		// Timers advance after EnterState, so a new state starts with one frame of stateTime.
		UpdateSessionState();
		UpdateGhostVisibility();
		
		inputSkip = false;
		inputRestart = false;
		inputPause = false;
		inputStart = false;
		inputReplay = false;
		inputQuit = false;
	}
	
	// Setting the next state based off inputs
	private void EvaluateState() {
		
		if(inputQuit) {
			state = State.QUIT;
		}
		else if(state == State.QUIT)
			state = State.MENU;
		else if(state == State.MENU && inputStart) {
			state = State.GET_READY;
		}
		else if(state != State.PAUSED && inputPause) {
			state = State.PAUSED;
		}
		else if(state == State.PAUSED && inputPause) {
			// Resumes whatever state was active before the pause.
			state = lastState;
		}
		else if(state == State.GET_READY && inputSkip) {
			state = State.RACE;
		}
		else if(state == State.RACE && raceComplete) {
			state = State.COMPLETE;
		}
		else if(state == State.MENU && inputRestart) {
			state = State.GET_READY;
		}
		else if(state == State.RACE && inputRestart) {
			state = State.GET_READY;
		}
		else if(state == State.PAUSED && inputRestart) {
			state = State.GET_READY;
		}
		else if(state == State.COMPLETE && stateTime > 4) {
			state = State.MENU;
		}
		else if(state == State.COMPLETE && inputRestart) {
			state = State.GET_READY;
		}
		else if(state == State.MENU && replayLastRun) {
			state = State.GET_READY;
		}
		else if(state == State.GET_READY && inputReplay) {
			state = State.REPLAY;
		}
		else if(state == State.GET_READY && replayLastRun) {
			state = State.REPLAY;
		}
		else if(state == State.REPLAY && raceComplete) {
			state = State.COMPLETE;
		}
		
		// tutorial section
		
		else if(BaseGame.instance!=null) {
			// Finishing during any active tutorial state ends the run; COMPLETE matches nothing in
			// the chain below, so it stays.
			if (raceComplete && BaseGame.instance.firstRun && state != State.GET_READY && state != State.MENU && state != State.PAUSED && state != State.QUIT) {
				state = State.COMPLETE;
			}
			if (state == State.GET_READY && BaseGame.instance.firstRun) {
				state = State.WELCOME_SCREEN;
			}
			else if (state == State.WELCOME_SCREEN && screenClosed) {
				state = State.PRESS_TO_START;
			}
			else if (state == State.PRESS_TO_START && inputSkip) {
				state = State.START_MOVING;
			}
			else if (state == State.START_MOVING && stateTime > 5) {
				state = State.LEARN_TURNING_SCREEN;
			}
			else if (state == State.LEARN_TURNING_SCREEN && screenClosed) {
				state = State.SPAWN_TURNING_SCREEN;
			}
			else if (state == State.SPAWN_TURNING_SCREEN) {
				state = State.TURNING;
			}
			else if (state == State.TURNING && stateTime > 5 && !hasTurned) {
				state = State.TURNINGFAIL;
			}
			else if (state == State.TURNINGFAIL && stateTime > 1) {
				state = State.RESTART;
			}
			else if (state == State.RESTART) {
				state = State.PRESS_TO_START;
			}
			else if (state == State.TURNING && stateTime > 3 && playerSkater.IsCarving(playerSkater.lState)) {
				state = State.TURNINGSUCCESS;
			}
			else if (state == State.TURNINGSUCCESS) {
				state = State.TURNING;
			}
			else if (state == State.TURNING && inTrigger) {
				state = State.LEARN_TRICK_SCREEN;
			}
			else if (state == State.LEARN_TRICK_SCREEN && screenClosed) {
				state = State.LEARN_TRICK_SCREEN2;
			}
			else if (state == State.LEARN_TRICK_SCREEN2 && screenClosed) {
				state = State.TRICKING;
			}
			else if (state == State.PRERAMP) {
				state = State.ONRAMP;
			}
			else if (state == State.TRICKING && playerSkater.board.isOnRamp) {
				state = State.PRERAMP;
			}
			else if (state == State.ONRAMP && stateTime > 1.1f) {
				state = State.TRICKFAIL;
			}
			else if (state == State.TRICKFAIL && stateTime > 0.3f) {
				state = State.TRICKFAILPOST;
			}
			else if (state == State.TRICKFAILPOST) {
				state = State.TRICKING;
			}
			else if (state == State.ONRAMP && inputSkip) {
				state = State.POSTRAMP;
			}
			else if (state == State.POSTRAMP && playerSkater.input.trickInputState == TrickInputState.LAND) {
				state = State.LANDED;
			}
			else if (state == State.LANDED && playerSkater.badLanding) {
				state = State.BADLANDING;
			}
			else if (state == State.BADLANDING && stateTime > 0.5f) {
				state = State.RESTART_FROM_BAD_LANDING;
			}
			else if (state == State.RESTART_FROM_BAD_LANDING && stateTime > 0.5f) {
				state = State.RECOVER;
			}
			else if (state == State.RECOVER && stateTime > 0.6f) {
				state = State.TRICKING;
			}
			else if (state == State.LANDED && inTrigger) {
				state = State.SECONDJUMPPREP;
			}
			else if (state == State.SECONDJUMPPREP && screenClosed) {
				state = State.SECONDJUMPPREP2;
			}
			else if (state == State.SECONDJUMPPREP2 && screenClosed) {
				state = State.TRICKING2;
			}
			else if (state == State.TRICKING2 && playerSkater.board.isOnRamp) {
				state = State.ONRAMP2;
			}
			else if (state == State.ONRAMP2 && stateTime > 1.5f) {
				state = State.TRICKFAIL2;
			}
			else if (state == State.TRICKFAIL2 && stateTime > 0.3f) {
				state = State.TRICKFAILPOST2;
			}
			else if (state == State.TRICKFAILPOST2) {
				state = State.TRICKING2;
			}
			else if (state == State.ONRAMP2 && inputSkip) {
				state = State.POSTRAMP2;
			}
			else if (state == State.POSTRAMP2 && playerSkater.input.trickInputState == TrickInputState.LAND) {
				state = State.LANDED2;
			}
			else if (state == State.LANDED2 && playerSkater.badLanding) {
				state = State.BADLANDING2;
			}
			else if (state == State.BADLANDING2 && stateTime > 2f) {
				state = State.RESTART_FROM_BAD_LANDING2;
			}
			else if (state == State.RESTART_FROM_BAD_LANDING2) {
				state = State.RECOVER2;
			}
			else if (state == State.RECOVER2 && stateTime > 1) {
				state = State.SECONDJUMPPREP;
			}
			else if (state == State.LANDED2) {
				state = State.OLLIEPREP;
			}
			else if (state == State.OLLIEPREP && inTrigger2) {
				state = State.OLLIE;
			}
			else if (state == State.OLLIE && screenClosed) {
				state = State.RACE;
			}
		}
	}
	
	/// <summary>
	/// Branches are chosen on the new state; the first block makes every non-PAUSED state start
	/// with time scale 1 and the player unpaused, so a pause or slow motion set by a branch below
	/// lasts only until the next transition.
	/// </summary>
	private void EnterState() {
		if(state == State.PAUSED) {
			Time.timeScale = 0f;
			playerSkater.paused = true;
			ambientRef.Despawn();
		}
		else {
			Time.timeScale = 1f;
			if(playerSkater!=null)
				playerSkater.paused = false;
		}
		
		// Despawns the player and ghosts and returns to the startup UI; the next EvaluateState
		// moves QUIT to MENU.
		if(state == State.QUIT) {
			//LEVELLOAD music should be DEL'd so don't stop it
			if(MainMenuMusicManager.instance != null) MainMenuMusicManager.instance.musicPlaying = false;
			MusicManager.Stop (0.01f);
			
			CleanUpRacers();
			playerSkater.Despawn(false);
			playerSkater = null;
			
			if (inCompetition)
				CompetitionManager.RefreshCompetition();
			
			if(LevelManager.instance!=null) {
				LevelManager.instance.SwitchToMain();
			}
			
			ScreenStack.ResetToState(GlobalOptions.instance.startupUIState);
			
		}
		
		// Leaving PAUSED restores the ambient loop and returns early, so a resumed state does not
		// rerun its entry setup or reset stateTime; only a restart, arriving as GET_READY without
		// a pause input, continues into the full GET_READY setup.
		if (lastState == State.PAUSED) {	
			ambientRef = PoolSound.Spawn(ambientTrackRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			if (state != State.GET_READY || inputPause)
				return;
		}
		// Full run reset: old ghosts are despawned before new ones are spawned, the player goes to
		// spawn point 0, and trick points, cash and the HUD are cleared.
		if (state == State.GET_READY) {
			CleanUpRacers();
			
			if(playerSkater == null) SpawnPlayer();
			playerSkater.racing = false;
			
			raceComplete = false;
			hasTurned = false;
			raceTime = 0f;
			SetSkaterAtSpawnPoint(playerSkater, 0);
			
			trickPoints.Clear();
			totalCash = 0;
			cam.SetTarget(playerSkater.transform);
			ScreenHud.instance.Reset();
			ScreenHud.instance.TapToStart.gameObject.SetActive(true);
			
			SpawnRacers();
			
			// Ghost i (from 1) gets spawn point i and z offset -0.5 + 0.1*i, so the first ghosts
			// sit at -0.4, -0.3, -0.2 and so on; spawn indices past the last spawn point are
			// clamped by SetSkaterAtSpawnPoint.
			float pos = -0.5f;
			int index = 1;
			foreach(MonoBehaviour mb in allReplaySkaters) {
				Skater r = (Skater) mb;
				pos += 0.1f;
				r.replay.z_offset = pos;
				SetSkaterAtSpawnPoint(r, index);
				onReplaySkaters.Add(r);
				r.lState = Skater.Loco.Gate;
				index++;
			}
			// Ghosts past numSkatersToDisplay are hidden; for example, with 8 ghosts and 4
			// displayed, indices 4 to 7 move to offReplaySkaters.
			for(int i = numSkatersToDisplay; i < allReplaySkaters.Count; i++) {
				Skater r = allReplaySkaters[i];
				onReplaySkaters.Remove(r);
				offReplaySkaters.Add(r);
				r.Hide();
			}
			
			// Reset gate
			Gate.Reset ();
		}
		else if(state == State.RACE) {	
			PoolSound.Spawn(startRaceSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			
			ScreenHud.instance.TapToStart.gameObject.SetActive(false);
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnOllie>();
			playerSkater.racing = true;
			
			if(allReplaySkaters.Count > 0) {
				foreach(MonoBehaviour mb in allReplaySkaters) {
					mb.GetComponent<Skater>().racing = true;
				}
			}
		}

		else if(state == State.REPLAY) {
			// raceTime restarts at 0 so every replay runs from the beginning of its timeline.
			raceTime = 0;
			// When replaying the player's own run, the saved bytes drive the player skater with
			// its input disabled, and its RunComplete ends the replay.
			if (replayLastRun) {
				ActorReplayData rd = ActorReplay.LoadReplayData(playerReplayThis);
				playerSkater.replay.replayData = rd;
				
				playerSkater.replay.runningFromReplay = true;
				replaySkater = playerSkater;
				playerSkater.racing = true;
				playerSkater.input.enabled = false;
				
			}
			PoolSound.Spawn(startRaceSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			
			ScreenHud.instance.TapToStart.gameObject.SetActive(false);
			
			if(allReplaySkaters.Count > 0) {
				foreach(MonoBehaviour mb in allReplaySkaters) {
					mb.GetComponent<Skater>().racing = true;
				}
				// Otherwise the camera follows the first ghost, which becomes the skater whose
				// finish ends the replay.
				if(!replayLastRun) {
					cam.SetTarget(allReplaySkaters[0].transform);
					replaySkater = allReplaySkaters[0];
				}
			}
			// Cleared here so the next exit from COMPLETE is not treated as a replay unless R is
			// pressed again.
			replayLastRun = false;
		}
		
		
		else if(state == State.WELCOME_SCREEN) {
			// Screens that a previous tutorial attempt may have left up are removed.
			ScreenStack.SpawnPersistentScreen<ScreenFirstRun>();
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick5>();
			ScreenStack.DespawnPersistentScreen<ScreenTutorialCarving>();
			ScreenHud.instance.TutorialTurning.SetActive(false);
			ScreenHud.instance.TapToStart.gameObject.SetActive(true);
			ScreenHud.instance.pauseButton.gameObject.SetActive(false);
			
		}
		else if(state == State.PRESS_TO_START) {
			ScreenStack.DespawnPersistentScreen<ScreenFirstRun>();
			screenClosed = false;
		}
		else if(state == State.START_MOVING) {
			PoolSound.Spawn(startRaceSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			
			ScreenHud.instance.TapToStart.gameObject.SetActive(false);
			playerSkater.racing = true;
			if(allReplaySkaters.Count > 0) {
				foreach(MonoBehaviour mb in allReplaySkaters) {
					mb.GetComponent<Skater>().racing = true;
				}
			}
		}
		else if(state == State.LEARN_TURNING_SCREEN) {
			ScreenStack.SpawnPersistentScreen<ScreenTutorialCarving>();
			playerSkater.paused = true;
			ambientRef.Despawn();
			screenClosed = false;
		}
		else if(state == State.SPAWN_TURNING_SCREEN) {	
			playerSkater.paused = false;
			ScreenHud.instance.TutorialTurning.SetActive(true);
			ScreenStack.DespawnPersistentScreen<ScreenTutorialCarving>();
			ScreenHud.instance.TutorialTurning.animation.Play("PanelTurningAnim");
		}
		else if(state == State.TURNINGSUCCESS) {
			PoolObject.Spawn("ScreenTutorialFeedback", Vector3.zero, default(Quaternion));
			
			feedbackCounter++;
			screenClosed = false;
			hasTurned = true;
			if(feedbackCounter > 3) {
				feedbackCounter = 1;
			}
			if(feedbackCounter == 1) {
				ScreenTutorialFeedback.instance.message.SetText(GlobalLocalizedStringData.instance.Tutorial_Feedback1);
			}
			else if(feedbackCounter == 2) {
				ScreenTutorialFeedback.instance.message.SetText(GlobalLocalizedStringData.instance.Tutorial_Feedback2);
			}
			else if(feedbackCounter == 3) {
				ScreenTutorialFeedback.instance.message.SetText(GlobalLocalizedStringData.instance.Tutorial_Feedback3);
			}
		}
		else if(state == State.TURNINGFAIL) {
			PoolObject.Spawn("ScreenTutorialFeedbackFail", Vector3.zero, default(Quaternion));
			ScreenTutorialFeedbackFail.instance.message.SetText(GlobalLocalizedStringData.instance.Tutorial_Feedback4);
			ScreenHud.instance.TutorialTurning.SetActive(false);
			playerSkater.paused = true;
			screenClosed = false;
			restartSpot = 0;
		}
		else if(state == State.RESTART) {
			// Also calls StartRace and, for the player, reassigns the respawn transform.
			SetSkaterAtSpawnPoint(playerSkater, restartSpot);
		}
		else if(state == State.LEARN_TRICK_SCREEN) {
			// firstTrick stays true until SECONDJUMPPREP.
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnTrick>();
			playerSkater.paused = true;
			screenClosed = false;
			firstTrick = true;
			ScreenHud.instance.TutorialTurning.SetActive(false);
			ambientRef.Despawn();
		}
		else if(state == State.LEARN_TRICK_SCREEN2) {
			playerSkater.paused = true;
			screenClosed = false;
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnTrick3>();
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick>();
		}
		else if(state == State.TRICKING) {
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick3>();
			playerSkater.paused = false;
			stateTime = 0;
		}
		else if(state == State.PRERAMP) {
			playerSkater.input.touchVelAvg = Vector2.zero;
			stateTime = 0;
		}
		else if(state == State.ONRAMP) {
			playerSkater.input.touchVelAvg = Vector2.zero;
			// Slow motion while the player swipes for a trick.
			Time.timeScale = 0.3f;
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnTrick4>();
		}
		else if(state == State.TRICKFAIL) {
			PoolObject.Spawn("ScreenTutorialFeedback", Vector3.zero, default(Quaternion));
			ScreenTutorialFeedback.instance.message.SetText(GlobalLocalizedStringData.instance.Tutorial_Feedback4);
			
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick4>();
			playerSkater.paused = true;
			screenClosed = false;
			Time.timeScale = 0.2f;
			restartSpot = 1;
			TeleportToRespawnPoint();
			
		}
		else if(state == State.TRICKFAILPOST) {
			Time.timeScale = 0.2f;
		}
		else if(state == State.POSTRAMP) {
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick4>();
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnTrick5>();
			Time.timeScale = 1f;
			playerSkater.paused = false;
			screenClosed = false;
		}
		else if(state == State.BADLANDING) {
			PoolObject.Spawn("ScreenTutorialFeedbackFail", Vector3.zero, default(Quaternion));
			ScreenTutorialFeedbackFail.instance.message.SetText(GlobalLocalizedStringData.instance.Tutorial_Feedback4);
			screenClosed = false;
			restartSpot = 1;
			stateTime = 0;
		}
		else if(state == State.RESTART_FROM_BAD_LANDING) {
			// Only raises the skater's teleport flag; the move itself is left to the skater.
			playerSkater.iTeleport = true;
			
			
		}
		else if(state == State.LANDED) {
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick5>();
			inTrigger = false;
		}
		else if(state == State.SECONDJUMPPREP) {
			playerSkater.paused = true;
			firstTrick = false;
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnTrick2>();
		}
		else if(state == State.SECONDJUMPPREP2) {
			playerSkater.paused = true;
			firstTrick = false;
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnTrick6>();
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick2>();
		}
		else if(state == State.ONRAMP2) {
			Time.timeScale = 0.3f;
			playerSkater.input.touchVelAvg = Vector2.zero;
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnTrick4>();
			screenClosed = false;
		}
		else if(state == State.POSTRAMP2) {
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick4>();
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnTrick5>();
			Time.timeScale = 1f;
			playerSkater.paused = false;
			screenClosed = false;
		}
		else if(state == State.TRICKFAIL2) {
			PoolObject.Spawn("ScreenTutorialFeedback", Vector3.zero, default(Quaternion));
			ScreenTutorialFeedback.instance.message.SetText(GlobalLocalizedStringData.instance.Tutorial_Feedback4);
			
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick4>();
			playerSkater.paused = true;
			screenClosed = false;
			Time.timeScale = 1.0f;
			restartSpot = 1;
			TeleportToRespawnPoint();
			
		}
		else if(state == State.TRICKFAILPOST2) {
		}
		else if(state == State.LANDED2) {
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick5>();
			inTrigger = false;
			
		}
		else if(state == State.TRICKING2) {
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnTrick6>();
			playerSkater.paused = false;
		}
		else if(state == State.SECONDJUMP) {
			playerSkater.paused = false;
			inTrigger = false;
			secondRamp = false;
		}
		else if(state == State.BADLANDING2) {
			PoolObject.Spawn("ScreenTutorialFeedbackFail", Vector3.zero, default(Quaternion));
			ScreenTutorialFeedbackFail.instance.message.SetText(GlobalLocalizedStringData.instance.Tutorial_Feedback4);
			screenClosed = false;
			restartSpot = 1;
			stateTime = 0;
		}
		else if(state == State.RESTART_FROM_BAD_LANDING2) {
			playerSkater.iTeleport = true;
		}
		else if(state == State.OLLIEPREP) {
			screenClosed = false;
			ScreenStack.DespawnPersistentScreen<ScreenTutorialLearnOllie>();
		}
		else if(state == State.OLLIE) {
			ScreenStack.SpawnPersistentScreen<ScreenTutorialLearnOllie>();
			playerSkater.paused = true;
		}
		else if(state == State.COMPLETE) {
			endRaceTime = raceTime;
			playerSkater.paused = false;
			playerSkater.iSilver = true;
			
			PoolSound.Spawn(endRaceSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			
			//LEVELLOAD music should be DEL'd so don't stop it
			if(MainMenuMusicManager.instance != null) MainMenuMusicManager.instance.musicPlaying = false;
			MusicManager.Stop (0.01f);
		}
		
		// stateTime keeps its value for transitions into or out of PAUSED.
		if(state!=State.PAUSED && lastFrameState!=State.PAUSED)
			stateTime = 0;
		
		if(state == State.MENU) {
			cam.SetTarget(null);
			if(HudCameraHolder.instance != null) {
				cam.transform.position = HudCameraHolder.instance.mainMenuCamera.transform.position;
				cam.transform.rotation = HudCameraHolder.instance.mainMenuCamera.transform.rotation;
			}
		}
		
		// Dump garbage when we've finished racing, in the main menu, or paused
		if(state == State.MENU || state == State.PAUSED){
			GeneratedPlugin.DebugLog("Unloading unused assets & garbage collecting...");
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
	
	// Advances the state and race timers
	private void UpdateSessionState() {
		
		if (state != State.PAUSED) {
			stateTime += Time.deltaTime; }
		
		if (IsRacing()) {
			raceTime += Time.deltaTime; }
		
		if (state == State.COMPLETE && InputEx.GetKeyDown(KeyCode.R)) {
			replayLastRun = true;
			GeneratedPlugin.DebugLog("replay last run");
		}
	}
	
	// React to the previous state
	private void ExitState() {
		if (lastState == State.COMPLETE) {
			Gate.Accept();
			
			byte[] replayBytes = null;
			// A first run produces no replay bytes and sends no results.
			if(replayLastRun || (BaseGame.instance!=null && BaseGame.instance.firstRun==false)) {
				replayBytes = playerSkater.replay.ConvertReplayData(false, replayLastRun);
			}
			
			//If we're replaying the last run, keep it locally so it can be played back.
			if(replayLastRun==true) {
				playerReplayThis = replayBytes;
			}
			
			if(BaseGame.instance!=null && BaseGame.instance.firstRun==false) {
				GeneratedPlugin.DebugLog ("End of Race with time " + endRaceTime + " tricks " + trickPoints.Count + " total cash " + totalCash);
				SendResults(replayBytes);
			}
			
			CleanUpRacers();
			
			playerSkater.Despawn(false);
			playerSkater = null;
			
			// Chooses the next UI: the in-game HUD when replaying, the first-run screen after the
			// tutorial, competition results, or practice results.
			if(replayLastRun) {
				GeneratedPlugin.DebugLog ("exit complete, replaylastrun true");
				ScreenStack.ResetToState(GlobalOptions.instance.inGameUIState);
				
			} else if(BaseGame.instance!=null && BaseGame.instance.firstRun==true) {
				ScreenStack.ChangeScreen<ScreenFirstRunBear>(true, true);
			} else if (inCompetition) {
				CompetitionManager.RefreshCompetition();
				ScreenStack.ResetToState(GlobalOptions.instance.resultsUIState);
			} else {
				ScreenStack.ResetToState(GlobalOptions.instance.resultsPracticeUIState);
			}
		}
	}
	
	// Ooo - magic numbers!
	void UpdateGhostVisibility() {
		if(!IsRacing())
			return;
		
		Vector3 campos = cam.transform.position;
		Vector3 camfwd = cam.transform.forward;
		
		// Queued in a separate list because onReplaySkaters cannot change while it is being
		// enumerated.
		List<Skater> onToBeOff = new List<Skater>();
		
		// First we remove any offscreen racers
		foreach(Skater r in onReplaySkaters) {
			Vector3 diff = r.myTransform.position - campos;
			float sqrmag = diff.sqrMagnitude;
			if(sqrmag < 20 * 20) {
				continue;
			}
			
			bool update = r.GetComponentInChildren<Renderer>().isVisible;
			
			if(!update || (sqrmag > 100 * 100)) {
				onToBeOff.Add(r);
			}
		}
		
		// Then we determine who to put in their place
		foreach(Skater r in onToBeOff) {
			// A hidden ghost replaces a queued one only if its replay position at raceTime is
			// closer to the camera than the queued ghost; for example, a shown ghost at 150 units
			// is swapped for a hidden one at 60 units ahead (3600 < 22500).
			float mindist = (r.myTransform.position - campos).sqrMagnitude;
			Skater closest = null;
			foreach(Skater o in offReplaySkaters) {
				Vector3 ghostpos = o.replay.GetPositionFromTime(raceTime);
				Vector3 diff = ghostpos - campos;
				float sqrmag = diff.sqrMagnitude;
				float dot = Vector3.Dot(diff, camfwd);
				// Hidden ghosts behind the camera are skipped unless within 20 units.
				if(dot < 0 && sqrmag > 20 * 20) {
					continue;
				}
				if(sqrmag < mindist) {
					closest = o;
					mindist = sqrmag;
				}
			}
			
			// The chosen ghost leaves offReplaySkaters here, so it cannot be picked twice; with no
			// candidate the far ghost stays shown.
			if(closest != null) {
				onReplaySkaters.Remove(r);
				offReplaySkaters.Add(r);
				onReplaySkaters.Add(closest);
				offReplaySkaters.Remove(closest);
				closest.Show();
				r.Hide();
			}
		}
	}
	
	/// <summary>
	/// Clamps the request to 0..numReplays and moves ghosts from the front of one list to the
	/// other; additions are limited by how many hidden ghosts exist, so with 3 shown, 2 hidden and
	/// a request of 6, only 5 end up shown while numSkatersToDisplay still becomes 6 for the next
	/// GET_READY.
	/// </summary>
	public void ChangeNumberOfGhosts(int num) {
		num = Math.Min(num, numReplays);
		num = Mathf.Max(num, 0);
		
		if(num > onReplaySkaters.Count) {
			int toAdd = Mathf.Min(num - onReplaySkaters.Count, offReplaySkaters.Count);
			for(int t = 0; t < toAdd; t++) {
				Skater r = offReplaySkaters[0];
				if(r == null)
					GeneratedPlugin.DebugLogError("i am bad at coding");
				
				onReplaySkaters.Add(r);
				offReplaySkaters.Remove(r);
				r.Show();
			}
		}
		else {
			int toRemove = onReplaySkaters.Count - num;
			for(int t = 0; t < toRemove; t++) {
				Skater r = onReplaySkaters[0];
				if(r == null)
					GeneratedPlugin.DebugLogError("i am bad at coding");
				
				onReplaySkaters.Remove(r);
				offReplaySkaters.Add(r);
				r.Hide();
			}
		}
		numSkatersToDisplay = num;
	}
	
	/// <summary>
	/// Enabling initialises effects and sets four-bone skinning on the first skinned mesh of every
	/// ghost; disabling only clears the flag.
	/// </summary>
	public void GhostsOnFull(bool b) {
		ghostsOnFull = b;
		if(ghostsOnFull) {
			for(int i = 0; i < allReplaySkaters.Count; i++) {
				SnowboardEffects fx = allReplaySkaters[i].gameObject.GetComponent<SnowboardEffects>();
				fx.Init();
				var meshes = allReplaySkaters[i].gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
				meshes[0].quality = SkinQuality.Bone4;
			}
		}
	}
	
	/// <summary>
	/// Called when the player respawns, so shown ghosts signal the raceTime jump.
	/// </summary>
	void GhostBlink() {
		foreach(MonoBehaviour mb in onReplaySkaters) {
			Skater r = (Skater) mb;
			r.replay.Blink();
		}
	}
	
	/// <summary>
	/// replays and entries are filled in step so entries[i] belongs to replays[i]; competition
	/// replays have no professional entry and get null.
	/// </summary>
	void SpawnRacers() {
		List<byte[]> replays = new List<byte[]>();
		List<ProfessionalEntry> entries = new List<ProfessionalEntry>();
		if(inCompetition == true) {
			List<ReplayStorage> replayList = CompetitionManager.GetLoadedReplays(numReplays);
			for(int i = 0; i < replayList.Count; i++) {
				if(replayList[i].replay==null) continue;
				replays.Add(replayList[i].replay);
				entries.Add(null);
			}
		} else if(inCompetition == false && LevelManager.Mountain != null && LevelManager.Mountain.professionals != null) {
			for(int i = 0; i < LevelManager.Mountain.professionals.Length; i++) {
				ProfessionalEntry proer = LevelManager.Mountain.professionals[i].Get<ProfessionalEntry>();
				if(proer != null) {
					ReplayAsset replayAsset = proer.replay.Get<ReplayAsset>();
					if(replayAsset != null && replayAsset.replayBytes != null) {
						replays.Add(replayAsset.replayBytes);
						entries.Add(proer);
					}
				}
			}
		}
		
		// Replays whose data loads as bad are skipped; spawned ghosts are positioned later by the
		// GET_READY setup.
		if(replays != null) {
			for(int i = 0; i < replays.Count; i++) {
				ActorReplayData rd = ActorReplay.LoadReplayData(replays[i], entries[i]);
				if(!rd.badData) {
					PoolRef skaterman = PoolObject.Spawn("skaterMan", Vector3.zero, default(Quaternion));
					Skater skater = skaterman.gameObject.GetComponent<Skater>();
					
					skater.replay.replayData = rd;
					skater.replay.runningFromReplay = true;
					skater.isSkier = skater.replay.replayData.isSkier;
					skater.name = rd.name;
					
					allReplaySkaters.Add(skater);
					CharacterManager.buildReplaySkater(skater);
				}
				
				
			}
		}
		
	}
	
	/// <summary>
	/// Despawns every ghost and empties all three lists.
	/// </summary>
	void CleanUpRacers() {
		for(int i = 0; i < allReplaySkaters.Count; i++) {
			allReplaySkaters[i].Despawn(false);
		}
		allReplaySkaters.Clear();
		onReplaySkaters.Clear();
		offReplaySkaters.Clear();
	}
	
	internal void SetSkaterAtSpawnPoint(Skater skater_to_teleport, int i) {
		SetSkaterAtSpawnPoint(skater_to_teleport, Vector3.zero, i);
	}
	
	/// <summary>
	/// The skier flag comes from the secure profile when one exists, otherwise from
	/// CharacterManager.
	/// </summary>
	internal void SetSkaterAtSpawnPoint(Skater skater_to_teleport, Vector3 offset, int i = 0) {
		bool isSkier = CharacterManager.instance.isSkier;
		if(BaseGame.instance!=null && BaseGame.MySecureProfileData!=null) isSkier = BaseGame.MySecureProfileData.isSkier;
		skater_to_teleport.StartRace(isSkier);
		
		if(spawnParent == null) {
			GeneratedPlugin.DebugLogError("Can't find Spawn Points game object");
		}
		else {
			// The index is clamped to the last spawn point; with 3 spawn points, index 5 uses
			// child 2. initalOffset is measured from child 0, so the first spawn point gets zero.
			i = Mathf.Min(spawnParent.transform.childCount-1, i);
			Transform t = spawnParent.transform.GetChild(i);
			skater_to_teleport.Teleport(t, true);
			skater_to_teleport.initalOffset = (t.position - spawnParent.transform.GetChild(0).position);
			
			// Only the player's spawn becomes the respawn transform and resets the respawn time.
			if(skater_to_teleport == playerSkater)
				AssignRespawnTransform(t);
		}
		
	}
	
	//a good spot to place spawn boxes is before a jump and try to make sure the spawn point in the scene is also in the box off screen because tight turns.
	//the box should ignore the top half because of displacement for half pipe, basically treat the box like a trigger volume but on the y axis x3.7
	//returns the spawn point of the first box that contains the position.
	public Transform GetRespawnBox(Vector3 pos) {
		GeneratedPlugin.DebugLog("GetRespawnBox of "+spawnBoxes.Count);
		
		foreach(BoxCollider b in spawnBoxes) {
			//if we are inside the box
			if(b.bounds.Contains(pos)) {
				SpawnPoint sp = b.GetComponentInChildren<SpawnPoint>();
				return sp.transform;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Records raceTime so a later respawn rewinds the clock to this moment plus a penalty.
	/// </summary>
	public void AssignRespawnTransform(Transform t) {
		currentRespawnTransform = t;
		
		timeLastRespawnTransformAssigned = raceTime;
		GeneratedPlugin.DebugLog("assign spawn time "+raceTime);
	}
	
	//an issue whe you start off with a wider board it takes time to move around(causing you to slow down when not at all) but the track hasn't changed so you move faster than you think
	//always do a serpentine path to assist the rider activate the best track possible, better hints.
	public void TeleportToRespawnPoint() {
		Transform def = currentRespawnTransform;
		
		if(def!=null) {
			playerSkater.Teleport(def.position, def.rotation, playerSkater.riding.startRunSpeed + playerSkater.actorStats.GetStabilityLerp()*playerSkater.stabilityRespawnBonusSpeed);
		} else {
			playerSkater.Teleport(playerSkater.downHillPath0, Quaternion.LookRotation(playerSkater.downHillPath1-playerSkater.downHillPath0), playerSkater.riding.startRunSpeed + playerSkater.actorStats.GetStabilityLerp()*playerSkater.stabilityRespawnBonusSpeed);
		}
		
		// The penalty goes from max at zero stability to min at full; with min 2, max 6 and a lerp
		// of 0.25 it is 2 + 4*0.75 = 5, so raceTime becomes the assignment time plus 5 seconds.
		float rule3 = playerSkater.stabilityBailPenaltyMin + (playerSkater.stabilityBailPenaltyMax - playerSkater.stabilityBailPenaltyMin)*(1-playerSkater.actorStats.GetStabilityLerp());
		raceTime = timeLastRespawnTransformAssigned + rule3;//change racetime
		GhostBlink();
		playerSkater.GetComponent<SnowboardEffects>().Teleport();
	}
	
	/// <summary>
	/// Includes REPLAY and the riding tutorial states; screen, bad landing, pause and results
	/// states stop the race clock.
	/// </summary>
	public bool IsRacing() {
		return (state == State.RACE || state == State.START_MOVING || state == State.TURNING || state == State.TURNINGSUCCESS || state == State.TRICKING || state == State.TRICKFAILPOST || state == State.TRICKFAIL || state == State.LANDED || state == State.SECONDJUMP || state == State.ONRAMP || state == State.TRICKING2 || state == State.ONRAMP2 || state == State.POSTRAMP2 || state == State.REPLAY || state == State.OLLIEPREP || state == State.OLLIE || state == State.POSTRAMP);
	}
	public bool IsPlayerRacingNormal() {
		return (state == State.RACE);
	}
	public bool IsReplay() {
		return (state == State.REPLAY);
	}
	public bool IsStarting() {
		return (state == State.GET_READY);
	}
	public bool IsResultsScreen() {
		return (state == State.COMPLETE);
	}
	public bool IsPaused() {
		return (state == State.PAUSED);
	}
	/// <summary>
	/// lastState keeps its value until the next change, while lastFrameState only reflects the
	/// state at the start of this frame.
	/// </summary>
	public bool WasPaused() {
		return (lastState == State.PAUSED);
	}
	public bool WasPausedLastFrame() {
		return (lastFrameState == State.PAUSED);
	}
	
	public void RunComplete() {
		RunComplete(playerSkater);
	}
	
	/// <summary>
	/// Any skater may report a finish; only the player's finish, or the followed replay skater's
	/// finish during REPLAY, ends the run.
	/// </summary>
	public void RunComplete(Skater s) {
		if(playerSkater == s)
			raceComplete = true;
		if(state == State.REPLAY && s == replaySkater) {
			raceComplete = true;
		}
	}
	
	/// <summary>
	/// Has the same effect as a skip tap for one frame.
	/// </summary>
	public void GotoNextState() {
		inputSkip = true;
	}

	/// <summary>
	/// Cleared on GET_READY and copied into the submitted RaceData as jumpPoints.
	/// </summary>
	internal List<int> trickPoints = new List<int>();
	public void AddTrickPointsToTotal(int p) {
		trickPoints.Add(p);
	}
	
	public void AddCash(int c) {
		totalCash += c;
	}
	
	/// <summary>
	/// Ignored before a run starts, on the results screen and in the menu; the same flag toggles
	/// into and out of PAUSED, and the sound is picked from the current state.
	/// </summary>
	public void Pause() {
		//check to make sure this input is not occurring before the game has started or on the end screen
		if(state!=State.NONE && state!=State.COMPLETE && state!=State.MENU) {
			inputPause = true;
			if(state==State.PAUSED) {
				PoolSound.Spawn(unpauseSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			}
			else {
				PoolSound.Spawn(pauseSoundRef.Get<PoolSoundEntry>(), SoundGroupType.SFX);
			}
		}
	}
	public void Restart()
	{
		StartCoroutine (RestartCo());
	}

	/// <summary>
	/// If both flags arrived in one frame, the PAUSED toggle branch would win and the restart flag
	/// would be cleared unused, so the unpause is given its own Update before the restart flag is
	/// raised.
	/// </summary>
	System.Collections.IEnumerator RestartCo ()
	{
		// Unpause
		if(state == State.PAUSED) {
			inputPause = true;
		}
		yield return 0;
		// Set Restart flag
		inputRestart = true;
	}
	public void Quit()
	{
		// The next Update moves to QUIT regardless of the current state.
		inputQuit = true;
	}
	
	// **** ONLINE RACE RESULT SUBMITTING ****
	
	void SendResults(byte[] replayBytes) {
		// Practice runs also need a CollectibleManager, since InitializeRaceData reads its
		// collectible data.
		if(BaseGame.instance==null || BaseGame.MySecureProfileData==null || (inCompetition==false && CollectibleManager.instance==null)) {
			return;
		}
		
		string messageType;
		RaceData raceData;
		InitializeRaceData(out messageType, out raceData);
		
		// The local best time and the calculator are set up before the 30-second check, so short
		// runs still do both but send nothing.
		ProposeBestTime(raceData);
		
		InitializeCalculator(raceData);
		if (endRaceTime < 30) {
			GeneratedPlugin.DebugLog("too short, debugging?");
			return;
		}
		// Captured so the reply is routed by the mode the run was sent in, even if inCompetition
		// changes before the reply arrives.
		bool wasInCompetition = inCompetition;
		LobbyManager.Send(message => {
			ResultsSentSuccess(message, replayBytes, wasInCompetition);
		}, ResultsSentFailure, messageType, new object[] {
		 	raceData.WriteToBytes()
		});
	}
	
	/// <summary>
	/// Chooses the server message and RaceData subtype by mode; practice runs also carry pros
	/// beaten and collectibles.
	/// </summary>
	void InitializeRaceData(out string messageType, out RaceData raceData) {
		messageType = null;
		raceData = null;
		// Make RaceData to send to server and compute our own results
		if(inCompetition) {
			messageType = "SubmitCompetitionRun";
			
			CompetitionData competitionData = new CompetitionData();
			raceData = competitionData;
		} else {
			messageType = "SubmitPracticeRun";
			
			PracticeData practiceData = new PracticeData();
			raceData = practiceData;
			
			practiceData.prosBeaten = CountProsBeaten( UIUtils.ConvertFloatToTimeSpan(endRaceTime) );
			practiceData.collectibles = CollectibleManager.instance.collectibleData;
			// The collectible score is only logged here.
			int collectibleScore = 0;
			for(int i = 0; i < practiceData.collectibles.groups.Count; i++) {
				collectibleScore += BaseGame.GameSettings.collectibleRules.ScoreGroup(practiceData.collectibles.groups[i]);
			}
			Debug.Log("Collectible score: " + collectibleScore);
		}
		raceData.startTime = LevelManager.RaceStartTime;
		raceData.raceTime = UIUtils.ConvertFloatToTimeSpan(endRaceTime);
		GeneratedPlugin.DebugLog("Race Time = " + endRaceTime);
		raceData.jumpPoints = new List<int>(trickPoints);
	}
	
	/// <summary>
	/// Builds the player's best-time entry from the secure profile and proposes it locally; the
	/// server reply later confirms or reverts it.
	/// </summary>
	void ProposeBestTime(RaceData raceData) {
		if(BaseGame.instance!=null && BaseGame.MyUserId!=null) {
			// Propose best time locally (to the loaded Competition/Practice, depending on you're running)
			CompetitorBestTime localBestTime = new CompetitorBestTime();
			localBestTime.playerId = BaseGame.MyUserId;
			localBestTime.date = raceData.startTime.Date;
			localBestTime.raceTime = raceData.raceTime;
			if(BaseGame.MySecureProfileData!=null) {
				localBestTime.facebookId = BaseGame.MySecureProfileData.facebookId;
				localBestTime.countryId = BaseGame.MySecureProfileData.countryId;
				localBestTime.elo = (int) BaseGame.MySecureProfileData.elo;
				if(BaseGame.GameSettings!=null) { //we don't have this when in the debug shell
					localBestTime.level = BaseGame.MySecureProfileData.GetLevel(BaseGame.GameSettings.experienceToLevel);
				}
				if(BaseGame.MySecureProfileData.isSkier)
					localBestTime.board = BaseGame.MySecureProfileData.GetEquipment(SkinSlot.SKIER_BOARD);
				else 
					localBestTime.board = BaseGame.MySecureProfileData.GetEquipment(SkinSlot.BOARD);
				localBestTime.faceItem = BaseGame.MySecureProfileData.GetEquipment(SkinSlot.FACE);
				localBestTime.activeBuffs = new List<int>();
				// Padded with 0 up to numBuffSlots; for example, 3 slots with one buff give [buff,
				// 0, 0].
				for (int i = 0; i < BaseGame.MySecureProfileData.numBuffSlots; i++) {
					if (i < BaseGame.MySecureProfileData.buffSlot.Count) {
						localBestTime.activeBuffs.Add(BaseGame.MySecureProfileData.buffSlot[i]);
					} else {
						localBestTime.activeBuffs.Add(0);
					}
				}
			}
			if (!string.IsNullOrEmpty(BaseGame.MyUserName))
				localBestTime.displayName = BaseGame.MyUserName;
			
			
			if(inCompetition) {
				CompetitionManager.ProposeLocalBestTime(localBestTime);			
			} else {
				PracticeManager.ProposeLocalBestTime(localBestTime);
			}
		}
	}
	
	/// <summary>
	/// Null profile, vault or settings are passed through when BaseGame is missing; game settings
	/// are round-tripped through a DatabaseObject to get the server-data form.
	/// </summary>
	void InitializeCalculator(RaceData raceData) {
		raceCalculator = null;
		
		SecureProfileData spd = null;
		if(BaseGame.instance!=null) 
			spd = BaseGame.MySecureProfileData;
		
		GameSettingsServerData gsd = null;
		if(BaseGame.instance!=null && BaseGame.GameSettings!=null) { 
			DatabaseObject dbObj = new DatabaseObject();
			dbObj.SaveToDatabaseObject(BaseGame.GameSettings);
			gsd = new GameSettingsServerData();
			gsd.LoadFromDatabaseObject(dbObj);
		}
		
		PayVault payVault = null;
		if(BaseGame.instance!=null) {
			if(BaseGame.MyClient != null)
				payVault = BaseGame.MyClient.PayVault;
		}
		
		raceCalculator = new RaceCalculator(raceData, spd, payVault, gsd, false);
	}
	
	/// <summary>
	/// Ties count as beaten; a 62.0 s run against a pro time of 62.0 s adds one.
	/// </summary>
	public static int CountProsBeaten(TimeSpan raceTime) {
		int prosBeaten = 0;
		if(LevelManager.Mountain != null && LevelManager.Mountain.professionals != null) {
			for(int i = 0; i < LevelManager.Mountain.professionals.Length; i++) {
				ProfessionalEntry proer = LevelManager.Mountain.professionals[i].Get<ProfessionalEntry>();
				if(proer != null) {
					if(raceTime.TotalSeconds <= proer.raceTimeSeconds) {
						prosBeaten++;
					}
				}
			}
		}
		return prosBeaten;
	}
	
	void ResultsSentSuccess(Message message, byte[] replayBytes, bool wasInCompetition) {		
		// In competition, "UpdatedBestTime" confirms with the server's record read from byte array
		// index 2 and uploads the replay, while "UpdatedProfile" reverts the proposal; practice
		// confirms on either.
		switch(message.Type) {
		case "UpdatedProfile":
		case "UpdatedBestTime": // My best time updated on Lobby server.
			GeneratedPlugin.DebugLog("Received " + message.Type);
			
			// Confirm our proposal went through
			if(wasInCompetition) {
				if(message.Type == "UpdatedBestTime") {
					CompetitorBestTime realBestTime = new CompetitorBestTime();
					realBestTime.ReadFromBytes( message.GetByteArray(2) );
					CompetitionManager.ConfirmLocalBestTime(realBestTime);
					
					// Upload replay if we got a new best time
					UploadReplay(replayBytes,
						realBestTime.date,
						realBestTime.raceTime);
											
				} else {
					CompetitionManager.RevertLocalBestTime();
				}
			} else {
				// Confirm server got our submission.
				// Practice data never gets saved anywhere because it's too large to stress the Hosted server.
				PracticeManager.ConfirmLocalBestTime();
			}
				
			if(BaseGame.instance!=null && BaseGame.MySecureProfileData!=null)
				SecureProfileDataManager.GetSecureProfileData(null, error => { GeneratedPlugin.DebugLogWarning("Could not refresh secureProfileData on race finish: " + error); } );				
			
			if(BaseGame.instance!=null && BaseGame.MyClient!=null)
				InventoryManager.Refresh();
			
			
			break;
		// The server rejected the run, so the profile is refetched and the proposed best time
		// reverted.
		case "InvalidData":			
			GeneratedPlugin.DebugLogWarning("Results antihack triggered... see server for details.");
			
			// Update the client's security data in case they're desynched.  (This is probably because they're hacking.)
			SecureProfileDataManager.GetSecureProfileData(null, null);
			
			// Revert our proposal so they can try again when they've got some race data that's up-to-date.
			if(wasInCompetition) {
				CompetitionManager.RevertLocalBestTime();
			} else {
				PracticeManager.RevertLocalBestTime();				
			}
			
			
			
			break;
		default:
			GeneratedPlugin.DebugLogError("Unrecognized racemanager response: " + message.Type);
			break;
		
		}
	}
	
	/// <summary>
	/// The proposed best time is not reverted on this path.
	/// </summary>
	void ResultsSentFailure() {
		// Update the client's security data in case they're desynched.  (This is probably because they're hacking.)
		SecureProfileDataManager.GetSecureProfileData(null, null);
		
		GeneratedPlugin.DebugLogError("Failed to send results. Player won't get credit for the run.");
	}
	
	/// <summary>
	/// Loads or creates the "Replay" BigDB object under the replay's key, overwrites it with this
	/// run, and saves; both failure paths only log.
	/// </summary>
	void UploadReplay(byte[] replayBytes, DateTime raceStartDate, TimeSpan raceTime) {
		if(replayBytes.Length > maxReplaySize) {
			return;
		}
		
		ReplayStorage replay = new ReplayStorage();
		
		
		replay.playerId = BaseGame.MyUserId;
		replay.facebookId = string.Empty;
		if(BaseGame.instance!=null && BaseGame.MySecureProfileData!=null) replay.facebookId = BaseGame.MySecureProfileData.facebookId; //don't need this in the editor
		
		replay.date = raceStartDate;
		replay.raceTime = raceTime;
		replay.replay = replayBytes;
		
		BaseGame.MyClient.BigDB.LoadOrCreate("Replay", replay.Key,
		(dbObj) => {
			replay.SaveToDatabaseObject(dbObj);
			dbObj.Save(
			() => {
				GeneratedPlugin.DebugLog("Saved replay for " + raceStartDate.ToString("yyyy-MM-dd") + ", " + replayBytes.Length + " bytes");},
			(error) => {
				GeneratedPlugin.DebugLogError("Failed to save replay: " + error);});
		},
		(error) => {
			GeneratedPlugin.DebugLogError("Failed to save replay: " + error);});
	}
	
	/// <summary>
	/// Allowed during REPLAY or right after it, as when paused out of a replay; both directions
	/// toggle the pause through inputPause, so pressing C in REPLAY pauses and pressing it again
	/// resumes REPLAY.
	/// </summary>
	public void EnterExitReplayCameraSetting(bool b) {
		if(lastState != State.REPLAY && state != State.REPLAY) {
			GeneratedPlugin.DebugLog("failed to enter replay camera settings because we aren't in replay");
			return;
		}
		
		replayCameraSetMode = b;
		if(b) {
			// Already paused means no toggle is needed on entry.
			if(state!=State.PAUSED) inputPause = true; //do this when we go into
			replayCameraInterface.gameObject.SetActive(true);
			replayCameraInterface.cam = cam;
			cam.StartReplayEditCam();
			if(DebugMenuButton.instance!=null) DebugMenuButton.instance.gameObject.SetActive(false);
		} else {
			inputPause = true; //do this when we go out
			replayCameraInterface.gameObject.SetActive(false);
			cam.StopReplayEditCam();
			if(DebugMenuButton.instance!=null) DebugMenuButton.instance.gameObject.SetActive(true);
		}
	}
}
