/*
 * Waits until a PreseedManager exists and reports itself preseeded. In non-release builds, and
 * only if no debug menu or debug button exists yet, it then keeps its root across scene loads and
 * spawns the floating debug-menu button. ToggleButton lets the console and the menu hide or
 * re-show that button through the singleton.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("")]
public class DebugMenuSpawner : MonoBehaviour
{
	/// <summary>
	/// Static, so every caller of ToggleButton works on the same button; null parameters mean it
	/// was never spawned.
	/// </summary>
	private static PoolRef debugMenuButtonRef;

	[RequireType(typeof(GameObject))]
	public AssetManagerRef overrideButtonPrefab = (AssetManagerRef)string.Empty;

	public static DebugMenuSpawner instance
	{
		get
		{
			return Singleton<DebugMenuSpawner>.instance;
		}
	}

	public static void ToggleButton()
	{
		DebugMenuSpawner.instance.ToggleDebugMenuButton();
	}

	/// <summary>
	/// Coroutine that polls once per frame until preseeding is done.
	/// </summary>
	public IEnumerator Start()
	{
		while (PreseedManager.instance == null)
		{
			yield return 0;
		}
		while (!PreseedManager.instance.IsPreseeded())
		{
			yield return 0;
		}
		if (GeneratedBuildData.instance.type == BuildMode.release)
		{
			yield break;
		}
		if (DebugMenu.instance != null)
		{
			yield break;
		}
		if (DebugMenuButton.instance != null)
		{
			yield break;
		}
		// Applied to the root so the spawner and the button spawned under it outlive scene
		// changes.
		UnityEngine.Object.DontDestroyOnLoad(base.transform.root);
		this.ToggleDebugMenuButton();
		yield break;
	}

	private string GetButtonPrefabName()
	{
		// A non-empty override name replaces the default prefab.
		if (this.overrideButtonPrefab.name != string.Empty)
		{
			return this.overrideButtonPrefab.name;
		}
		return "DebugMenuButton";
	}

	/// <summary>
	/// Three cases: never spawned means spawn under this transform; a reference whose object is
	/// gone means respawn; a live object means despawn.
	/// </summary>
	private void ToggleDebugMenuButton()
	{
		if (DebugMenuSpawner.debugMenuButtonRef.parameters == null)
		{
			DebugMenuSpawner.debugMenuButtonRef = PoolObject.Spawn((AssetManagerRefStruct)this.GetButtonPrefabName(), base.transform.position, Quaternion.identity, base.transform);
		}
		else if (DebugMenuSpawner.debugMenuButtonRef.gameObject == null)
		{
			DebugMenuSpawner.debugMenuButtonRef.Respawn();
		}
		else
		{
			DebugMenuSpawner.debugMenuButtonRef.Despawn(false);
		}
	}
}
