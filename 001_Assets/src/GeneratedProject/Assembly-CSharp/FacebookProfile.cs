using UnityEngine;

// A Facebook user as the game shows it: id, name and the portrait being loaded for it. Profiles with one id are one profile.
public class FacebookProfile
{
	public string id;
	public string name;
	public bool isLoading;
	public bool isSilhouette;
	public int loadAttempts;
	public QUALARATextureAsset loadedImage;
	public WWW imageLoader;
	public WWW pictureMetadataRequest;

	public FacebookProfile(string id, string name)
	{
		this.id = id;
		this.name = name;
	}

	public override bool Equals(object obj)
	{
		FacebookProfile other = obj as FacebookProfile;
		return other != null && other.id == id;
	}

	public override int GetHashCode()
	{
		return id == null ? 0 : id.GetHashCode();
	}
}
