/*
 * Starts the menu track once and then counts its steps. Update adds frame time and advances the
 * step each time one step length has passed. The step wraps back to 1 after 32 and increments the
 * measure count.
 */
using UnityEngine;
using SharedGameData;

public class MainMenuMusicManager : MonoBehaviour {
	
	internal int BPM = 90;
	
	public int[] bassBeats;
	
	public int[] snareBeats;
	
	public int[] highHatClosedBeats;
	
	public int[] highHatOpenBeats;
	
	internal bool musicPlaying = false;
	
	internal float BPS;
	
	internal int beat;
	
	float timer = 0f;
	
	internal int measureCount;
	
	public static MainMenuMusicManager instance { 
		get {	
			return Singleton<MainMenuMusicManager>.instance;
		}
	 }
	
	// Use this for initialization
	void Start () 
	{
		// A step is a quarter of a beat, so at 90 BPM the step length is 60 / 360 ≈ 0.167 seconds.
		BPS = 60f / (BPM * 4f);
		
	}
	
	public void resetMusicLoop()
	{
		if( !musicPlaying)
		{
			MusicManager.Play("testy");
			musicPlaying = true;
			instance.beat= 1;
			instance.measureCount = 1;
		    timer = 0f;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(musicPlaying)
		{
			timer += Time.deltaTime;
		
		    if( timer >= BPS)
			{
				 beat++;
				
				 // Subtracting rather than zeroing keeps leftover time, so steps don't drift.
				 timer -= BPS;
				
				 if(beat > 32)
				 {
					 beat = 1;
				     measureCount++;
				 }
			}
	    }
	}
}
