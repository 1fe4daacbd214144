using System.Collections.Generic;
using UnityEngine;

// Keeps its game object alive across level loads for the length of one log-in; log-out destroys them all.
[AddComponentMenu("")]
public class PreserveOnLoad : MonoBehaviour
{
	static List<PreserveOnLoad> preserved = new List<PreserveOnLoad>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		preserved.Add(this);
	}

	void OnDestroy()
	{
		preserved.Remove(this);
	}

	public static void ClearForLogOut()
	{
		var objects = new List<PreserveOnLoad>(preserved);
		preserved.Clear();
		for (int i = 0; i < objects.Count; i++)
		{
			if (objects[i] != null)
			{
				Destroy(objects[i].gameObject);
			}
		}
	}
}
