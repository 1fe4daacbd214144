/*
 * Shows a pooled promo tile for another game, filled from JSON with a localized title, description
 * and icon, and opens a URL on button press. The link is chosen per build platform from
 * platformUrls, falling back to fallbackUrl. The button handler is hooked on spawn and unhooked on
 * despawn, and both steps tolerate a missing button.
 */
using UnityEngine;


[System.Serializable]
public class BuildPlatformUrl
{
	public BuildPlatform platform;
	public string url;
}


[JsonDataClass(true, true, true)]
[AddComponentMenu("")]
public class ElementMoreGames : PoolJson
{
	/* json data */

	[DefaultNameField, RequireType(typeof(LocalizedStringEntry)), JsonDataField, HideInInspector]
	public ManagedEntryRef	title;
	[RequireType(typeof(LocalizedStringEntry)), JsonDataField, HideInInspector]
	public ManagedEntryRef	description;

	[JsonDataField, HideInInspector]
	public BuildPlatformUrl[] platformUrls;
	[JsonDataField, HideInInspector]
	public string fallbackUrl;

	[JsonDataField, RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef	icon;

	/* xml data */
	public QUALARAImage			gameIcon;
	public QUALARAText			gameTitle;
	public QUALARAText			gameDescription;
	public QUALARAButtonBase	button_openUrl;


	// ======================================================================
	public override void OnJsonSpawn()
	{
		gameTitle.SetText(title);
		gameDescription.SetText(description);
		gameIcon.SetImageTexture(icon.Get<QUALARATextureAsset>());

		if (button_openUrl != null)
		{
			button_openUrl.clickCallback += ClickCallback;
		}
	}

	// ======================================================================
	public override void OnDespawn()
	{
		if (button_openUrl != null)
		{
			button_openUrl.clickCallback -= ClickCallback;
		}
	}


	// ======================================================================
	public void ClickCallback()
	{
		bool bMatched = false;

		// The first entry that matches the current build platform and has a non-empty url wins, so
		// an entry with an empty url is skipped; for example, [(P, ""), (P, "a")] opens "a". With
		// no match and an empty fallbackUrl, nothing opens.
		foreach(BuildPlatformUrl bpu in platformUrls)
		{
			if(GeneratedBuildData.build.platform == bpu.platform 
			&& !string.IsNullOrEmpty(bpu.url))
			{
				BaseGame.OpenURL(bpu.url);
				bMatched = true;
				break;
			}
		}

		if(!bMatched && !string.IsNullOrEmpty(fallbackUrl))
		{
			BaseGame.OpenURL(fallbackUrl);
		}
	}
}
