/*
 * Keeps one global navigation state for UI screens: a current screen, persistent screens shown
 * alongside it, and a back stack of screen names. Screens are spawned from the pool by their
 * type's ToString() name, and that same string is how the back stack and the persistent list are
 * matched. ChangeScreen records the outgoing screen when allowed and spawns the new one.
 * BackButtonClicked lets screens intercept the press before popping the stack, and Reset or
 * ResetToState rebuild everything from a list of types or a stored UI state entry.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScreenStack
{
	public static event System.Action UpdateBackButton;

	private static 		 List<string>	backButtonData 			= new List<string>();
	private static PoolRef				curScreen;
	private static List<PoolRef>		persistentScreens		= new List<PoolRef>();
	/// <summary>
	/// Whether the current screen is pushed onto the back stack when ChangeScreen leaves it; Reset
	/// clears it so the screen being replaced is not recorded.
	/// </summary>
	private static bool					canGoBackToCurScreen	= true;


	// ======================================================================
	public static void ResetToState(ManagedEntryRef state)
	{
		var entriesDicTmp = JsonManager.ManagedEntriesDictionary[typeof(UIStateEntry)];
		ManagedEntry tempEntry = null;
		
		// An unknown state id is ignored, leaving the current stack and screens as they are.
		if (!entriesDicTmp.TryGetValue(state.id, out tempEntry))
		{
			return;
		}
		UIStateEntry tempStateEntry = tempEntry as UIStateEntry;

		// Asset refs resolve to the PoolScreen component types on their prefabs; refs that don't
		// resolve are dropped, so the stack may be shorter than the stored array.
		var tempBackstack = PutAssetManagerRefTypesIntoList(tempStateEntry.backStack);

		var tempPersistentScreens = PutAssetManagerRefTypesIntoList(tempStateEntry.persistentScreens);

		var tempScreen = GetTypeFromAssetManagerRef(tempStateEntry.screen);

		Reset(tempBackstack, tempScreen, tempPersistentScreens);
	}

	// ======================================================================
	public static void Reset(List<System.Type> initialStack = null, System.Type screen = null, List<System.Type> newPersistentScreens = null)
	{
		// clean up
		backButtonData.Clear();
		if (initialStack != null)
		{
			for (int i = 0; i < initialStack.Count; ++i)
			{
				// initialStack is stored bottom-first, so its last element is the first screen
				// reached by Back.
				backButtonData.Add(initialStack[i].ToString());
			}
		}

		curScreen.Despawn(false);
		canGoBackToCurScreen = false;

		// clean up persistent screens
		if (newPersistentScreens != null)
		{
			newPersistentScreens = new List<System.Type>(newPersistentScreens); // we don't wanna fuck up the original list
		}
		// An existing persistent screen survives only if its name is in the new list, and
		// survivors are removed from the copy, so what remains afterwards still needs spawning;
		// e.g. old [A,B] and new [B,C] despawns A, keeps B and spawns C.
		for (int i = 0; i < persistentScreens.Count; ++i)
		{
			PoolRef pr = persistentScreens[i];
			bool hasScreen = false;
			if (newPersistentScreens != null)
			{
				for (int j = 0; j < newPersistentScreens.Count; ++j)
				{
					if (pr.parameters.assetName.name == newPersistentScreens[j].ToString())
					{
						hasScreen = true;
						newPersistentScreens.RemoveAt(j); // if we're going to survive this round, then we won't need to respawn it
						break;
					}
				}
			}
			if (!hasScreen)
			{
				pr.Despawn(false);
				persistentScreens.RemoveAt(i);
				// Step back after RemoveAt so the element shifted into slot i is not skipped.
				--i;
			}
		}
		// spawn any new persistent screens
		if (newPersistentScreens != null)
		{
			for (int i = 0; i < newPersistentScreens.Count; ++i)
			{
				SpawnPersistentScreen(newPersistentScreens[i]);
			}
		}

		// With no screen given, the old current screen stays despawned and nothing replaces it.
		if (screen != null)
		{
			// force screen change
			ChangeScreen(screen, true, true);
		}
	}

	// ======================================================================
	public static PoolRef SpawnPersistentScreen<T>()
	{
		return SpawnPersistentScreen(typeof(T));
	}

	// ======================================================================
	private static PoolRef SpawnPersistentScreen(System.Type type)
	{
		// Returns the existing instance if a screen with this name is already persistent, so
		// repeated calls don't spawn duplicates.
		string name = type.ToString();
		for (int i = 0; i < persistentScreens.Count; ++i)
		{
			PoolRef pr = persistentScreens[i];
			if (pr.parameters.assetName.name == name)
			{
				return pr;
			}
		}

		PoolRef ret = PoolObject.Spawn(name);
		persistentScreens.Add(ret);

		return ret;
	}

	// ======================================================================
	public static void DespawnPersistentScreen<T>()
	{
		CleanupPersistentScreen(typeof(T), delegate(PoolRef pr)
		{
			pr.Despawn(false);
		});
	}

	// ======================================================================
	public static void KillPersistentScreen<T>()
	{
		CleanupPersistentScreen(typeof(T), delegate(PoolRef pr)
		{
			pr.Kill();
		});
	}

	// ======================================================================
	private static void CleanupPersistentScreen(System.Type type, System.Action<PoolRef> cleanupAction)
	{
		List<PoolRef> screensToRemove = new List<PoolRef>();

		string name = type.ToString();
		for (int i = 0; i < persistentScreens.Count; ++i)
		{
			PoolRef pr = persistentScreens[i];
			if (pr.parameters.assetName.name == name)
			{
				if (cleanupAction != null)
				{
					cleanupAction(pr);
				}
				screensToRemove.Add(pr);
				// Only the first persistent screen with this name is cleaned up and removed.
				break;
			}
		}

		foreach (var pr in screensToRemove)
		{
			persistentScreens.Remove(pr);
		}
	}

	// ======================================================================
	public static void KillAll()
	{
		KillAllPersistentScreens();
		KillCurrentScreen();
	}

	// ======================================================================
	public static void KillAllPersistentScreens()
	{
		CleanupAllPersistentScreens(delegate(PoolRef pr)
		{
			pr.Kill();
		});
	}

	// ======================================================================
	private static void CleanupAllPersistentScreens(System.Action<PoolRef> cleanupAction)
	{
		for (int i = 0; i < persistentScreens.Count; ++i)
		{
			PoolRef pr = persistentScreens[i];
			if (cleanupAction != null)
			{
				cleanupAction(pr);
			}
		}

		persistentScreens.Clear();
	}

	// ======================================================================
	private static void KillCurrentScreen()
	{
		curScreen.Kill();
	}

	// ======================================================================
	public static void ChangeScreen<T>(bool canGoBackTo = true, bool waitForTransition = true, bool addToBackStack = true, bool dontCache = false)
	{
		// canGoBackTo and addToBackStack collapse into one flag: the new screen is pushed onto the
		// back stack when later left only if both are true.
		ChangeScreen(typeof(T), canGoBackTo && addToBackStack, waitForTransition);
	}

	// ======================================================================
	private static void ChangeScreen(System.Type type, bool canGoBackTo = true, bool waitForTransition = true)
	{
		string newScreen = type.ToString();
		// Asking for the screen that is already showing and still valid is a no-op, with no push,
		// respawn or event.
		if (curScreen.parameters != null &&
			curScreen.isValid &&
			(string)curScreen.parameters.assetName == newScreen)
		{
			return;
		}

		PoolObject currentScreenPoolObj = curScreen.GetPoolObject<PoolObject>();
		// With a transition, the new screen spawns from the old screen's despawn callback, so it
		// appears only after the old one finishes leaving.
		if (currentScreenPoolObj != null && waitForTransition)
		{
			currentScreenPoolObj.DespawnCallback = delegate()
			{
				SpawnNewScreen(newScreen);
			};
		}

		if (curScreen.parameters != null && canGoBackToCurScreen)
		{
			// Remove then Add moves the name to the top instead of adding a second copy; e.g.
			// stack [A,B] when leaving A becomes [B,A].
			backButtonData.Remove((string)curScreen.parameters.assetName);
			backButtonData.Add((string)curScreen.parameters.assetName);
		}

		curScreen.Despawn(false);

		// Without a pooled old screen, or when not waiting, the new screen spawns immediately.
		if (currentScreenPoolObj == null || !waitForTransition)
		{
			SpawnNewScreen(newScreen);
		}

		// The flag recorded now applies to the screen being entered, not the one just left.
		canGoBackToCurScreen = canGoBackTo;

		if (UpdateBackButton != null)
		{
			UpdateBackButton();
		}
	}

	// ======================================================================
	private static void SpawnNewScreen(string newScreen)
	{
		curScreen = PoolObject.Spawn(newScreen);
	}

	// ======================================================================
	public static bool CanGoBack()
	{
		return (backButtonData.Count > 0);
	}

	// ======================================================================
	public static void BackButtonClicked()
	{
		// if the curScreen that has been despawned then don't try to go back
		if (curScreen.gameObject == null)
		{
			return;
		}

		// give the current and persistent screens a chance to override the back button
		PoolScreen curPoolScreen = ((PoolScreen)curScreen.gameObject.GetComponent<PoolScreen>());
		// The current screen is asked first, then each persistent screen in list order; the first
		// that returns true consumes the press.
		if (curPoolScreen.HandledBackButtonClick())
		{
			return; // they did! we're done
		}
		for (int i = 0; i < persistentScreens.Count; ++i)
		{
			PoolScreen persistentScreen = ((PoolScreen)persistentScreens[i].gameObject.GetComponent<PoolScreen>());
			if (persistentScreen != null)
			{
				if (persistentScreen.HandledBackButtonClick())
				{
					return;
				}
			}
		}

		// if we have nowhere to go back to then don't go back
		if (backButtonData.Count <= 0)
		{
			return;
		}

		// Store away the current screen in case the new screen doesn't despawn itself and won't overwrite the var.
		PoolRef temp = curScreen;

		// Pop the top name; canGoBackToCurScreen becomes true, so leaving the restored screen
		// through ChangeScreen pushes it back again.
		string newScreen = backButtonData[backButtonData.Count - 1];
		backButtonData.RemoveAt(backButtonData.Count - 1);
		curScreen = PoolObject.Spawn(newScreen);
		canGoBackToCurScreen = true;
		if (UpdateBackButton != null)
		{
			UpdateBackButton();
		}

		temp.Despawn(false);
	}

	// ======================================================================
	static System.Collections.Generic.List<System.Type> PutAssetManagerRefTypesIntoList(AssetManagerRef[] refArray)
	{
		var ret = new System.Collections.Generic.List<System.Type>();

		for (int i = 0; i < refArray.Length; ++i)
		{
			var screenTypeTmp = GetTypeFromAssetManagerRef(refArray[i]);
			// Refs that fail to resolve come back null and are skipped, as is typeof(object).
			if (screenTypeTmp != null && screenTypeTmp != typeof(object))
			{
				ret.Add(screenTypeTmp);
			}
		}

		return ret;
	}

	static System.Type GetTypeFromAssetManagerRef(AssetManagerRef amRef)
	{
		var goTmp = AssetManager.GetAsset<GameObject>(amRef, true);
		if (goTmp != null)
		{
			//The GameObject goTmp.name may not be the same as its component type name
			PoolScreen poolScreenComponent = (PoolScreen)goTmp.GetComponent<PoolScreen>();

			if (poolScreenComponent != null)
			{
				// Returns the component's runtime type, which may be a PoolScreen subclass; null
				// results when the asset can't be loaded or has no PoolScreen.
				return poolScreenComponent.GetType();
			}
		}

		return null;
	}
}
