/*
 * Help screen that shows a randomly chosen professional's portrait and name. It slides the first
 * and last name in from opposite sides and fades in a row of texts one at a time. SetupAnims runs
 * from OnPreseed, records the names' laid-out positions as targets and computes off-screen starts.
 * Each spawn then picks a profile, plays a sound and starts the text fade, while PoolUpdate drives
 * the slide until animTimer reaches animTime. Despawn unhooks the back button, puts the names back
 * at their targets and zeroes the timer so the next spawn replays the slide.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("")]
public class ScreenHelpBase : PoolScreen 
{
	public QUALARAButton backButton;

	public QUALARAImage proImage;
	public GameObject firstName;
	public GameObject lastName;

	Vector3 firstNameStartLoc;
	Vector3 firstNameEndLoc;
	Vector3 firstNameEndScale;

	Vector3 lastNameStartLoc;
	Vector3 lastNameEndLoc;
	Vector3 lastNameEndScale;

	float animTimer = 0;
	
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef animateOnSound;

	public QUALARAText[] animatedText;
	float textAnimTimer = 0;
	
	/// <summary>
	/// Length of the name slide in seconds; it is also where the timer is clamped and the trails
	/// turn off.
	/// </summary>
	float animTime = 4;

	public ScreenHelpBase()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepthClose);
	}

	public override void OnPreseed()
	{
		SetupAnims();
	}
	
	public override void OnScreenSpawn()
	{
		if(backButton != null)
		{
			backButton.clickCallback += backButtonClicked;
		}
		PickPros();
	}
	
	public override void OnDespawn()
	{
		if(backButton != null)
		{
			backButton.clickCallback -= backButtonClicked;
		}
		resetAnims();
	}
	
	public virtual void backButtonClicked()
	{
		ScreenStack.BackButtonClicked();	
		RaceManager.instance.screenClosed = true;
	}

	public override void PoolUpdate()
	{
		animTimer += Time.deltaTime;
		// Below 82% of animTime (3.28 s) the timer is also multiplied by 1.2 each frame, so the
		// slide speeds up: at 0.016 s frames, 0.016 becomes 0.0192, then 0.0352 becomes 0.0422;
		// past that point it grows by frame time only.
		if(animTimer < animTime*0.82f){
			animTimer *= 1.2f;
		}

		if(animTimer < animTime)
		{
			// Trails render only while the timer is between 0.7 and animTime.
			if(animTimer < 0.7f)
			{
				firstName.GetComponent<TrailRenderer>().enabled = false;
				lastName.GetComponent<TrailRenderer>().enabled = false;
			}
			else
			{
				firstName.GetComponent<TrailRenderer>().enabled = true;
				lastName.GetComponent<TrailRenderer>().enabled = true;
			}
		}
		else
		{
			firstName.GetComponent<TrailRenderer>().enabled = false;
			lastName.GetComponent<TrailRenderer>().enabled = false;
			animTimer = animTime;
		}

		if(animTimer < animTime){
			UpdateAnimations();
		}
	}
	
	IEnumerator UpdateTextAnimation(){
		
		for(int i=0; i<animatedText.Length; i++)
		{
			animatedText[i].gameObject.SetActive(false);
		}
		
		// Texts appear in array order, each fading from alpha 0 to 1 over 0.8 s before the next is
		// shown; textAnimTimer is shared, which is why PickPros zeroes it before restarting.
		for(int i=0; i<animatedText.Length; i++)
		{
			animatedText[i].gameObject.SetActive(true);
			while(textAnimTimer < .8f){
				
				textAnimTimer += Time.deltaTime;
				animatedText[i].SetAlpha(textAnimTimer/.8f);
				
				yield return 0;
			}
			textAnimTimer = 0;
		}
	}

	public virtual void PickPros()
	{
		Dictionary<int, ProfessionalPortraitEntry> profs = JsonManager.GetManagedEntries<ProfessionalPortraitEntry>();
		List<ProfessionalPortraitEntry> proList = new List<ProfessionalPortraitEntry>();
		
		foreach(KeyValuePair<int, ProfessionalPortraitEntry> kvp in profs)
		{
			proList.Add(kvp.Value);
		}
		
		if(animatedText.Length != 0)
		{
			textAnimTimer = 0;
			StartCoroutine(UpdateTextAnimation());
		}
		
		PoolSound.Spawn(animateOnSound.Get<PoolSoundEntry>(), SoundGroupType.SFX);
		int randomPro = Random.Range(0, proList.Count);
		
		ProfessionalPortraitEntry pro = proList[randomPro];
		
		proImage.SetImageTexture(pro.portrait.Get<QUALARATextureAsset>());
		firstName.GetComponent<QUALARAText>().SetText(pro.firstName);
		lastName.GetComponent<QUALARAText>().SetText(pro.lastName);
	}

	void resetAnims()
	{
		animTimer = 0;
		lastName.transform.position = lastNameEndLoc;
		firstName.transform.position = firstNameEndLoc;
		firstName.transform.localScale = firstNameEndScale;
		lastName.transform.localScale = lastNameEndScale;
	}

	void SetupAnims()
	{
		animTimer = 0;
		// The offset is Screen.width/200 plus the text's maxWidth, e.g. 9.6 plus maxWidth on a
		// 1920-wide screen; the first name starts right of its target, the last name mirrored to
		// the left, and both keep their y and z.
		firstNameStartLoc = new Vector3(Screen.width/200f + firstName.GetComponentInChildren<QUALARAText>().maxWidth,firstName.transform.localPosition.y, firstName.transform.localPosition.z);
		firstNameEndLoc = new Vector3(firstName.transform.localPosition.x, firstName.transform.localPosition.y, firstName.transform.localPosition.z);
		firstNameEndScale = new Vector3(firstName.transform.localScale.x, firstName.transform.localScale.y, firstName.transform.localScale.z);

		lastNameStartLoc = new Vector3(-Screen.width/200f - lastName.GetComponentInChildren<QUALARAText>().maxWidth,lastName.transform.localPosition.y, lastName.transform.localPosition.z);
		lastNameEndLoc = new Vector3(lastName.transform.localPosition.x, lastName.transform.localPosition.y, lastName.transform.localPosition.z);
		lastNameEndScale = new Vector3(lastName.transform.localScale.x, lastName.transform.localScale.y, lastName.transform.localScale.z);
	}

	void UpdateAnimations()
	{
		firstName.transform.localPosition = Vector3.Lerp(firstNameStartLoc, firstNameEndLoc, animTimer/animTime);
		lastName.transform.localPosition = Vector3.Lerp(lastNameStartLoc, lastNameEndLoc, animTimer/animTime);
	}
}
