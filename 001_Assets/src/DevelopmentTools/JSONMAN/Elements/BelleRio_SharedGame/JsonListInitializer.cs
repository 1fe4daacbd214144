/*
 * Fills the QUALARAList on the same object from a JSON data file. It reads the file's entries
 * field by reflection, spawns a prefab or stub for each referenced entry and appends it to the
 * list; entries that resolve to no JsonToMonoEntry are skipped.
 */
using UnityEngine;
using System.Reflection;

[ExecuteInEditMode()]
[AddComponentMenu("DALVERO/UI/Json List Initializer")]
public class JsonListInitializer : MonoBehaviour
{
	[RequireType(typeof(JsonListInitializerDataWrapper))]
	public RemoteSyncFolderRef		listDataPath;
	public bool spawnAdvancedButton;

	public void CreateList()
	{
		// grab the data json
		object json = JsonManager.JsonData[listDataPath];
		System.Type type = json.GetType();
		FieldInfo fi = type.GetField("entries");
		ManagedEntryRef[] entries = (ManagedEntryRef[])fi.GetValue(json);

		// grab the list xml component
		QUALARAList listComponent = (QUALARAList)GetComponent(typeof(QUALARAList));
		if(listComponent == null)
		{
			GeneratedPlugin.DebugLogError("unable to find list?");
			return;
		}

		// for each entry, retireve its prefab name and spawn the object and add it to the list
		foreach (ManagedEntryRef me in entries)
		{
			JsonToMonoEntry entry = null;
			PoolRef objRef;
			if (!spawnAdvancedButton)
			{
				entry = me.Get<JsonToMonoEntry>();
				if (entry == null)
				{
					continue;
				}

				objRef = entry.SpawnOrStubPrefab();
			}
			else
			{
				// In advanced mode each entry is wrapped in a
				// QUALARAButtonAdvancedListObjectEntry, which spawns using the referenced entry's
				// own prefab name.
				entry = new QUALARAButtonAdvancedListObjectEntry()
				{
					elementEntry = me,
				};
				if (entry == null || me.Get<JsonToMonoEntry>() == null)
				{
					continue;
				}

				objRef = entry.SpawnOrStubPrefab(me.Get<JsonToMonoEntry>().GetPrefabName());
			}

			listComponent.AddListElement(objRef);
		}
	}
}
