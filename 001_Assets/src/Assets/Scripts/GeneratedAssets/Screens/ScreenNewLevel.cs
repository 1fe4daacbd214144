/*
 * Plays a timed level-up effect each time the pooled screen spawns. setupElements runs once at
 * preseed, captures the start and end transforms from the layout, and hides the texts and glow.
 * OnScreenSpawn resets the timer fields, text alpha and parent transform, then starts seven
 * coroutines in parallel, each waiting out its own delay. The bar slides across, a sound plays
 * after 0.5 s, the glow grows and fades, both texts slide in vertically, and the text parent
 * shakes, then grows and fades out. A final coroutine despawns the screen after
 * glowAnimScaleTimeEnd + 1 seconds, which is 6 s with the defaults.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("")]
public class ScreenNewLevel : PoolScreen
{
	#region Public Properties
    public GameObject BarImage;
    public GameObject GlowImage;
    public QUALARAText LevelText, UpText;
    public float shakeTime = 1.0f, barAnimTime = 1.0f, glowDelay = 1.0f,
    			levelDelay = 0.8f, upDelay = 1.2f, shakeDelay = 4f,
    			glowAnimScaleTimeMiddle = 2f, glowAnimScaleTimeEnd = 5f, glowAlphaValue = 0.5f,
    			LevelAnimTime = 2f, UpAnimTime = 2.4f;
    
    internal float tempTimer = 0.0f;
    /// <summary>
    /// These are elapsed-seconds counters kept as fields instead of coroutine locals, so they must
    /// be zeroed on every spawn.
    /// </summary>
    private float tempBarTimer = 0.0f, tempGlowTimer = 0.0f, tempLevelTextTimer = 0.0f, tempLevelUpTimer = 0.0f, tempShakeTimer = 0.0f;
    
    
    /// <summary>
    /// Shared text alpha, which ShakeText lowers and OnScreenSpawn restores to 1.
    /// </summary>
    private float tempAlphaVal = 1.0f;
	
    
    private Vector3 barStartPos, barEndPos, glowStartScale, glowEndScale, levelStartPos, levelEndPos, upStartPos, upEndPos, parentScale;
    public GameObject textParent;
    internal Vector3 parentStartLoc;
    
    [RequireType(typeof(PoolSoundEntry))]
    public ManagedEntryRef LevelUp;

    
    public ScreenNewLevel()
	{
		depth = new Depth(Depth.DepthEnum.Dialog);
	}
	#endregion
	
	#region PoolScreen Overrides
    public override void OnPreseed()
	{
		setupElements();
	}

    public override void OnScreenSpawn()
    {
    	tempTimer = 0.0f;
		tempBarTimer = 0.0f;
		tempGlowTimer = 0.0f;
		tempLevelTextTimer = 0.0f;
		tempLevelUpTimer = 0.0f;
		tempAlphaVal = 1.0f;
		tempShakeTimer = 0.0f;
		textParent.SetActive(true);
		textParent.transform.localScale = parentScale;
		textParent.transform.localPosition = parentStartLoc;
		LevelText.SetAlpha(tempAlphaVal);
		UpText.SetAlpha(tempAlphaVal);
    	DisplayScreen();
    }
	#endregion
    
    private void setupElements()
	{
		// Bar x spans ±(Screen.width/200 + 20); for example, a width of 1920 gives a start of 29.6
		// and an end of −29.6, and both points sit 1.4 further on z.
		barStartPos = new Vector3(((float)(Screen.width)/200f + 20f), BarImage.transform.localPosition.y, BarImage.transform.localPosition.z + 1.4f);
		barEndPos = new Vector3(-((float)(Screen.width)/200f + 20f), BarImage.transform.localPosition.y, BarImage.transform.localPosition.z + 1.4f);
		glowStartScale = new Vector3(0.0f, 0.0f, 0.0f);
		glowEndScale = new Vector3(12f, 10f, 0.0f);
		levelEndPos = LevelText.gameObject.transform.localPosition;
		// Level text starts Screen.height/200 + 10 above its laid-out y (15.4 at a height of
		// 1080), and the up text starts the same distance below.
		levelStartPos = new Vector3(LevelText.gameObject.transform.localPosition.x, ((float)(Screen.height)/200f + 10f), LevelText.gameObject.transform.localPosition.z);
		upEndPos = UpText.gameObject.transform.localPosition;
		upStartPos = new Vector3(UpText.gameObject.transform.localPosition.x, -((float)(Screen.height)/200f + 10f), UpText.gameObject.transform.localPosition.z);
		parentStartLoc = textParent.transform.localPosition;
		parentScale = textParent.transform.localScale;
		
		LevelText.gameObject.SetActive(false);
		UpText.gameObject.SetActive(false);
		GlowImage.gameObject.SetActive(false);
	}
	
	private void refreshElements()
	{
		LevelText.gameObject.transform.localPosition = levelEndPos;
		UpText.gameObject.transform.localPosition = upEndPos;
	}
    
    private IEnumerator AnimateBar()
	{
		while (tempBarTimer < barAnimTime)
		{
			tempBarTimer += Time.deltaTime;
			// Vector3.Lerp clamps t to 0–1, so a last frame that overshoots barAnimTime still
			// lands exactly on barEndPos.
			BarImage.transform.localPosition = Vector3.Lerp(barStartPos, barEndPos, tempBarTimer/barAnimTime);
			yield return 0;
		}
	}
	
	private IEnumerator AnimateGlow()
	{
		yield return new WaitForSeconds(glowDelay);
		GlowImage.gameObject.SetActive(true);
		while (tempGlowTimer < glowAnimScaleTimeEnd)
		{
			if (tempGlowTimer < glowAnimScaleTimeMiddle)
			{
				// Multiplying the whole Color scales RGB too; halfway through this phase, the tint
				// is (0.3, 0.3, 0.3, 0.15).
				Color tempAlpha = new Color(1.0f, 1.0f, 1.0f, tempGlowTimer/glowAnimScaleTimeMiddle)*0.3f;
				GlowImage.GetComponent<MeshRenderer>().material.SetColor("_TintColor", tempAlpha);
				GlowImage.transform.localScale = Vector3.Lerp(glowStartScale, glowEndScale, tempGlowTimer/glowAnimScaleTimeMiddle);
			}
			else if (tempGlowTimer < glowAnimScaleTimeEnd)
			{
				// Second phase reverses the first; with middle 2 and end 5, a timer of 3.5 gives t
				// = 0.5, so alpha is 0.15 and the scale is halfway back to zero.
				Color tempAlpha = new Color(1.0f, 1.0f, 1.0f, (1.0f-((tempGlowTimer - glowAnimScaleTimeMiddle)/(glowAnimScaleTimeEnd-glowAnimScaleTimeMiddle)))*0.3f);
				GlowImage.GetComponent<MeshRenderer>().material.SetColor("_TintColor", tempAlpha);
				GlowImage.transform.localScale = Vector3.Lerp(glowEndScale, glowStartScale, (tempGlowTimer - glowAnimScaleTimeMiddle)/(glowAnimScaleTimeEnd-glowAnimScaleTimeMiddle));
			}
			// The timer advances after use, so the first frame draws at zero scale and alpha.
			tempGlowTimer += Time.deltaTime;
			yield return 0;
		}
	}
	
    private IEnumerator AnimateGlowAlpha()
	{
		yield return new WaitForSeconds(0.5f);
        
        PoolSound.Spawn(LevelUp.Get<PoolSoundEntry>(), SoundGroupType.SFX);
        
        yield return 0;
	}
	
	
	private IEnumerator AnimateLevelText()
	{
		yield return new WaitForSeconds(levelDelay);
		LevelText.gameObject.SetActive(true);
		while (tempLevelTextTimer < LevelAnimTime)
		{
			tempLevelTextTimer += Time.deltaTime;
			// Multiplying by 1.02 after each frame's step makes the slide accelerate and finish in
			// less than LevelAnimTime seconds.
			tempLevelTextTimer *= 1.02f;
			LevelText.gameObject.transform.localPosition = Vector3.Lerp(levelStartPos, levelEndPos, tempLevelTextTimer/LevelAnimTime);
			yield return 0;
		}
				
		
	}
		
		
	private IEnumerator AnimateUpText()
	{
		yield return new WaitForSeconds(upDelay);
		UpText.gameObject.SetActive(true);
		while (tempLevelUpTimer < LevelAnimTime)
		{
			tempLevelUpTimer += Time.deltaTime;
			tempLevelUpTimer *= 1.02f;
			UpText.gameObject.transform.localPosition = Vector3.Lerp(upStartPos, upEndPos, tempLevelUpTimer/LevelAnimTime);
			yield return 0;
		}
	}
	
	private IEnumerator ShakeText()
	{
		yield return new WaitForSeconds(shakeDelay);
		while (tempShakeTimer < shakeTime/2)
		{
			tempShakeTimer += Time.deltaTime;
			// Random.Range with int arguments excludes the maximum, so each offset is 0 or 0.05.
			float xPos = UnityEngine.Random.Range(0, 2)/20f;
			float yPos = UnityEngine.Random.Range(0, 2)/20f;
			textParent.transform.localPosition = new Vector3(xPos, yPos, gameObject.transform.position.z);
			yield return 0;
		}
		while (tempShakeTimer < shakeTime)
		{
			tempShakeTimer += Time.deltaTime;
			// Each axis grows by one unit per second while alpha falls one per second; with
			// shakeTime 1, this half lasts 0.5 s and alpha ends near 0.5.
			textParent.transform.localScale = new Vector3(textParent.transform.localScale.x + Time.deltaTime, textParent.transform.localScale.y + Time.deltaTime, textParent.transform.localScale.z);
			tempAlphaVal -= Time.deltaTime;
			LevelText.SetAlpha(tempAlphaVal);
			UpText.SetAlpha(tempAlphaVal);
			yield return 0;
		}
		// The parent is switched back on and restored by the next OnScreenSpawn.
		textParent.gameObject.SetActive(false);
	}
	
	private IEnumerator DespawnScreen()
	{
		// This delay is timed from spawn, not from the end of the glow, which itself starts only
		// after glowDelay.
		yield return new WaitForSeconds(glowAnimScaleTimeEnd + 1.0f);
        
        ScreenStack.DespawnPersistentScreen<ScreenNewLevel>();
	}
	
    private void DisplayScreen()
	{
		StartCoroutine(AnimateBar());
		StartCoroutine(AnimateGlowAlpha());
		StartCoroutine(AnimateGlow());
		StartCoroutine(AnimateLevelText());
		StartCoroutine(AnimateUpText());
		StartCoroutine(ShakeText());
		StartCoroutine(DespawnScreen());
	}
	
	public override void PoolUpdate()
	{
		tempTimer += Time.deltaTime;
	}
	
	#region PoolScreen Overrides
	public override void OnDespawn()
	{
	}
	#endregion
}
