/*
 * Keeps at most one persistent progress screen alive through static state that all instances
 * share. Show spawns a screen when none is marked active or the held reference is invalid, then
 * sets its text. Hide only flags a deferred kill, which the live instance carries out in its next
 * PoolLateUpdate. Because Show clears that flag, a Hide followed by Show before that update leaves
 * the screen up.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class BaseScreenProgressIndicator : PoolScreen
{
    public QUALARAText text_progress;

	private static bool isActive = false;
	private static bool delayedKill = false;
	private static PoolRef progressIndicator;

	// ----------------------------------------------------------------------
	public static void ShowUnlocalized(string text)
	{
	}

	// ----------------------------------------------------------------------
	public static void Show(ManagedEntryRefStruct mer)
	{

		if (!isActive || !progressIndicator.isValid)
		{
			//If we're not active, then we were hidden, so let's forcefully make sure this screen is gone..
			progressIndicator.Kill();

			progressIndicator = ScreenStack.SpawnPersistentScreen<ScreenProgressIndicator>();
		}

		ScreenProgressIndicator progress = progressIndicator.gameObject.GetComponent<ScreenProgressIndicator>();
		progress.SetText(mer);

		isActive = true;

		delayedKill = false;

	}

	// ----------------------------------------------------------------------
	public static void Hide()
	{
		// Nothing is despawned here, and a Show that runs before the next PoolLateUpdate cancels
		// this request.
		delayedKill = true;
	}

	// ----------------------------------------------------------------------
	public override void PoolLateUpdate()
	{
		if(delayedKill)
		{
			delayedKill = false;
            if (isActive)
            {
			    ScreenStack.DespawnPersistentScreen<ScreenProgressIndicator>();
			    // Clearing this makes the next Show spawn a fresh screen instead of reusing the
			    // old reference.
			    isActive = false;
            }
		}
	}


    // ======================================================================
    public override void OnScreenSpawn()
    {
    }

    // ======================================================================
    public override void OnDespawn()
    {

    }


	public void SetUnlocalizedText(string text)
	{
	}

    // ======================================================================
    public void SetText(ManagedEntryRefStruct mer)
    {
        if (text_progress != null)
        {
            text_progress.SetText(mer);
        }
    }

}
