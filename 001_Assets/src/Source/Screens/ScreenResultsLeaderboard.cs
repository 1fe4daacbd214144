/*
 * Runs the post-race results screen as a state machine that advances once per frame. Each
 * PoolUpdate moves NextState into State and calls displayScreen. Most steps show a row and wait on
 * tempTimer, then count a number up with AnimateNumbers or AnimateBar and choose the next state.
 * The sequence goes through cash, then experience and the level bar, then a ranked run
 * description, a possible level-up, and finally a continue button that opens
 * ScreenResultsLeaderboard. tempTimer, tempCounter, doneCounting and the tick pitch are shared by
 * every step, so resetVariables has to run before each counting step. OnScreenSpawn hides
 * everything and pauses the persistent HUD's own updates, and OnDespawn turns them back on.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using SharedGameData;

using PlayerIOClient;

/// <summary>
/// An empty menu path keeps this component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class ScreenResults : ScreenLevelDisplay
{
	/// <summary>
	/// Steps of the results sequence. displayScreen sets each transition explicitly rather than
	/// following enum order: RaceTime goes straight to Cash, and RunDescription only follows
	/// TotalExpTally.
	/// </summary>
	internal enum resultsState
	{
		RaceTime,
		RunDescription,
		NewHighScore,
		
		Cash,
		Cash2,
		
		CashBonus,
		CashBonus2,
	
		TotalCash,
		TotalCash2,
		TotalCashMove,		
		TotalCashTally,
		
		Exp,
		Exp2,
		
		ExpBonus,	
		ExpBonus2,			
	
		TotalExp,		
		TotalExp2,
		TotalExpMove,
		TotalExpTally,		
		
		DisplayNewLevel,
		
		Continue,
	}
	
	public QUALARAText newScore;
	public GameObject newScoreText;
	
	public QUALARAText oldScore;
	public GameObject oldScoreText;
		
	public GameObject panel_ShieldParent;
	public GameObject panel_epicRun;
	public GameObject panel_goodRun;
	public GameObject panel_mehRun;
	/// <summary>
	/// One blade per row, indexed 0 to 5 as cash, bonus cash, total cash, exp, bonus exp and total
	/// exp. OnScreenSpawn indexes 0 to 5 and SetupAnims fills the six-slot startPos, so the array
	/// must hold exactly six.
	/// </summary>
	public GameObject[] blades;
	public QUALARAText runDescription;
	/// <summary>
	/// Filled by SetupAnims. The shield panel slides from the start location to the end location
	/// while RunDescription runs.
	/// </summary>
	internal Vector3 panelShieldParentStartLoc;
	internal Vector3 panelShieldParentEndLoc;
	
	public QUALARAText cash;
	public GameObject cashText;
	
	public QUALARAText cashBonus;
	public GameObject cashBonusText;
	
	public QUALARAText totalCash;
	public GameObject totalCashText;
	public QUALARAText totalCashMove;
	
	public QUALARAText exp;
	public GameObject expText;
	
	public QUALARAText expBonus;
	public GameObject expBonusText;
	
	public QUALARAText totalExp;
	public GameObject totalExpText;
	public QUALARAText totalExpMove;
	/// <summary>
	/// Set by AnimateNumbers or AnimateBar once their frame counter reaches the duration. Only
	/// resetVariables clears it.
	/// </summary>
	bool doneCounting = false;
	
	public GameObject continueBackground;
	public QUALARAButton continueButton;
		
	bool firstRun = false;
	
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef cashTick;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef cashRegister;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef youWin;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef ExpPing;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef Bear;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef Elk;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef Raccoon;
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef ui_scroll;
	
		
	/// <summary>
	/// Base wait in seconds. Steps also wait four times this (0.2 s) or six times this (0.3 s).
	/// </summary>
	const float tempTimer1 = 0.05f;
	float tempTimer = tempTimer1;
	
	int originalCash;
	int originalDiamonds;
	int originalExperience;
	
	/// <summary>
	/// animTimer is capped at animTime in PoolUpdate and reset to 0 just before RunDescription,
	/// which waits until it reaches the cap.
	/// </summary>
	float animTime = 4f;
	float animTimer;
	
	/// <summary>
	/// Rest positions of the blades and original scales of the six number texts, captured by
	/// SetupAnims. OnDespawn uses the scales to undo the growth AnimateNumbers applies.
	/// </summary>
	Vector3[] startPos = new Vector3[6];
	Vector3[] startScale = new Vector3[6];
	
	/// <summary>
	/// displayScreen writes NextState, and PoolUpdate copies it into State on the following frame.
	/// </summary>
	resultsState State, NextState;	
	
	/// <summary>
	/// The cashTick sound entry. Its pitch rises as numbers count up, and resetVariables puts it
	/// back to 0.5.
	/// </summary>
	PoolSoundEntry tempPitch;
	
	public ScreenResults()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepthFarthest);
	}
		
	public override void OnPreseed()
	{
		// Captures blade positions, text scales and shield locations before the screen is first
		// shown.
		SetupAnims();
	}
	
	public override void OnScreenSpawn()
	{	
		// Without a RaceManager, the positions and scales are captured again on every spawn.
		if(RaceManager.instance == null)
		{
			SetupAnims();
		}
		// With the timer at zero, the first decrement in PoolUpdate makes it negative, so RaceTime
		// runs for exactly one frame.
		tempTimer = 0;
		// We probably don't need to be setting all these to false one by one; just making sure.
		for(int i = 0; i < 6; i++)
		{
			blades[i].SetActive(false);
		}
		// Pitch min and max are kept equal so each tick has a fixed pitch that AnimateNumbers can
		// raise step by step.
		tempPitch = cashTick.Get<PoolSoundEntry>();
		tempPitch.pitchMin = 0.5f;
		tempPitch.pitchMax = 0.5f;
		
		newScore.SetUnlocalizedText("", false);
		oldScore.SetUnlocalizedText("", false);
		runDescription.SetUnlocalizedText("", false);
		panel_ShieldParent.SetActive(false);
		
		cash.SetUnlocalizedText("", false);
		cashBonus.SetUnlocalizedText("", false);
		totalCash.SetUnlocalizedText("", false);
		exp.SetUnlocalizedText("", false);
		expBonus.SetUnlocalizedText("", false);
		totalExp.SetUnlocalizedText("", false);
		
		newScoreText.SetActive(false);
		oldScoreText.SetActive(false);
		cashText.SetActive(false);
		cashBonusText.SetActive(false);
		totalCashText.SetActive(false);
		expText.SetActive(false);
		expBonusText.SetActive(false);
		totalExpText.SetActive(false);
		
		totalCashMove.gameObject.SetActive(false);
		totalExpMove.gameObject.SetActive(false);
		
		if(continueBackground != null)
		{
			continueBackground.SetActive(false);
		}
		continueButton.gameObject.SetActive(false);
		// Subscribed on every spawn and removed in OnDespawn, so only one handler is attached at a
		// time.
		continueButton.clickCallback += NextScreen;
		
		
		if(MainMenuMusicManager.instance != null)
		{
			MainMenuMusicManager.instance.musicPlaying = false;
			MainMenuMusicManager.instance.resetMusicLoop();
		}

		originalCash = 0;
		originalDiamonds = 0;

		if(RaceManager.raceCalculator != null)
		{
			// The HUD starts at the pre-race cash so TotalCashTally can count from there up to the
			// old cash plus the race total.
			originalCash = RaceManager.raceCalculator.OldCash;
		}
		if(BaseGame.instance != null)
		{
			originalDiamonds = BaseGame.MyCoins;
		}
		if(ScreenPersistent.instance != null)
		{
			// Pauses the HUD's own updates so this screen alone drives the cash, diamonds, level
			// bar and level text shown during the tally.
			ScreenPersistent.instance.SetUpdatesEnabled(false);
			ScreenPersistent.instance.SetCash(originalCash);
			ScreenPersistent.instance.SetDiamonds(originalDiamonds);
		}
	}
	
	public override void OnDespawn()
	{
		continueButton.clickCallback -= NextScreen;
		
		totalCashMove.gameObject.SetActive(false);
		totalExpMove.gameObject.SetActive(false);
		
		// Returning both states to RaceTime makes the next spawn replay the sequence from the
		// start.
		NextState = resultsState.RaceTime;
		State = resultsState.RaceTime;
		
		if(ScreenPersistent.instance != null)
		{
			ScreenPersistent.instance.SetUpdatesEnabled(true);
		}
		// AnimateNumbers multiplies these scales every frame, so they are restored from the values
		// captured in SetupAnims.
		cash.transform.localScale = startScale[0];
		cashBonus.transform.localScale = startScale[1];
		totalCash.transform.localScale = startScale[2];
		exp.transform.localScale = startScale[3]; ;
		expBonus.transform.localScale = startScale[4]; ;
		totalExp.transform.localScale = startScale[5]; ;
	}
	
	public override void PoolUpdate ()
	{
		base.PoolUpdate();
		
		// The timer grows geometrically. At 60 fps it follows roughly 0.1 × (1.2^k − 1), so it
		// reaches the 4 s cap after about 21 frames rather than 4 seconds.
		animTimer += Time.deltaTime;
		animTimer *= 1.2f;
		
		
		if(animTimer > animTime)
		{
			animTimer = animTime;
		}
		
		// A state change set on this frame takes effect only on the next one, so every case runs
		// at least one frame.
		if(State != NextState)
		{
			GeneratedPlugin.DebugLog("GameState: " + State + " => " + NextState);
			State = NextState;
		}
		
		// The timer is decremented before the display step, so any wait set by a case starts
		// counting on the following frame.
		tempTimer -= Time.deltaTime;
		displayScreen(State);
	}
	
	private float tempCounter = 0;
	
	private float tempRot = 0;
	private Quaternion tempQuat;
	
	TimeSpan oldRaceTime;
	
	void displayScreen(resultsState State)
	{
		switch(State)
		{
			// Records the old best time for the high-score comparison later, then starts the cash
			// rows.
			case resultsState.RaceTime:
				DisplayRaceTime();
				if(tempTimer > 0)
				{
					break;
				}
				tempTimer = tempTimer1;
				NextState = resultsState.Cash;
				break;
			case resultsState.NewHighScore:
				DisplayNewHighScore();
				if(tempTimer > 0)
				{
					break;
				}	
				tempTimer = tempTimer1;
				PoolSound.Spawn(ui_scroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);	
				NextState = resultsState.Cash;
				break;
			
			// The blade slides in for 0.05 s, then the counter is reset for Cash2.
			case resultsState.Cash:
				DisplayCash();
				if(tempTimer > 0)
				{
					break;
				}
				resetVariables();
				NextState = resultsState.Cash2;
				break;
			// Counts from 0 to the trick cash over 10 frames, one step per frame, regardless of
			// frame time.
			case resultsState.Cash2:	
				if(RaceManager.raceCalculator != null)
				{
					AnimateNumbers(10, 0, RaceManager.raceCalculator.TrickCash, cash);
				} else {
					AnimateNumbers(10, 0, 100, cash);
				}
				
				if(!doneCounting)
				{
					break;
				}
				PoolSound.Spawn(ui_scroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				NextState = resultsState.CashBonus;
				break;
				
			// Cash2 does not set a wait, so the timer is already negative here. This step
			// therefore advances on its first frame, with the blade placed straight at its rest
			// position.
			case resultsState.CashBonus:	
				DisplayCashBonus();
				if(tempTimer > 0)
				{
					break;
				}
				resetVariables();
				NextState = resultsState.CashBonus2;
				break;
			case resultsState.CashBonus2:
				if(RaceManager.raceCalculator != null)
				{
					AnimateNumbers(10, 0, RaceManager.raceCalculator.EquipmentBonusCash, cashBonus);
				} else {
					AnimateNumbers(10, 0, 100, cashBonus);
				}
				
				if(!doneCounting)
				{
					break;
				}	
				// Gives the total-cash blade a 0.2 s slide.
				tempTimer = tempTimer1 * 4;
				PoolSound.Spawn(ui_scroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				NextState = resultsState.TotalCash;
				break;
			
			case resultsState.TotalCash:	
				DisplayTotalCash();
				if(tempTimer > 0)
				{
					break;
				}
				resetVariables();
				NextState = resultsState.TotalCash2;
				break;
			// Counts over 20 frames, twice as many as the partial rows.
			case resultsState.TotalCash2:
				if(RaceManager.raceCalculator != null)
				{
					AnimateNumbers(20, 0, RaceManager.raceCalculator.TotalCash, totalCash);
				} else {
					AnimateNumbers(20, 0, 100, totalCash);
				}				
				
				if(!doneCounting)
				{
					break;
				}	
				tempTimer = tempTimer1 * 6;
				NextState = resultsState.TotalCashMove;
				break;	
			// Moves a copy of the total toward the HUD cash button over the 0.3 s set by
			// TotalCash2.
			case resultsState.TotalCashMove:
				DisplayTotalCashMove();
				if(tempTimer > 0)
				{
					break;
				}
				totalCashMove.gameObject.SetActive(false);
				resetVariables();
				// Plays the cash register sound.
				PoolSound.Spawn(cashRegister.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				// Enlarges the HUD cash button while its value tallies. TotalCashTally divides by
				// the same factor to undo this.
				ScreenPersistent.instance.button_cash.transform.localScale *= 1.25f;
				NextState = resultsState.TotalCashTally;
				break;	
			case resultsState.TotalCashTally:
				if(RaceManager.instance != null)
				{
					// Uses the setter overload, so the HUD value counts up without the scale pulse
					// or the tick sound.
					AnimateNumbers(20, originalCash, originalCash + RaceManager.raceCalculator.TotalCash, ScreenPersistent.instance.SetCash);
				} else {
					AnimateNumbers(20, originalCash, originalCash + 100, ScreenPersistent.instance.SetCash);
				}
				
				if(!doneCounting)
				{
					break;
				}	
				// Resets the timer to 0.2 s for the experience blade.
				ScreenPersistent.instance.button_cash.transform.localScale /= 1.25f;
				tempTimer = tempTimer1 * 4;
				PoolSound.Spawn(ui_scroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				NextState = resultsState.Exp;
				break;	
			
			case resultsState.Exp:
				DisplayExp();
				if(tempTimer > 0)
				{
					break;
				}	
				resetVariables();
				NextState = resultsState.Exp2;
				break;
			case resultsState.Exp2:
				if(RaceManager.instance != null)
				{
					AnimateNumbers(10, 0, RaceManager.raceCalculator.BaseExperience, exp);
				} else {
					AnimateNumbers(10, 0, 100, exp);
				}
				
				if(!doneCounting)
				{
					break;
				}	
				tempTimer = tempTimer1 * 4;
				PoolSound.Spawn(ui_scroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				NextState = resultsState.ExpBonus;
				break;
				
			case resultsState.ExpBonus:	
				DisplayExpBonus();
				if(tempTimer > 0)
				{
					break;
				}	
				resetVariables();
				NextState = resultsState.ExpBonus2;
				break;
			case resultsState.ExpBonus2:
				if(RaceManager.instance != null)
				{
					AnimateNumbers(10, 0, RaceManager.raceCalculator.EquipmentBonusExperience, expBonus);
				} else {
					AnimateNumbers(10, 0, 100, expBonus);
				}
				
				if(!doneCounting)
				{
					break;
				}	
				tempTimer = tempTimer1 * 4;
				PoolSound.Spawn(ui_scroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				NextState = resultsState.TotalExp;
				break;
			
			case resultsState.TotalExp:	
				DisplayTotalExp();
				if(tempTimer > 0)
				{
					break;
				}	
				resetVariables();
				NextState = resultsState.TotalExp2;
				break;
			case resultsState.TotalExp2:
				if(RaceManager.instance != null)
				{
					AnimateNumbers(20, 0, RaceManager.raceCalculator.TotalExperience, totalExp);
				} else {
					AnimateNumbers(20, 0, 100, totalExp);
				}				
				
				if(!doneCounting)
				{
					break;
				}	
				tempTimer = tempTimer1 * 6;
				NextState = resultsState.TotalExpMove;
				break;	
			case resultsState.TotalExpMove:
				
				if(RaceManager.instance != null)
				{
					// Same 0.3 s flight as the cash total, aimed at the HUD experience button.
					AnimateCash(0.3f, totalExp.transform.position, ScreenPersistent.instance.button_experience.gameObject.transform.position, totalExpMove, RaceManager.raceCalculator.TotalExperience);
				} else {
					AnimateCash(0.3f, totalExp.transform.position, ScreenPersistent.instance.button_experience.gameObject.transform.position, totalExpMove, 100);
				}
				
				
				if(tempTimer > 0)
				{
					break;
				}	
				totalExpMove.gameObject.SetActive(false);
				resetVariables();
				// Enlarges only x and y of the experience button. TotalExpTally divides the same
				// two axes afterwards.
				ScreenPersistent.instance.button_experience.transform.localScale =  new Vector3(ScreenPersistent.instance.button_experience.transform.localScale.x * 1.25f, ScreenPersistent.instance.button_experience.transform.localScale.y * 1.25f, ScreenPersistent.instance.button_experience.transform.localScale.z);
				NextState = resultsState.TotalExpTally;
				break;	
			case resultsState.TotalExpTally:
				
				if(RaceManager.instance != null)
				{	
					// Fills the level bar from the old experience up to the old experience plus
					// the total, over 10 frames.
					AnimateBar(10, RaceManager.raceCalculator.OldExperience, RaceManager.raceCalculator.OldExperience + RaceManager.raceCalculator.TotalExperience);
				} else {
					AnimateBar(10, 100, 200);
				}
				
				
				// Rotates 36 degrees per frame. The ten frames of the bar give 360 degrees, so the
				// button ends the step facing the way it started.
				tempRot += 36;
				tempQuat = Quaternion.Euler(0f, 0f, tempRot);
				ScreenPersistent.instance.button_experience.transform.localRotation = tempQuat;
				
				if(!doneCounting)
				{
					break;
				}	
				ScreenPersistent.instance.button_experience.transform.localScale =  new Vector3(ScreenPersistent.instance.button_experience.transform.localScale.x / 1.25f, ScreenPersistent.instance.button_experience.transform.localScale.y / 1.25f, ScreenPersistent.instance.button_experience.transform.localScale.z);
				// Restarts animTimer for the shield slide and rearms the one-time animal sound.
				animTimer = 0;
				animalSoundPlayed = false;
				NextState = resultsState.RunDescription;
				break;
			
			case resultsState.RunDescription:
				DisplayRunDescription();
				DisplayNewHighScore();
				
				// Runs every frame of this step, so the whole screen jitters until animTimer
				// reaches its cap.
				shakeScreen();
				
				if(animTimer < animTime)
				{
					break;	
				}
				
				tempTimer = tempTimer1;
				NextState = resultsState.DisplayNewLevel;
				break;
			
				
			// Checks for a level-up on each frame of the 0.05 s wait.
			case resultsState.DisplayNewLevel:
				DisplayNewLevel();
				if(tempTimer > 0)
				{
					break;
				}
				
				tempTimer = tempTimer1;
				NextState = resultsState.Continue;
				break;	
			// Terminal state; the sequence only leaves it through the continue button.
			case resultsState.Continue:
				DisplayContinue();
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Prepares the shared counter, completion flag and tick pitch for the next counting step.
	/// </summary>
	private void resetVariables()
	{
		doneCounting = false;
		tempCounter = 0;
		tempPitch.pitchMin = 0.5f;
		tempPitch.pitchMax = 0.5f;
	}
	/// <summary>
	/// Slides a blade from 10 units left of its rest position. The interpolation factor is 1 −
	/// tempTimer/startTime. For example, with 0.2 s left of a 0.25 s start it is 0.2, so the blade
	/// starts 8 units left. Once the timer goes negative, Vector3.Lerp clamps the factor and the
	/// blade sits at rest.
	/// </summary>
	private void AnimateBlade(Vector3 bladePosition, GameObject bladeNum, float startTime)
	{		
		Vector3 startPos = new Vector3(bladePosition.x - 10, bladePosition.y, bladePosition.z);
		
		float tempTimer2 = 1 - (tempTimer / startTime);
		
		if(tempTimer2 <= 0)
		{
			tempTimer2 = 0;
		}
	
		bladeNum.transform.localPosition = Vector3.Lerp(startPos, bladePosition, tempTimer2);
	}
	
	/// <summary>
	/// The factor goes from 0 to 1 as tempTimer runs down from startTime, so the number flies from
	/// startPos to EndPos.
	/// </summary>
	private void AnimateCash(float startTime, Vector3 startPos, Vector3 EndPos, QUALARAText ele, int num)
	{
		float tempTimer2 = 1 - (tempTimer / startTime);
		
		ele.gameObject.SetActive(true);
		ele.SetUnlocalizedText(num.ToString(), false);
		ele.gameObject.transform.position = Vector3.Lerp(startPos, EndPos, tempTimer2);
	}
	
	/// <summary>
	/// Random.Range with integer bounds returns 0 or 1, so each axis becomes 0 or 0.1. The screen's
	/// world position is replaced rather than offset.
	/// </summary>
	private void shakeScreen()
	{
		float tempX = UnityEngine.Random.Range(0, 2)/10f;
		float tempY = UnityEngine.Random.Range(0, 2)/10f;
		base.gameObject.transform.position = new Vector3(tempX, tempY, base.gameObject.transform.position.z);
	}
	
	/// <summary>
	/// Must run before any blade slides or any scale is restored, because those steps read the
	/// values captured here.
	/// </summary>
	private void SetupAnims()
	{
		for(int i = 0; i < blades.Length; i++)
		{
			startPos[i] = blades[i].transform.localPosition;
		}
		startScale[0] = cash.transform.localScale;
		startScale[1] = cashBonus.transform.localScale;
		startScale[2] = totalCash.transform.localScale;
		startScale[3] = exp.transform.localScale;
		startScale[4] = expBonus.transform.localScale;
		startScale[5] = totalExp.transform.localScale;		
		animTimer = 0;
		// The start height grows with screen height. For example, a 1080-pixel screen gives
		// 1080/200 + 2 = 7.4, which puts the panel above its resting place.
		panelShieldParentStartLoc = new Vector3(panel_ShieldParent.transform.localPosition.x, Screen.height/200f + 2f, panel_ShieldParent.transform.localPosition.z);
		panelShieldParentEndLoc = panel_ShieldParent.transform.localPosition;
	}
	
	/// <summary>
	/// Frame-counted like AnimateNumbers, but it drives the HUD level bar instead of a text, and it
	/// plays the experience ping on every call.
	/// </summary>
	private void AnimateBar(int duration, int startNum, int endNum)
	{
		tempCounter++;
		
		if(tempCounter > duration)
		{
			tempCounter = duration;
		}
		PoolSound.Spawn(ExpPing.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		// For example, with start 100, end 200 and counter 3 of 10, the interpolated experience is
		// 130.
		int numex = (int)(((float)tempCounter / (float)duration) * (endNum - startNum)) + startNum;
		
		int[] levels = null;
		if(BaseGame.instance != null && BaseGame.GameSettings != null)
		{
			levels = BaseGame.GameSettings.experienceToLevel;
		}
		
		// Experience bounds of the level that contains numex, taken from the game settings table
		// when it is available.
		int p = SharedGameData.BaseCalculator.GetExperienceForPreviousLevel(numex, levels);
		int n = SharedGameData.BaseCalculator.GetExperienceForNextLevel(numex, levels);
		
		
		float percent = 1;
		
		// Progress within the current level. For example, with bounds 100 and 300 and an
		// experience of 250, progress is 0.75. The bar shows full when the bounds do not increase.
		if(n > p)
		{
			percent = ((float)numex - (float)p) / ((float)n - (float)p);
		}
		
		ScreenPersistent.instance.levelBar.SetProgress(percent);
		
		if(tempCounter < duration)
		{
			return;
		}
		doneCounting = true;
	}
	
	/// <summary>
	/// Toggles each frame so the number texts alternately grow and shrink.
	/// </summary>
	private bool tempScale = false;
	
	/// <summary>
	/// Pulses the text scale and raises the tick pitch every other frame. The 1.1 and 0.97 factors
	/// multiply to about 1.067 per pair, so the text slowly grows until OnDespawn restores it.
	/// </summary>
	private void AnimateNumbers(int duration, float startNum, float endNum, QUALARAText text)
	{	
		if(tempScale == false)
		{
			text.transform.localScale *= 1.1f;
			tempPitch.pitchMin += 0.02f;
			tempPitch.pitchMax += 0.02f;
			PoolSound.Spawn(tempPitch, SoundGroupType.SFX);
			
			
			tempScale = true;
		} else {
			text.transform.localScale *= 0.97f;
			tempScale = false;
		}
		AnimateNumbers(duration, startNum, endNum, (int val)=> text.SetUnlocalizedText(val.ToString(), false));
	}
	
	/// <summary>
	/// Uses the shared tempCounter as a frame count. For example, with duration 10, start 0 and end
	/// 250, the first call shows 25 and the tenth shows 250 and sets doneCounting. Extra calls stay
	/// clamped at the end value.
	/// </summary>
	private void AnimateNumbers(int duration, float startNum, float endNum, System.Action<int> setter)
	{
		tempCounter++;
		
		if(tempCounter > duration)
		{
			tempCounter = duration;
		}
		
		float tempNum = (((float)tempCounter / (float)duration) * (endNum - startNum)) + startNum;
		
		setter(Mathf.RoundToInt(tempNum));
		
		if(tempCounter < duration)
		{
			return;
		}
		doneCounting = true;
	}
	
	/// <summary>
	/// oldRaceTime is only written when a previous best exists.
	/// </summary>
	private void DisplayRaceTime()
	{	
		if(CompetitionManager.TryGetPreviousHighScore(out oldRaceTime))
		{
			oldScoreText.SetActive(true);
			oldScore.SetUnlocalizedText(UIUtils.runTimeString(oldRaceTime), false);
		}	
	}
	
	int bracketRanking = 0;
	bool animalSoundPlayed = false;
	
	/// <summary>
	/// Called every frame of RunDescription, so it recomputes the ranking and re-applies the panels
	/// while the shield slides down.
	/// </summary>
	public void DisplayRunDescription()
	{
		panel_ShieldParent.SetActive(true);
		if(RaceManager.instance != null)
		{
			List<CompetitorBestTime> competitorslist = CompetitionManager.GetCompetitorList();
			// The rank is the position of the first competitor whose time is not faster than this
			// race, or one past the end if every competitor is faster. For example, with times 50,
			// 60 and 70 and a race time of 65, the rank is 3.
			bracketRanking = competitorslist.Count + 1;

            for (int i = 0; i < competitorslist.Count; i++)
			{
				if (competitorslist[i].raceTime < RaceManager.raceCalculator.RaceTime)
				{
					continue;
				}

				bracketRanking = i + 1;
				break;
			}
		} else {
			bracketRanking = 5;
		}

        // Ranks 1 to 9 count as epic, 10 to 39 as good, and 40 or more as meh. Each band has its
        // own panel, text and animal sound.
        if (bracketRanking < 10)
        {
            runDescription.SetText(GlobalLocalizedStringData.instance.resultsScreen_EpicRun);
			// The flag keeps the animal sound to a single play, even though this method runs every
			// frame.
			if(!animalSoundPlayed)
			{
				PoolSound.Spawn(Bear.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				animalSoundPlayed = true;
			}
			
			panel_epicRun.SetActive(true);
			panel_goodRun.SetActive(false);
			panel_mehRun.SetActive(false);
        }
        else if (bracketRanking < 40)
        {
            runDescription.SetText(GlobalLocalizedStringData.instance.resultsScreen_GoodRun);
			if(!animalSoundPlayed)
			{
				PoolSound.Spawn(Elk.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				animalSoundPlayed = true;
			}
			
			panel_epicRun.SetActive(false);
			panel_goodRun.SetActive(true);
			panel_mehRun.SetActive(false);
        }
        else
        {
			panel_epicRun.SetActive(false);
			panel_goodRun.SetActive(false);
			panel_mehRun.SetActive(true);
			if(!animalSoundPlayed)
			{
				PoolSound.Spawn(Raccoon.Get<PoolSoundEntry>(), SoundGroupType.SFX);
				animalSoundPlayed = true;
			}
			runDescription.SetText(GlobalLocalizedStringData.instance.resultsScreen_MehRun);
        }
		
		// animTimer divided by animTime goes from 0 to 1 as animTimer reaches its cap, landing the
		// shield at its rest position.
		panel_ShieldParent.transform.localPosition = Vector3.Lerp(panelShieldParentStartLoc, panelShieldParentEndLoc, animTimer/animTime);
		
	}
	
	/// <summary>
	/// Shows this race's time. Its label depends on whether the time is lower, and so better, than
	/// the previous best.
	/// </summary>
	private void DisplayNewHighScore()
	{
		newScoreText.SetActive(true);
		if(RaceManager.raceCalculator != null)
		{
			newScore.SetUnlocalizedText(UIUtils.runTimeString(RaceManager.raceCalculator.RaceTime), false);
		} else {
			GeneratedPlugin.DebugLog("Racemanager = NULL");
			newScore.SetUnlocalizedText("100", false);
		}
		// Displays "new high score" or "previous high score"
		if(RaceManager.raceCalculator != null)
		{
			// oldRaceTime comes from DisplayRaceTime, which runs at the start of the sequence.
			if (RaceManager.raceCalculator.RaceTime < oldRaceTime)
			{
                newScoreText.GetComponent<QUALARAText>().SetText(GlobalLocalizedStringData.instance.resultsScreen_NewHighScore);
			}
			else if (RaceManager.raceCalculator.RaceTime >= oldRaceTime)
			{
                newScoreText.GetComponent<QUALARAText>().SetText(GlobalLocalizedStringData.instance.resultsScreen_PreviousHighScore);
			}
        }
	}
	
	/// <summary>
	/// Each Display step for a row shows the blade and label, then slides the blade according to
	/// the current tempTimer.
	/// </summary>
	private void DisplayCash()
	{
		blades[0].SetActive(true);
		cashText.SetActive(true);
		AnimateBlade(startPos[0], blades[0], .25f);
	}
	
	private void DisplayCashBonus()
	{
		blades[1].SetActive(true);
		cashBonusText.SetActive(true);
		AnimateBlade(startPos[1], blades[1], .25f);
	}
	
	private void DisplayTotalCash()
	{
		blades[2].SetActive(true);
		totalCashText.SetActive(true);
		if(RaceManager.raceCalculator != null)
		{
			totalCash.SetUnlocalizedText((RaceManager.raceCalculator.TotalCash).ToString(), false);	
		} else {
			totalCash.SetUnlocalizedText("200.0f", false);
		}
		AnimateBlade(startPos[2], blades[2], .25f);
	}
	
	/// <summary>
	/// The 0.3 s flight of the total cash toward the HUD cash button.
	/// </summary>
	private void DisplayTotalCashMove()
	{
		if(RaceManager.raceCalculator != null)
		{
			AnimateCash(0.3f, totalCash.transform.position, ScreenPersistent.instance.button_cash.gameObject.transform.position, totalCashMove, RaceManager.raceCalculator.TotalCash);
		} else {
			AnimateCash(0.3f, totalCash.transform.position, ScreenPersistent.instance.button_cash.gameObject.transform.position, totalCashMove, 100);
		}
	}
	
	private void DisplayExp()
	{
		expText.SetActive(true);
		blades[3].SetActive(true);
		AnimateBlade(startPos[3], blades[3], .25f);
	}
	
	private void DisplayExpBonus()
	{
		expBonusText.SetActive(true);
		blades[4].SetActive(true);
		AnimateBlade(startPos[4], blades[4], .25f);
	}
	
	private void DisplayTotalExp()
	{
		totalExpText.SetActive(true);
		blades[5].SetActive(true);
		AnimateBlade(startPos[5], blades[5], .25f);
	}
	
	/// <summary>
	/// Opens the level-up screen and updates the HUD level text when the race raised the level. It
	/// does this on every call that sees the higher level.
	/// </summary>
	private void DisplayNewLevel()
	{
		if(RaceManager.raceCalculator != null)
		{
			if (RaceManager.raceCalculator.NewLevel > RaceManager.raceCalculator.OldLevel)
			{
				ScreenStack.SpawnPersistentScreen<ScreenNewLevel>();
				ScreenPersistent.instance.text_level.SetUnlocalizedText(RaceManager.raceCalculator.NewLevel.ToString(), false);
				
				Game.newLevelAchieved = true;				
			}
		}
	}
	
	/// <summary>
	/// Called every frame of the final state, so the button stays visible.
	/// </summary>
	private void DisplayContinue()
	{
		if(continueBackground != null)
		{
			continueBackground.SetActive(true);
		}
		continueButton.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Wired to the continue button by OnScreenSpawn, and leads to the leaderboard screen.
	/// </summary>
	private void NextScreen()
	{
		ScreenStack.ChangeScreen<ScreenResultsLeaderboard>(true, true);
	}
}
