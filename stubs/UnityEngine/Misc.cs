// Stand-in for the Unity engine: the bridge to Android's Java classes.
using System;
using System.Globalization;

namespace UnityEngine
{
	// Android's Java classes as far as the game reaches them: java.util.Locale, whose default is this machine's culture.
	public class AndroidJavaObject
	{
		readonly CultureInfo locale;
		internal AndroidJavaObject(CultureInfo locale) { this.locale = locale; }

		public T Call<T>(string methodName, params object[] args)
		{
			string region = locale.Name.Contains("-") ? locale.Name.Substring(locale.Name.LastIndexOf('-') + 1) : "";
			switch (methodName)
			{
				case "getLanguage": return (T)(object)(locale.Equals(CultureInfo.InvariantCulture) ? "" : locale.TwoLetterISOLanguageName);
				case "getCountry": return (T)(object)region;
				default: throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass(string className) : base(CultureInfo.InvariantCulture) { this.className = className; }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale" && methodName == "getDefault") return (T)(object)new AndroidJavaObject(CultureInfo.CurrentCulture);
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}
	}
}
