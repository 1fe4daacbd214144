using UnityEngine;

public static class GeneratedPlugin
{
	public static void DebugLog(object message)
	{
		Debug.Log(message);
	}

	public static void DebugLogError(object message)
	{
		Debug.LogError(message);
	}

	public static void DebugLogWarning(object message)
	{
		Debug.LogWarning(message);
	}
}
