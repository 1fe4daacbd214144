/*
 * Base debug menu. On spawn it fills a pooled list with one block of build and device info,
 * followed by buttons that toggle the log console, delete all player prefs, disable the floating
 * debug button and disable the QUALARA camera. Subclasses can override InitList to change the
 * list; an override that calls the base version keeps these defaults. Opening the console spawns
 * it at the hierarchy root, then despawns this menu and toggles the floating button through
 * DebugMenuSpawner.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public abstract class DebugMenuBase : PoolObject
{
	private const string commonDefaultDebugMenuInfoElement = "DebugMenuInfoElement";

	public QUALARAList list;

	/// <summary>
	/// Reference to the spawned console; its null parameters mean the console was never spawned.
	/// </summary>
	private PoolRef debugConsole;

	public void AddInfoEntry(string info)
	{
		string text = (string)GlobalOptions.instance.defaultDebugMenuInfoElement;
		if (string.IsNullOrEmpty(text))
		{
			text = "DebugMenuInfoElement";
		}
		// The row prefab name comes from DebugMenuInfoElementEntry, and the entry is spawned or
		// stubbed before being appended to the list.
		DebugMenuInfoElementEntry debugMenuInfoElementEntry = new DebugMenuInfoElementEntry();
		debugMenuInfoElementEntry.textString = info;
		PoolRef poolRef = debugMenuInfoElementEntry.SpawnOrStubPrefab();
		this.list.AddListElement(poolRef);
	}

	public void AddButtonEntry(string buttonName, QUALARACallback buttonCallback)
	{
		// The callback is attached to the row's button when that row spawns.
		PoolRef poolRef = DebugMenuOneButtonElement.SpawnOrStubPrefab(buttonName, buttonCallback);
		this.list.AddListElement(poolRef);
	}

	public override void OnSpawn()
	{
		this.InitList();
	}

	public virtual void InitList()
	{
		// The first line joins display name, bundle version and Android bundle version code with
		// spaces; every later fact goes on its own line after "\n".
		string text = GeneratedBuildData.build.displayName + " " + GeneratedBuildData.build.bundleVersion;
		text += " " + GeneratedBuildData.build.AndroidBundleVersionCode;
		string text2 = text;
		text2 = text2 + "\nBuild Mode " + GeneratedBuildData.instance.type;
		text2 = text2 + "\nPlayerIO Build Mode " + GeneratedBuildData.instance.playerIOType;
		text2 = text2 + "\nUse Development Server " + GlobalDebugOptions.instance.DEBUG_USE_DEVELOPMENT_SERVER;
		text2 = text2 + "\nSource Version " + GeneratedBuildData.instance.sourceVersion;
		text2 = text2 + "\nBuild Version " + BuildVersion.version;
		text2 += "\nServer Version 14";
		text2 = text2 + "\nLanguage: " + Application.systemLanguage;
		text2 = text2 + "\nQuality Level: " + QualitySettings.GetQualityLevel();
		this.AddInfoEntry(text2);
		this.AddButtonEntry("Toggle Console", new QUALARACallback(this.ToggleConsoleCallback));
		this.AddButtonEntry("Delete Player Prefs", delegate
		{
			// Removes every stored preference key, then logs a confirmation.
			PlayerPrefs.DeleteAll();
			GeneratedPlugin.DebugLog("Deleted all player prefs!");
		});
		this.AddButtonEntry("Disable Debug Menu", new QUALARACallback(this.DisableDebugMenuCallback));
		this.AddButtonEntry("Disable QUALARA Camera", new QUALARACallback(this.DisableQUALARACameraCallback));
	}

	private void DisableDebugMenuCallback()
	{
		// Searches the scene for the floating button and deactivates its object; nothing here
		// reactivates it.
		DebugMenuButton debugMenuButton = (DebugMenuButton)Util.FindExpensivelyObjectOfType(typeof(DebugMenuButton));
		debugMenuButton.gameObject.SetActive(false);
	}

	private void DisableQUALARACameraCallback()
	{
		QUALARASystem.instance.camera.enabled = false;
	}

	/// <summary>
	/// Three cases: a first open spawns the console at the hierarchy root, and a later open
	/// respawns it. Either open also despawns this menu and toggles the floating button. If the
	/// console is already live, it is despawned and the menu stays open.
	/// </summary>
	private void ToggleConsoleCallback()
	{
		if (this.debugConsole.parameters == null)
		{
			this.debugConsole = PoolObject.Spawn((AssetManagerRefStruct)"DebugConsole", Vector3.zero, Quaternion.identity, base.transform.root);
			base.Despawn();
			DebugMenuSpawner.ToggleButton();
		}
		else if (this.debugConsole.gameObject == null)
		{
			this.debugConsole.Respawn();
			base.Despawn();
			DebugMenuSpawner.ToggleButton();
		}
		else
		{
			this.debugConsole.Despawn(false);
		}
	}
}
