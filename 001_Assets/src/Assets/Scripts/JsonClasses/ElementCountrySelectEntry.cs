/*
 * Data entry for one country choice that spawns the pooled ElementCountrySelect prefab and hands
 * it the country id, locale code, name reference and flag asset reference. The name and flag stay
 * references here, and PopulatePrefab passes them on unresolved for the component to use.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementCountrySelectEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementCountrySelect";
	public const int GeneratedHashCode = 1261864761;

	public SharedGameData.Country CountryId;
	public string localeCode;
	[DefaultNameField][RequireType(typeof(LocalizedStringEntry))] public ManagedEntryRef CountryName = 0;
	[RequireType(typeof(QUALARATextureAsset))] 
	public AssetManagerRef CountryFlag = string.Empty;
	
	public override string GetPrefabName()
	{
		return prefabName;
	}
	
	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, Quaternion.identity, null);
	}
	
	/// <summary>
	/// Omitting rotation passes new Quaternion(), whose four components are all zero, which differs
	/// from the Quaternion.identity that the parameterless overload uses.
	/// </summary>
	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation=new Quaternion(), Transform parent=null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}
	
	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}
	
	public override void PopulatePrefab(GameObject go)
	{
		// go is expected to carry an ElementCountrySelect component, since its fields are written
		// without any null check.
		ElementCountrySelect component = (ElementCountrySelect)go.GetComponent(typeof(ElementCountrySelect));

		component.CountryName = CountryName;
		component.CountryId = CountryId;
		component.localeCode = localeCode;
		component.CountryFlag = CountryFlag;
	}
}

[Serializable]
[JsonDataWrapper]
public class ElementCountrySelectEntries
{
	public ElementCountrySelectEntry[] entries;

	public void OnSave()
	{
		if (entries!=null) { 
			Array.Sort<ElementCountrySelectEntry>(entries, delegate(ElementCountrySelectEntry a, ElementCountrySelectEntry b) { 
				int compare = String.Compare(a.displayName, b.displayName);
				if(compare==0)
					compare=a.id.CompareTo(b.id);
				return compare;
			});
		}
	}
}
