// Stand-in for the Unity engine: a data object that lives outside scenes (game data assets, settings).
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static ScriptableObject CreateInstance(string className) { return CreateInstance(Resources.FindType(className)); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
