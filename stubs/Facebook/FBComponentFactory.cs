// Stand-in for the Facebook SDK for Unity: finds or adds the SDK's components on one kept object.
using UnityEngine;

namespace Facebook
{
	public static class FBComponentFactory
	{
		public enum IfNotExist
		{
			AddNew
		}

		private static GameObject facebookGameObject;

		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour
		{
			if (facebookGameObject == null)
			{
				facebookGameObject = new GameObject("UnityFacebookSDKPlugin");
				Object.DontDestroyOnLoad(facebookGameObject);
			}
			T component = facebookGameObject.GetComponent<T>();
			if (component == null)
				component = facebookGameObject.AddComponent<T>();
			return component;
		}
	}
}
