/// <summary>
/// Holds an actor's sound clips and a pitch value, set in the Inspector; it plays nothing itself.
/// </summary>
[UnityEngine.AddComponentMenu("Audio/Actor Sounds")]
public class ActorSounds : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip[] grabBoard;

	public UnityEngine.AudioClip[] footMovement;

	public UnityEngine.AudioClip[] bodyMovement;

	public UnityEngine.AudioClip[] bootSqueak;

	/// <summary>
	/// Single clips, unlike the arrays above.
	/// </summary>
	public UnityEngine.AudioClip speedTurbulence;

	public UnityEngine.AudioClip verticalWind;

	public float characterPitch = 1f;
}
