/*
 * Plays a randomly chosen whoosh clip when something enters this trigger and the player's skater
 * is moving at or above speedThreshold, with randomised pitch and an optional random low-pass
 * cutoff, and stops it if the skater bails while still inside. The Skater is looked up by the
 * Player tag in Start and again each Update until it is found.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
[RequireComponent (typeof (BoxCollider))]
[AddComponentMenu ("Audio/Whoosh Passby Trigger")]
public class WhooshPassbyTrigger : MonoBehaviour
{
	public AudioClip[] soundCue;
	public bool useLpf;
	AudioLowPassFilter lpf;
	GameObject skaterMan;
	
	public bool useSkaterVelocity = true;
	public float speedThreshold = 12;
	public float minPitch = 1;
	public float maxPitch = 1;
	
	public float minVol = 1;
	public float maxVol = 1;
	
	public float minLpf = 5000;
	public float maxLpf = 22000;
	
	Rigidbody rb;
	Skater skater;
	
	bool init;
	bool inTrigger;
	
	void Start()
	{
		skaterMan = GameObject.FindWithTag("Player");
		if(skaterMan != null)
			skater = skaterMan.GetComponent<Skater>();
		
		if(useLpf)
		{
			lpf = gameObject.GetComponent<AudioLowPassFilter>();
			if(lpf == null)
				lpf = gameObject.AddComponent<AudioLowPassFilter>();
		}
	}
	
	void Update()
	{
		if(!init) Init();
		
		// bail
		if(inTrigger && audio.isPlaying && skater != null && skater.lState == Skater.Loco.Bailing)
		{
			audio.Stop();
		}
	}
	
	void Init()
	{
		skaterMan = GameObject.FindWithTag("Player");
		if(skaterMan != null)
		{
			skater = skaterMan.GetComponent<Skater>();
			init = true;
		}
	}
	
	void OnTriggerEnter()
	{
		inTrigger = true;
		if(soundCue != null && soundCue.Length > 0)
		{
			// The int Random.Range excludes its upper bound, so any index in the array can be
			// picked.
			audio.clip = soundCue[ Random.Range(0, soundCue.Length) ];
			if(skater != null && skater.speed >= speedThreshold)
			{
				if(useSkaterVelocity)
				{
					// Volume grows with speed: 12 gives 0.8-0.417 = 0.383, and the clamp keeps it
					// between 0.3 and 0.7.
					audio.volume = Mathf.Clamp(0.8f - (5 / skater.speed), 0.3f, 0.7f);
				}
				else
					audio.volume = Random.Range(minVol,maxVol);
				
				audio.pitch = Random.Range(minPitch,maxPitch);
				
				if(useLpf)
				{
					lpf.cutoffFrequency = Random.Range(minLpf, maxLpf);
				}
	
				SoundManager.PlayAudioSource(audio);
			}
		}
	}
	
	void OnTriggerExit()
	{
		inTrigger = false;
	}
}
