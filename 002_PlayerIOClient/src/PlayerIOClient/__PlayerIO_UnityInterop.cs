using UnityEngine;

namespace PlayerIOClient
{
	/// <summary>
	/// The scene object on which the client runs its web requests as coroutines; the game keeps it alive across levels.
	/// </summary>
	public class __PlayerIO_UnityInterop : MonoBehaviour
	{
	}
}
