using UnityEngine;

/*
 * Like Singleton<T>, but creates the instance on its own object, kept across level loads, when there is none.
 */
public static class SelfInstantiatingSingleton<T> where T : Component
{
	public static T instance
	{
		get
		{
			T result = Singleton<T>.instance;
			if (result == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				Object.DontDestroyOnLoad(go);
				result = go.AddComponent<T>();
			}
			return result;
		}
	}
}
