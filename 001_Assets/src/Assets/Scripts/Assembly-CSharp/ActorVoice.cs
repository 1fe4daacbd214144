/*
 * Inspector-assigned voice clip arrays for effort, light and heavy pain and tiredness, a female
 * set of each, and a pitch.
 */
using UnityEngine;

[AddComponentMenu("Audio/Actor Voice")]
public class ActorVoice : MonoBehaviour
{
	public AudioClip[] effort;
	public AudioClip[] painLight;
	public AudioClip[] painHeavy;
	public AudioClip[] tired;
	
	public AudioClip[] effortFemale;
	public AudioClip[] painLightFemale;
	public AudioClip[] painHeavyFemale;
	public AudioClip[] tiredFemale;

	public float voicePitch = 1.0f;
}
