/*
 * Describes a challenge notification prefab; after spawning, PopulatePrefab hands the title
 * reference straight to the ElementNotificationChallenge component, turns the description into
 * localized or empty text, and loads the icon texture through AssetManager.
 */
using System;
using UnityEngine;
using co.uk.MonkeyUIToolkit.JsonToMono;

[Serializable]
public class ElementNotificationChallengeEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementNotificationChallenge";
	
	public const Int32 GeneratedHashCode = -881549935;
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef title = (ManagedEntryRef)0;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef text_description = (ManagedEntryRef)0;
	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef image_icon = (AssetManagerRef)string.Empty;
	
	public override String GetPrefabName()
	{
		return prefabName;
	}

	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), null);
	}

	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}
	
	public override void PopulatePrefab(GameObject go)
	{var editor = go.GetComponent(typeof(ElementNotificationChallenge)) as ElementNotificationChallenge;
editor.title = title;
// Skipped if the prefab has no description element; an id of 0 or below, such as the default 0,
// gives empty unlocalized text, while an id of 12 would call SetText with 12.
if (editor.text_description != null) {if (text_description.id <= 0) {editor.text_description.SetUnlocalizedText(string.Empty, false);} else {editor.text_description.SetText((ManagedEntryRefStruct)text_description.id);}}
// The texture is fetched on every populate call and passed to SetImageTexture whatever GetAsset
// returns.
var image_icon_tmp = AssetManager.GetAsset<QUALARATextureAsset>((AssetManagerRefStruct)image_icon, true); editor.image_icon.SetImageTexture(image_icon_tmp);

	}
}
