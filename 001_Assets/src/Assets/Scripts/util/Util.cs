using UnityEngine;
using System;

public partial class Util : MonoBehaviour
{
	// Screens without a reported density (desktop players) count as 96 dots per inch.
	public static float dpi
	{
		get { return Screen.dpi > 0f ? Screen.dpi : 96f; }
	}

	public static UnityEngine.Object ResourcesLoad(string name, Type t)
	{
		return Resources.Load(name, t);
	}

	public static UnityEngine.Object FindExpensivelyObjectOfType(Type t)
	{
		return UnityEngine.Object.FindObjectOfType(t);
	}

	public static void LoadLevel(string levelName)
	{
		Application.LoadLevel(levelName);
	}

	public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
	{
		return Application.LoadLevelAdditiveAsync(levelName);
	}

	public static string GetProjectPath()
	{
		return Application.dataPath;
	}
}
