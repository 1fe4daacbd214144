/*
 * Fetches the logged-in user's profile and friend list from the Facebook Graph API and turns the
 * JSON into shared FacebookProfile objects. It also downloads profile pictures in the background.
 * GetMe and GetFriends send FB.API requests, and their callbacks parse the reply and store the
 * result on the singleton instance. GetProfile reuses an already registered profile when one
 * matches. LoadImage only queues a profile; Update then polls each queued profile's requests every
 * frame, first a metadata request that yields a picture URL and then the image download. Outcomes
 * are reported through the ImageLoadSuccess and ImageLoadFailure events.
 */
using Facebook;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class FacebookProfileManager : MonoBehaviour
{
	private FacebookProfile localProfile;
	private List<FacebookProfile> friends;
	/// <summary>
	/// Built lazily by the FriendLookup getter from friends, and set back to null whenever friends
	/// is replaced or cleared, so it is rebuilt on next access.
	/// </summary>
	private Dictionary<string, FacebookProfile> friendLookup;
	
	/// <summary>
	/// Profiles queued by LoadImage whose picture is not finished; Update removes each entry once
	/// its metadata or image request ends in success or failure.
	/// </summary>
	private List<FacebookProfile> loadingImageList = new List<FacebookProfile>();
	/// <summary>
	/// Profiles whose picture finished loading; LoadedImagesCount reports its size, and Clear does
	/// not reset it.
	/// </summary>
	private List<FacebookProfile> loadedList = new List<FacebookProfile>();
	
	/// <summary>
	/// Maps a profile to the first registered profile equal to it, so later GetProfile calls hand
	/// back that same object with its image and loading state.
	/// </summary>
	private Dictionary<FacebookProfile, FacebookProfile> profiles = new Dictionary<FacebookProfile, FacebookProfile>();
	
	/// <summary>
	/// Checked against each profile's loadAttempts, which rises every time LoadImage queues it;
	/// zero or a negative value removes the limit.
	/// </summary>
	public static int MaxImageLoadAttemptsPerProfile = 3;
	
	public static event Action<FacebookProfile> ImageLoadSuccess;
	public static event Action<FacebookProfile> ImageLoadFailure;
	
	#region Static Load Methods
	public static FacebookProfileManager instance
	{
		get
		{
			return Singleton<FacebookProfileManager>.instance;
		}
	}
	
	public static FacebookProfile MyProfile
	{
		get
		{
			if (instance != null)
				return instance.localProfile;
			return null;
		}
	}
	
	public static List<FacebookProfile> Friends
	{
		get
		{
			if (instance != null)
				return instance.friends;
			return null;
		}
	}
	
	public static Dictionary<string, FacebookProfile> FriendLookup
	{
		get
		{
			// Returns null until a friend list has been stored; ids must be unique, because
			// Dictionary.Add throws on a repeated key.
			if (instance != null && instance.friends != null)
			{
				if (instance.friendLookup == null)
				{
					instance.friendLookup = new Dictionary<string, FacebookProfile>();
					for (int i = 0; i < instance.friends.Count; i++)
					{
						instance.friendLookup.Add(instance.friends[i].id, instance.friends[i]);
					}
				}
				return instance.friendLookup;
			}
			return null;
		}
	}
	#endregion
	
	/// <summary>
	/// Returns the display name with a whole-word last name cut to its initial, for example "Jane
	/// Doe" with last_name "Doe" gives index 5, a space before it and the string end after it, so
	/// "Jane D.". The name is left as is when the last name equals the full name, appears more than
	/// once, or sits inside a longer word. If its first character is not an ASCII letter, the last
	/// name replaces itself and nothing changes.
	/// </summary>
	private static string GetName(Hashtable json)
	{
		if (json == null || !json.ContainsKey("name") || json["name"] == null)
		{
			GeneratedPlugin.DebugLogWarning("No name found in json object.");
			return string.Empty;
		}
		string name = json["name"].ToString();
		
		// Abbreviate the last name inside the full name to its initial
		if (json.ContainsKey("last_name") && json["last_name"] != null)
		{
			string lastName = json["last_name"].ToString();
			string lastInitial = lastName;
			if ((lastName[0] >= 'A' && lastName[0] <= 'Z') || (lastName[0] >= 'a' && lastName[0] <= 'z'))
				lastInitial = char.ToUpperInvariant(lastName[0]) + ".";
			int index = name.LastIndexOf(lastName);
			if (name != lastName && index >= 0 && name.IndexOf(lastName) == index)
			{
				if (index == 0 || char.IsWhiteSpace(name[index - 1]))
				{
					if (index + lastName.Length == name.Length || char.IsWhiteSpace(name[index + lastName.Length]))
					{
						name = name.Substring(0, index) + lastInitial + name.Substring(index + lastName.Length);
					}
				}
			}
		}
		
		return name;
	}
	
	/// <summary>
	/// Without an instance, the new profile is returned unregistered, so two calls with the same
	/// data give separate objects.
	/// </summary>
	public static FacebookProfile GetProfile(string id, string name)
	{
		FacebookProfile profile = new FacebookProfile(id, name);
		if (instance != null)
		{
			if (instance.profiles.ContainsKey(profile))
			{
				profile = instance.profiles[profile]; // keep as much data as we can about a matched profile
			}
			else
			{
				instance.profiles.Add(profile, profile);
			}
		}
		return profile;
	}
	
	#region GetMe and GetFriends
	/// <summary>
	/// Fails at once when not logged in; otherwise the callback forwards the reply text only when
	/// there is no error.
	/// </summary>
	public static void GetMe(Action<FacebookProfile> successCallback, Action failureCallback)
	{
		if (!FacebookManager.IsLoggedIn)
		{
			if (failureCallback != null)
				failureCallback();
			return;
		}
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("fields", "id,name,last_name");
		
		FB.API("/me", HttpMethod.GET, ((FBResult results) =>
		{
			string text = null;
			if (string.IsNullOrEmpty(results.Error))
				text = results.Text;
			ParseMeResults(text, results.Error, successCallback, failureCallback);
		}), parameters);
	}
	
	private static void ParseMeResults(string text, string error, Action<FacebookProfile> successCallback, Action failureCallback)
	{
		if (!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(text))
		{
			if (!string.IsNullOrEmpty(error))
				GeneratedPlugin.DebugLogError("Could not fetch Facebook /me: " + error + " " + text);
			else
				GeneratedPlugin.DebugLogError("Null result for Facebook /me callback.");
			if (failureCallback != null)
				failureCallback();
			return;
		}
		
		Hashtable jsonObject = null;
		jsonObject = MiniJSON.jsonDecode(text) as Hashtable;
		// A reply is rejected unless id is non-empty and GetName yields a non-empty name, so a
		// missing name ends in failureCallback.
		if (jsonObject == null || !(jsonObject.ContainsKey("id") && jsonObject["id"] != null && !string.IsNullOrEmpty(jsonObject["id"].ToString()) && jsonObject.ContainsKey("name") && jsonObject["name"] != null && !string.IsNullOrEmpty(GetName(jsonObject))))
		{
			GeneratedPlugin.DebugLog("Could not fetch Facebook /me: Missing id or name: " + text);
			if (failureCallback != null)
				failureCallback();
			return;
		}
		
		FacebookProfile profile = GetProfile(jsonObject["id"].ToString(), GetName(jsonObject));
		
		if(instance != null)
			instance.localProfile = profile;
		
		if (successCallback != null)
			successCallback(profile);
	}
	
	public static void GetFriends(Action<List<FacebookProfile>> successCallback, Action failureCallback)
	{
		if (!FacebookManager.IsLoggedIn)
		{
			if (failureCallback != null)
				failureCallback();
			return;
		}
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("fields", "id,name,last_name");
		
		FB.API("/me/friends", HttpMethod.GET, ((FBResult results) =>
		{
			string text = null;
			if (string.IsNullOrEmpty(results.Error))
				text = results.Text;
			ParseFriendsResults(text, results.Error, successCallback, failureCallback);
		}), parameters);
	}
	
	private static void ParseFriendsResults(string text, string error, Action<List<FacebookProfile>> successCallback, Action failureCallback)
	{
		if (!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(text))
		{
			if (!string.IsNullOrEmpty(error))
				GeneratedPlugin.DebugLogError("Could not fetch Facebook /me/friends: " + error + " " + text);
			else
				GeneratedPlugin.DebugLogError("Null result for Facebook /me/friends callback.");
			if (failureCallback != null)
				failureCallback();
			return;
		}
		
		Hashtable jsonObject = null;
		jsonObject = MiniJSON.jsonDecode(text) as Hashtable;
		if (jsonObject == null || !jsonObject.ContainsKey("data") || !(jsonObject["data"] is ArrayList))
		{
			GeneratedPlugin.DebugLog("Could not fetch Facebook /me/friends: Missing data array.");
			if (failureCallback != null)
				failureCallback();
			return;
		}
		
		// Bad entries are skipped rather than failing the whole list, and only the first one is
		// logged per reply.
		List<FacebookProfile> profiles = new List<FacebookProfile>();
		bool errorLogged = false;
		
		ArrayList jsonArray = ((ArrayList)jsonObject["data"]);
		for (int i = 0; i < jsonArray.Count; i++)
		{
			Hashtable obj = jsonArray[i] as Hashtable;
			if (obj == null || !(obj.ContainsKey("id") && obj["id"] != null && !string.IsNullOrEmpty(obj["id"].ToString()) && obj.ContainsKey("name") && obj["name"] != null && !string.IsNullOrEmpty(GetName(obj))))
			{
				if(!errorLogged)
				{
					GeneratedPlugin.DebugLogError("At least 1 bad entry returned from /me/friends: Missing id or name.");
					errorLogged = true;
				}
				continue;
			}
			
			profiles.Add(GetProfile(obj["id"].ToString(), GetName(obj)));
		}
		
		if(instance != null)
		{
			// The whole friend list is replaced, and the lookup is reset so it is rebuilt from the
			// new list.
			instance.friends = profiles;
			instance.friendLookup = null;
		}
		
		if (successCallback != null)
			successCallback(profiles);
	}
	#endregion
	
	#region Image loading
	public static int ImageWidth{get;set;}
	public static int ImageHeight{get;set;}
	public static Texture2D AlphaTexture{get;set;}
	
	/// <summary>
	/// Ignored for profiles that already have an image, are silhouettes or are loading. The attempt
	/// is counted when the profile is queued, so with the limit at 3 a fourth call after three
	/// failures does nothing. Without an instance, nothing is queued or counted.
	/// </summary>
	public static void LoadImage(FacebookProfile profile)
	{
		if (profile.loadedImage == null && !profile.isSilhouette && !profile.isLoading)
		{
			if (profile.loadAttempts < MaxImageLoadAttemptsPerProfile || MaxImageLoadAttemptsPerProfile <= 0)
			{
				if (instance != null)
				{
					profile.isLoading = true;
					profile.loadAttempts++;
					instance.loadingImageList.Add(profile);
				}
			}
		}
	}
	
	public static bool AllImagesLoaded
	{
		get
		{
			// Also true when there is no instance, since nothing can be queued then.
			if (instance != null)
				return (instance.loadingImageList.Count == 0);
			return true;
		}
	}
	
	public static int LoadedImagesCount
	{
		get
		{
			int count = 0;
			if (instance != null)
			{
				count = instance.loadedList.Count;
			}
			return count;
		}
	}
	#endregion
	
	/// <summary>
	/// Only drops the user and friend data; the profile cache and the image lists keep their
	/// entries.
	/// </summary>
	public static void Clear()
	{
		if (instance != null)
		{
			instance.localProfile = null;
			instance.friends = null;
			instance.friendLookup = null;
		}
	}
	
	private void Update()
	{
		// While logged out, queued profiles wait and their requests are not polled.
		if (!FacebookManager.IsLoggedIn)
			return; // Don't need any of it
		
		// The cap counts metadata requests and image downloads still in progress together.
		const int maxConcurrentLoads = 4;
		int currentlyLoadingCount = 0;
		
		// Walks backward so RemoveAt(i) does not shift entries that are still to be visited.
		for (int i = loadingImageList.Count - 1; i >= 0; i--)
		{
			FacebookProfile profile = loadingImageList[i];
			if (profile.imageLoader != null)
			{
				WWW image = profile.imageLoader;
				// A finished download with an error or no texture counts as a failure; clearing
				// isLoading lets LoadImage queue it again until the attempt limit is reached.
				if (image.isDone && (!string.IsNullOrEmpty(image.error) || image.texture == null))
				{
					// Failure
					GeneratedPlugin.DebugLogError("Error loading image for fb" + profile.id + ": " + image.error);
					profile.imageLoader = null;
					profile.isLoading = false;
					loadingImageList.RemoveAt(i);
					
					if (ImageLoadFailure != null)
						ImageLoadFailure(profile);
					continue;
				}
				else if (image.isDone)
				{
					// Success
					profile.loadedImage = null;
					// AlphaTexture is passed along with the downloaded texture only when one has
					// been set.
					if (AlphaTexture != null)
						profile.loadedImage = QUALARATextureAsset.CreateRuntimeTextureAsset(image.texture, AlphaTexture, true);
					else
						profile.loadedImage = QUALARATextureAsset.CreateRuntimeTextureAsset(image.texture);
					
					profile.imageLoader = null;
					profile.isLoading = false;
					loadedList.Add(profile);
					loadingImageList.RemoveAt(i);
					
					if (ImageLoadSuccess != null)
						ImageLoadSuccess(profile);
					continue;
				}
				currentlyLoadingCount++;
			}
			else if (profile.pictureMetadataRequest != null)
			{
				WWW metadata = profile.pictureMetadataRequest;
				if (metadata.isDone)
				{
					// Cleared before parsing. If ParseImageResults set an imageLoader, the
					// download is polled in later frames; otherwise, after an error, bad JSON or a
					// silhouette, the load counts as a failure.
					profile.pictureMetadataRequest = null;
					
					// JSON request which should contain the image URL and other data, or an error
					if (!string.IsNullOrEmpty(metadata.error) || string.IsNullOrEmpty(metadata.text))
					{
						// Failure
						if (!string.IsNullOrEmpty(metadata.error))
							GeneratedPlugin.DebugLogError("Could not fetch Facebook /" + profile.id + "/picture: " + metadata.error);
						else
							GeneratedPlugin.DebugLogError("Null result for Facebook /" + profile.id + "/picture callback.");
					}
					else
					{
						ParseImageResults(metadata.text, profile);
					}
					
					// Could not load image, remove from loading image list.
					if(profile.imageLoader == null)
					{
						profile.isLoading = false;
						loadingImageList.RemoveAt(i);
						
						if (ImageLoadFailure != null)
							ImageLoadFailure(profile);
					}
					
					continue;
				}
				// Still loading
				currentlyLoadingCount++;
			}
		}
		
		// keep checking the loading list, adding stuff
		for (int i = loadingImageList.Count - 1; i >= 0 && currentlyLoadingCount < maxConcurrentLoads; i--)
		{
			// Starts metadata requests for queued profiles that have none, from the end of the
			// list, until the cap is hit; with three requests in flight, only one new request
			// starts this frame.
			FacebookProfile profile = loadingImageList[i];
			
			if (profile.pictureMetadataRequest == null && profile.imageLoader == null)
			{
				// Need to request metadata about the image to load
				currentlyLoadingCount++;
				string widthString = string.Empty;
				string heightString = string.Empty;
				if (ImageWidth > 0)
					widthString = "&width=" + ImageWidth;
				if (ImageHeight > 0)
					heightString = "&height=" + ImageHeight;
				
				// With redirect=false the Graph API answers with JSON metadata instead of the
				// image itself. Sizes are added only when positive, so ImageWidth 100 and
				// ImageHeight 0 give "picture?redirect=false&width=100".
				profile.pictureMetadataRequest = new WWW("https://graph.facebook.com/" + profile.id + "/picture?redirect=false" + widthString + heightString);
			}
		}
	}
	
	/// <summary>
	/// Expects a data object with a bool is_silhouette and, for non-silhouettes, a url. Any missing
	/// piece returns early and leaves imageLoader null, which Update treats as a failure.
	/// </summary>
	private void ParseImageResults(string text, FacebookProfile profile)
	{
		Hashtable jsonObject = null;
		jsonObject = MiniJSON.jsonDecode(text) as Hashtable;
		if (jsonObject == null || !jsonObject.ContainsKey("data") || !(jsonObject["data"] is Hashtable))
		{
			GeneratedPlugin.DebugLog("Could not fetch Facebook /me/friends: Missing data array.");
			return;
		}
		
		Hashtable obj = ((Hashtable)jsonObject["data"]);
		if (!obj.ContainsKey("is_silhouette") || !(obj["is_silhouette"] is bool))
		{
			GeneratedPlugin.DebugLog("Could not fetch Facebook /" + profile.id + "/picture: Missing is_silhouette.");
			return;
		}
		// Stored before the url check, so a silhouette result stops LoadImage from queueing this
		// profile again.
		profile.isSilhouette = (bool)obj["is_silhouette"];
		if (!profile.isSilhouette)
		{
			if (!obj.ContainsKey("url") || obj["url"] == null)
			{
				GeneratedPlugin.DebugLog("Could not fetch Facebook /" + profile.id + "/picture: Missing url.");
				return;
			}
			profile.imageLoader = new WWW(obj["url"].ToString());
		}
	}
}
