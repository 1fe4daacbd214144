using System.Collections;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Runs the HTTP channel's requests as coroutines on the frame loop, on one <see cref="__PlayerIO_UnityInterop"/> object.
	/// </summary>
	public static class RequestRunner
	{
		static __PlayerIO_UnityInterop runner;

		public static void Enqueue(IEnumerator routine)
		{
			if (runner == null)
				runner = new GameObject("__PlayerIO_UnityInterop").AddComponent<__PlayerIO_UnityInterop>();
			runner.StartCoroutine(routine);
		}
	}
}
