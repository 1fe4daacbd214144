// Stand-in for the Facebook SDK for Unity: Facebook cannot be reached here, so log-in is never granted
// and every graph call answers an error; the game's own failure paths then run.
using System.Collections.Generic;

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);

	public delegate void InitDelegate();

	public enum HttpMethod
	{
		GET
	}

	public static class FB
	{
		private const string NotAvailable = "Facebook is not available";

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return false; }
		}

		public static string UserId
		{
			get { return string.Empty; }
		}

		public static string AccessToken
		{
			get { return string.Empty; }
		}

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void Login(string scope, FacebookDelegate callback)
		{
			if (callback != null)
				callback(new FBResult(null, NotAvailable + ": log-in refused"));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
		{
			if (callback != null)
				callback(new FBResult(null, NotAvailable + ": " + method + " " + query + " not sent"));
		}

		// Base of the per-platform loaders, each naming the component that talks to Facebook.
		public abstract class CompiledFacebookLoader
		{
			protected abstract IFacebook fb { get; }
		}
	}
}
