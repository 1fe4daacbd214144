using UnityEngine;

/*
 * The live instance of a component type in the scene, found once and kept until it is destroyed or
 * deactivated (a despawned screen); null while there is none.
 */
public static class Singleton<T> where T : Component
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null || !_instance.gameObject.activeInHierarchy)
			{
				_instance = (T)Object.FindObjectOfType(typeof(T));
			}
			return _instance;
		}
	}
}
