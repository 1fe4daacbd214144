/*
 * Drives the in-race heads-up display for the player skater: speed and race time, collectible
 * counts, an on-screen thumbstick that turns touch drags into a carve value, and pooled prompts
 * for trick arrows, taps, timing results and landing quality. PoolUpdate runs each frame and
 * either clears everything through Reset, when there is no skater, the skater is bailing or the
 * race is paused, or runs thumbstick, trick and next-trick logic before refreshing speed and time.
 * Pooled elements are tracked in PoolRef fields, and each is despawned before its replacement is
 * spawned, so only one of each kind is shown at a time. Handlers added in OnScreenSpawn are
 * removed in OnDespawn.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("")]
public class ScreenHud : PoolScreen 
{
	public static ScreenHud instance { get { return Singleton<ScreenHud>.instance; } }

	public QUALARAText speed;
	public QUALARAText raceTime;
	public QUALARAText raceRank;
	public QUALARAText TapToStart;
	public GameObject panelGoalComplete;
	public GameObject panelCollectibles;
	public QUALARAText collectiblesBlack;
	public QUALARAText collectiblesBlue;
	public QUALARAText collectiblesGreen;

	public GameObject thumbStick;
	public GameObject thumbSlider;
	public QUALARAImage thumbStickBackground;

	internal bool thumbStickActive = false;
	internal float thumbX, thumbY;
	internal float lastY;
	internal float startScale = 5.12f;
	internal float endScale = 1.28f;

	public QUALARAImage nextTrickImage;
	public QUALARAText nextTrickName;

	public QUALARAButton pauseButton;
	internal float timerPercent;
	internal bool setupAlready = false;
	public GameObject TutorialTurning;
	public GameObject TutorialTricks;
	internal Vector3 startArrowLocation, endArrowLocation;
	internal Quaternion arrowRotation;
	internal TrickEntry lastTrickEntry = null;
	private float trickStringTimer;
	internal Skater.TrickType lastTrick;
	
	private string label2;
	
	private PoolRef landingFeedback;
	private PoolRef tapRef;
	private PoolRef arrowRef;

	internal float lastCarve;
	public bool stopMoving;

	private bool wasInTrickWindow;
	private TrickInputState lastFrameInputState;
	
	private TrickEntry displayedTrick;

	private PoolRef resultsElementRef;

	public ScreenHud()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}

	public void Start()
	{
		TutorialTurning.SetActive(false);
		TutorialTricks.SetActive(false);

		// Default thumb origin, used until a touch starts: horizontally centred and a tenth of the
		// screen height up.
		thumbX = Screen.width / 2f;
		lastY = thumbY = Screen.height / 10f;
	}
	
	public override void OnScreenSpawn()
	{
		// Collectible counts show only outside competition and after the first run; a missing
		// BaseGame also hides them.
		if(!RaceManager.instance.inCompetition && BaseGame.instance != null && !BaseGame.instance.firstRun)
			panelCollectibles.SetActive(true);
		else
			panelCollectibles.SetActive(false);
		
		if(BaseGame.instance != null && BaseGame.instance.firstRun){
			raceTime.gameObject.SetActive(false);
		}
		else{
			raceTime.gameObject.SetActive(true);
		}

		// Matched by the removal in OnDespawn, so a respawned screen does not stack duplicate
		// handlers.
		Gate.CollectibleCollected += CollectiblesUpdated;
		CollectiblesUpdated();

		DeactivateThumbStick();
		panelGoalComplete.SetActive(false);

		pauseButton.clickCallback += ClickPause;
	}


	public override void OnDespawn()
	{
		Gate.CollectibleCollected -= CollectiblesUpdated;
		pauseButton.clickCallback -= ClickPause;
		landingFeedback.Despawn(false);
	}

	public override void PoolUpdate()
	{
        // The early return also skips DisplaySpeedandRaceTime, which reads skater.speed and would
        // fail on a null skater. During a replay the input and trick steps are skipped, but speed
        // and time still update.
        if (skater == null || skater.lState == Skater.Loco.Bailing || RaceManager.instance.IsPaused())
		{
			Reset();
			return;
		}
		else if (!skater.replay.runningFromReplay)
		{
			CheckThumbStick();
			TrickLogic();
            CreateTrickString();
        }
	
		DisplaySpeedandRaceTime();
    }

	public void CollectiblesUpdated()
	{
		ScreenPractice.UpdateCollectibleCounts(collectiblesGreen, collectiblesBlue, collectiblesBlack, false,LevelManager.RaceStartTime.Date);
	}

	public void Reset()
	{
		ResetThumbStick();
		// NONE spawns nothing; it is passed only so timerPercent is refreshed from the skater.
		TrickInputFire(TrickInput.NONE);
		tapRef.Despawn(false);
		arrowRef.Despawn(false);
	
		CollectiblesUpdated();
		
		landingFeedback.Despawn(false);
		resultsElementRef.Despawn(false);
	}

	//------------------------------------------------- Screen HUD Controls hooked up to UI
	public void ClickPause()
	{
		Reset();
		RaceManager.instance.Pause();
		landingFeedback.Despawn(false);
		ScreenStack.ChangeScreen<ScreenPause>(true, true);
	}

	void OnApplicationPause(bool isPaused)
	{
		// Unity calls this with false when the app resumes, so the game comes back on the pause
		// screen.
		if(!isPaused)
			ClickPause();
	}
	//-------------------------------------------------

	Skater skater { get { return RaceManager.playerSkater; } }

	public void ResetThumbStick()
	{
		lastCarve = 0;
		DeactivateThumbStick();
	}

	public void ActivateThumbStick()
	{
		thumbStick.SetActive(true);
		thumbStickActive = true;
	
		thumbX = InputEx.mouseDownPos.x;
		thumbY = InputEx.mouseDownPos.y;
		// The slider starts under the finger; the background is then placed so that it encodes the
		// current carve.
		thumbSlider.transform.position = Util.ScreenSpaceToUI(new Vector3(thumbX, thumbY, 1.0f));


		if (skater.riding.usingSpine)
		{
			// On a spine the background is shifted left by the current carve, so GetCarveFromThumb
			// at the touch point returns the same value. With carveValue 0.5 and width 2, thumbX
			// moves 50 px left, and (50)/(2*50) gives 0.5 back.
			thumbX -= skater.input.carveValue * thumbStickBackground.width * 50;		
		}


		thumbStickBackground.transform.position = Util.ScreenSpaceToUI(new Vector3(thumbX, thumbY, 1.0f));
		
		lastY = thumbY;
	}

	public void DeactivateThumbStick()
	{
		thumbStick.gameObject.SetActive(false);
		thumbStickActive = false;
	}

	public void CheckThumbStick()
	{
		if(RaceManager.playerSkater == null)
			return;

		// The thumbstick may be shown only while racing, on the ground and not bailing or at the
		// gate; in any other state it is hidden.
		if (RaceManager.instance.IsRacing() == false)
		{
			// disable thumbstick
			if (thumbStickActive == true)
			{
				DeactivateThumbStick();
			}
		}
		else
		{
			if (RaceManager.playerSkater.lState == Skater.Loco.Bailing || RaceManager.playerSkater.lState == Skater.Loco.Gate)
			{
				if (thumbStickActive == true)
				{
					DeactivateThumbStick();
				}
			}
			else if(RaceManager.playerSkater.GroundState() == true && RaceManager.playerSkater.lState != Skater.Loco.Gate)
			{
                if (thumbStickActive == false && InputEx.GetMouseButton(0)){
					ActivateThumbStick();
				}
				if (thumbStickActive == true && !InputEx.GetMouseButton(0))
				{
					DeactivateThumbStick();
				}
			}
			else
			{
				if (thumbStickActive == true)
				{
					DeactivateThumbStick();
				}
			}
		}

        if (thumbStickActive == true && InputEx.GetMouseButton(0))
		{
            float newXPos = InputEx.mousePosition.x;
			// The slider is held within half of 100 times the background width on each side of
			// thumbX, which matches the ±1 limit in GetCarveFromThumb.
			if(newXPos > thumbX + 100 * thumbStickBackground.width / 2){
                newXPos = thumbX + 100 * thumbStickBackground.width / 2;
			}else if(newXPos < thumbX - 100 * thumbStickBackground.width / 2){
                newXPos = thumbX - 100 * thumbStickBackground.width / 2;
			}
			thumbSlider.transform.position = Util.ScreenSpaceToUI(new Vector3(newXPos, InputEx.mousePosition.y, 1.0f));


			Vector3 screenPos = Util.UIToScreenSpace(thumbStickBackground.transform.position);
            // Only the background's y follows the finger; its x stays at thumbX so the carve
            // reference point does not drift.
            thumbStickBackground.transform.position = Util.ScreenSpaceToUI(new Vector3(screenPos.x, InputEx.mousePosition.y, screenPos.z));
			lastY = InputEx.mousePosition.y;
		}
	}

	/// <summary>
	/// Carve is the horizontal offset from thumbX divided by 50 times the background width, clamped
	/// to -1..1. With width 2, a finger 50 px right gives 0.5 and 150 px right clamps to 1. When
	/// the stick is inactive, the last value is held until ResetThumbStick sets it to 0.
	/// </summary>
	public float GetCarveFromThumb()
	{
		if (thumbStickActive == true)
		{
			lastCarve = InputEx.mousePosition.x - thumbX;
			lastCarve /= thumbStickBackground.width * 50;

			lastCarve = Math.Min(lastCarve, 1);
			lastCarve = Math.Max(lastCarve, -1);

			return lastCarve;
		}
		else
		{
			return lastCarve;
		}
	}
	
	
	/// <summary>
	/// Each arrow case stores a rotation and start and end positions, then one shared block spawns
	/// the arrow. TAP spawns its own prompt. NONE and SUCCESS spawn nothing and leave any current
	/// prompt in place.
	/// </summary>
	public void TrickInputFire(TrickInput input)
	{
		bool spawnArrow = false;
		switch (input)
		{
		case TrickInput.NONE:
			break;
		case TrickInput.TAP:
		
			arrowRef.Despawn(false);
			tapRef.Despawn(false);
			
			tapRef = PoolObject.Spawn("ScreenTrickInputs", Vector3.zero, new Quaternion());
			AnimateTap scriptAc = tapRef.gameObject.GetComponent<AnimateTap>();
			scriptAc.Reset();
			scriptAc.PoolUpdate();
			break;
		case TrickInput.UP:
			spawnArrow = true;
			
			// Rotations match the next-trick icon in CreateTrickString: DOWN 0, RIGHT 90, UP 180,
			// LEFT 270 degrees.
			arrowRotation = Quaternion.Euler(0,0,180);
			startArrowLocation = new Vector3(0, -.8f, 0);
			endArrowLocation = new Vector3(0, .8f, 0);
			
			
			break;
		case TrickInput.DOWN:
			spawnArrow = true;	
			
			arrowRotation = Quaternion.Euler(0,0,0);
			startArrowLocation = new Vector3(0, .8f, 0);
			endArrowLocation = new Vector3(0, -.8f, 0);
			
			break;
		case TrickInput.LEFT:
			spawnArrow = true;
		
			arrowRotation = Quaternion.Euler(0,0,270);
			startArrowLocation = new Vector3(1.2f, 0, 0);
			endArrowLocation = new Vector3(-1.2f, 0, 0);
			break;
		case TrickInput.RIGHT:
			spawnArrow = true;
			
			arrowRotation = Quaternion.Euler(0,0,90);
			startArrowLocation = new Vector3(-1.2f, 0, 0);
			endArrowLocation = new Vector3(1.2f, 0, 0);
			break;
		case TrickInput.SUCCESS:
			break;
		
		}
		if (spawnArrow)
		{
			// The old arrow and tap prompts are cleared first, so a new input never overlaps an
			// earlier prompt.
			arrowRef.Despawn(false);
			tapRef.Despawn(false);
		
			arrowRef = PoolObject.Spawn("ScreenArrowInput", Vector3.zero, new Quaternion());
			AnimateArrow scriptAc = arrowRef.gameObject.GetComponent<AnimateArrow>();	
			scriptAc.Reset();
			scriptAc.PoolUpdate();
		}
		
		if (skater != null)
			timerPercent = skater.input.trickTimerPercent;
	}

	/// <summary>
	/// Branches are checked in order, so for example a LAND transition takes priority over grinding
	/// or airborne handling within the same frame.
	/// </summary>
	public void TrickLogic()
    {
		if (RaceManager.instance.IsRacing())
		{
			if (skater.input.trickInputState == TrickInputState.RAMP)
			{
				TrickInputFire(skater.input.currentTrickInput);
			}
			else if (skater.input.trickInputState == TrickInputState.LAND && lastFrameInputState != TrickInputState.LAND)
			{
				TrickInputFire(TrickInput.DOWN);
			}
			else if (skater.grindingState == true)
			{
				DisplayTrickString(lastTrick.ToString());
			}
			else if (skater.lState == Skater.Loco.LandingBad)
			{
				TrickInputFire(TrickInput.NONE);
				if (lastTrickEntry != null)
				{
					DisplayTrickString(lastTrickEntry.displayName);
				}
				
				// Sloppy feedback spawns only on the frame the skater enters LandingBad.
				if(skater.lastFrameLstate != Skater.Loco.LandingBad)
				{
					DisplayLandingFeedback("ScreenlandingSloppy");
				}
			}
			else if (skater.lState == Skater.Loco.LandingGood && skater.jumping.jumpFromRamp == true)
			{
				TrickInputFire(TrickInput.SUCCESS);
				if (lastTrickEntry != null)
				{
					DisplayTrickString(lastTrickEntry.displayName);
				}
				
				//decide good or bad landing!
				float r = 1.0f - Mathf.Abs(skater.input.landTiming - 0.5f);
				if(r > skater.actorStats.GetTrickPercentPerfect()){
					DisplayLandingFeedback("ScreenlandingPerfect");
				}else if(r > skater.actorStats.GetTrickPercentGreat()){
					DisplayLandingFeedback("ScreenlandingGreat");
				}else{
					DisplayLandingFeedback("ScreenlandingGood");
				}
			}
			else if (skater.AirState())
			{
				if (skater.activeTrick != null)
				{
					lastTrickEntry = skater.activeTrick;
					
					// Index 0 rates the jump itself; later indices rate trickTiming[index-1], and
					// the length check keeps that read inside the array.
					if(skater.input.trickInputIndex == 0)
					{
						DisplayResults(skater.input.jumpTiming);
					}
					else if(skater.input.trickInputIndex <= skater.activeTrick.trickInputs.Length)
					{
						DisplayResults(skater.input.trickTiming[skater.input.trickInputIndex-1]);
					}
					
					if (skater.input.trickInputSuccess)
					{
						TrickInputFire(TrickInput.SUCCESS);
					}
					else if(skater.input.inTrickWindow && skater.input.trickInputState == TrickInputState.LAUNCH && !wasInTrickWindow)
					{
						TrickInputFire(skater.input.currentTrickInput);
					}
				}
			}
			else if (skater.board.isOnRamp == false)
			{
				TrickInputFire(TrickInput.NONE);
                trickStringTimer -= Time.deltaTime;
			}


			// Both are recorded only while racing, and they feed the edge checks above on the next
			// frame.
			wasInTrickWindow = skater.input.inTrickWindow;
			lastFrameInputState = skater.input.trickInputState;
		}
		else
		{
			DisplayTrickString(string.Empty);
		}
	}
	
	private void DisplayTrickString(string s)
	{
		// Only restarts trickStringTimer at four seconds; TrickLogic counts it down while off the
		// ramp.
		trickStringTimer = 4f;
	}
	
	public void CreateTrickString()
    {
		// The next-trick hint is hidden while a trick is in progress or the race is not running.
		if (!RaceManager.instance.IsRacing() || skater.activeTrick != null)
		{
			nextTrickImage.gameObject.SetActive(false);
			nextTrickName.gameObject.SetActive(false);
			return;
		}
		nextTrickName.gameObject.SetActive(true);
		
		TrickEntry nextTrick = skater.GetNextTrick();
		
		
        // Compared by reference, so the name and icon rotation are rewritten only when the next
        // trick changes.
        if(nextTrick != displayedTrick){
			displayedTrick = nextTrick;
			
			if(nextTrick.displayName != null)
				nextTrickName.SetUnlocalizedText(nextTrick.displayName);
			
			if(nextTrick.launchInput == TrickInput.UP){
				nextTrickImage.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
			}else if(nextTrick.launchInput == TrickInput.RIGHT){
				nextTrickImage.transform.localRotation = Quaternion.Euler(new Vector3(0,0,90));
			}else if(nextTrick.launchInput == TrickInput.DOWN){
				nextTrickImage.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
			}else if(nextTrick.launchInput == TrickInput.LEFT){
				nextTrickImage.transform.localRotation = Quaternion.Euler(new Vector3(0,0,270));
			}
		}
		             
		if(displayedTrick != null 
		   && displayedTrick.launchInput != TrickInput.TAP)
            nextTrickImage.gameObject.SetActive(true);
	}

	private void DisplayLandingFeedback(string objName)
	{
		landingFeedback.Despawn(false);
		
		landingFeedback = PoolObject.Spawn(objName, Vector3.zero, new Quaternion());	
		// Each call starts a coroutine that despawns the feedback two seconds later.
		StartCoroutine(DisplayLandingFeedbackCo());
	}

	private IEnumerator DisplayLandingFeedbackCo()
	{
		yield return new WaitForSeconds(2f);
		landingFeedback.Despawn(false);
	}

	/// <summary>
	/// Same timing score as landings, r = 1 - |t - 0.5|. Below the great threshold, t above 0.5
	/// reads as early and t in (0, 0.5] as late. The value -1 means too late; zero and other
	/// negatives count as bad input, and both are shown in red.
	/// </summary>
	private void DisplayResults(float percentageTriggered)
	{				
		float r = 1.0f - Mathf.Abs(percentageTriggered - 0.5f);
		ManagedEntryRef displayName;
		Color color = Color.white;
		
		if( r > skater.actorStats.GetTrickPercentPerfect())
		{
			displayName = GlobalLocalizedStringData.instance.Gameplay_Perfect_Timing;
		}else if( r > skater.actorStats.GetTrickPercentGreat())
		{
			displayName = GlobalLocalizedStringData.instance.Gameplay_Great_Timing;
		}else if(percentageTriggered > .5f)
		{
			displayName = GlobalLocalizedStringData.instance.Gameplay_Little_Early;
		}else if(percentageTriggered > 0)
		{
			displayName = GlobalLocalizedStringData.instance.Gameplay_Little_Late;
		}
		else if( percentageTriggered == -1 )
		{
			displayName = GlobalLocalizedStringData.instance.Gameplay_Too_Late;
			color = Color.red;
		}
		else
		{
			displayName = GlobalLocalizedStringData.instance.Gameplay_Bad_Input;
			color = Color.red;
		}
		
		resultsElementRef.Despawn(false);
		resultsElementRef = PoolObject.Spawn("ScreenTrickInputResponse", Vector3.zero, new Quaternion());
		
		QUALARAText responseName = resultsElementRef.gameObject.GetComponentInChildren<QUALARAText>();
		responseName.SetText(displayName);
		responseName.SetColor(color);
	}

	public void DisplaySpeedandRaceTime()
    {
        // 2.23694 converts metres per second to miles per hour, and the cast truncates, so 10
        // shows as 22 MPH.
        speed.SetUnlocalizedText((int)(skater.speed*2.23694f) + " MPH");

		float displayTime = 0f;
		// Time reads 0 during the start, is frozen at endRaceTime on the results screen, and
		// otherwise shows the live race time.
		if(RaceManager.instance.IsStarting())
		{
			displayTime = 0f;
		}
		else if(RaceManager.instance.IsResultsScreen())
		{
			displayTime = RaceManager.instance.endRaceTime;
		}
		else
		{
			displayTime = RaceManager.instance.raceTime;
		}
		raceTime.SetUnlocalizedText(UIUtils.runTimeString(displayTime));
    }
}
