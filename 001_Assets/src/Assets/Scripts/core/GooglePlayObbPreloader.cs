using UnityEngine;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.IO;
using Debug = UnityEngine.Debug;

/// <summary>
/// File preloader dedicated to pre-loading OBB files for Android
/// </summary>
[AddComponentMenu("")]
public class GooglePlayObbPreloader : Preloader 
{
	private AsyncOperation asyncUnload;
	
	// Loading order stuff
	enum State
	{
		Startup,
		Unloading,
		Downloading,
		Loading,
		Waiting,
		Done
	}
	
	public static GooglePlayObbPreloader instance
	{
		get { return Singleton<GooglePlayObbPreloader>.instance;}
	}

    private static bool IsObbActive
    {
        get { return GeneratedAndroidSettings.UseObbSplit; }
    }
    
    private State currentState;		// The state of things
    private static bool secondTimeThrough = false;
    private static bool alreadyCheckedObb = false;
    private WWW obbRequest;

    // Content to display on screen
    private AsyncOperation asyncLevelLoad;
    public QUALARAText messageText;
    public QUALARAButton downloadButton;
    public QUALARAText downloadButtonText;
    public QUALARAButton fakeAndroidBackButton; // Android doesn't have buttons, so it could get in the state where a user could hit the back button, and end up at a weird place in the flow. So we handle this ourselves on Android.
    private Dictionary<int, LocalizedStringEntry> localized;

    // HACK to make localization work. These two should not exist, there should be easy ways to do this. These data objects are both loaded with references from project Assets to them, so they won't get unloaded and cause Bad Things(tm)
    // However, these fields do NOT show up in the prefab inspector, even though they're there as serialized fields. Serialization order bug? AHHHHH! I hate this HACK!
    public QUALARASystemOptions hardLinkToAvoidCrash;
    public LocalizedStringDataWrapper localizedStringAssetFile;
    public GlobalLocalizedStringDataWrapper globalLocalizedStringAssetFile;

    public override void Start() 
    {
        // Set self for DontDestoryOnLoad, and then kill things in scene because you suck.
		DontDestroyOnLoad( this );
        Depth depth = new Depth(Depth.DepthEnum.ScreenDepthFar);
        Vector3 pos = this.transform.position;
        pos.z = depth;
        this.transform.position = pos;
        // Other screens and the pool are cleared before the state machine starts; Startup then
        // waits a frame before unloading.
        ScreenStack.KillAll();
        Pool.instance.Destroy();
        
        this.SetState(State.Startup);
        this.asyncLevelLoad = null;
        
        if (hardLinkToAvoidCrash == null || localizedStringAssetFile == null || globalLocalizedStringAssetFile == null)
        {
            GeneratedPlugin.DebugLogError("GooglePlayObbPreloader does not have all references set up correctly. It should have all hard links filled out to avoid crashing on Android.");
        }

        if (downloadButton != null)
        {
            if (downloadButton.ButtonStyle.soundType != QUALARASoundType.Quiet || downloadButton.ButtonStyle.clickSoundEvent != (ManagedEntryRef)0 || downloadButton.ButtonStyle.mouseOverSoundEvent != (ManagedEntryRef)0)
            {
                GeneratedPlugin.DebugLogError("GooglePlayObbPreloader's button does not use a quiet sound type or has sound events! It should be quiet or the game will crash on Android.");
            }
        }

        if (secondTimeThrough)
        {
            Debug.Log("Showing message.");
            this.ShowLoadingMessage();
        }
        else
        {
            Debug.Log("Turning off message.");
            this.TurnOffMessage();
        }
    }

    void OnEnable()
    {
        if (this.downloadButton != null)
        {
            // Handlers are added here and removed in OnDisable, so enabling the object again does
            // not stack duplicate callbacks.
            this.downloadButton.clickCallback += this.ClickDownload;
        }
        
        if (this.fakeAndroidBackButton != null)
        {
            this.fakeAndroidBackButton.clickCallback += this.AndroidBackButton;
        }
    }

    void OnDisable()
    {
        if (this.downloadButton != null)
        {
            this.downloadButton.clickCallback -= this.ClickDownload;
        }
        
        if (this.fakeAndroidBackButton != null)
        {
            this.fakeAndroidBackButton.clickCallback -= this.AndroidBackButton;
        }
    }
	
	// Call this method to deactivate preloader.
	public override void Deactivate()
	{
		// see if the player can deactivate preloader yet
		if (this.currentState == State.Waiting)
		{
			// Calls made before Waiting are ignored, so callers cannot tear down the preloader
			// while the download or level load is still running.
			SetState(State.Done);
		}
	}
    
    void SetState(State next)
    {
        // Re-entering the current state is a no-op, so neither the exit actions nor the entry
        // actions run twice.
        if (this.currentState == next)
        {
            return;
        }
        
        // Exit actions for the old state run before currentState changes; the entry actions below
        // see the new state.
        switch (this.currentState)
        {
            case State.Startup: break;
            case State.Unloading: break;
            case State.Downloading:
                // On a second pass the loading message shown in Start must stay up, so it is only
                // hidden on the first pass.
                if (!secondTimeThrough)
                {
                    this.TurnOffMessage();
                }

                break;
            case State.Loading:
                if (this.fakeAndroidBackButton != null)
                {
                    // Leaving Loading hides the back button, so it cannot be pressed once the main
                    // level is up.
                    this.fakeAndroidBackButton.gameObject.SetActive(false);
                }

                break;
            case State.Waiting: break;
            case State.Done: break;
        }
        
        this.currentState = next;
        
        // Inits of new state
        switch (next)
        {
            case State.Startup: break;
            case State.Unloading:
                GeneratedPlugin.DebugLog("Unloading unused assets...");
                this.asyncUnload = Resources.UnloadUnusedAssets();
                break;
            case State.Downloading: break;
            case State.Loading: break;
            case State.Waiting: break;
            case State.Done:
                // We're done, clean up
                this.localized = null;
                gameObject.SetActive(false);
                // The object is destroyed here, but the static flags stay set for the rest of the
                // process.
                Destroy( gameObject );
                break;
        }
    }
    
    public override void Update() 
    {
        // Always allow back button to exit the game! You can't shoot something you plug into a remote server, dumbski!
        if (Input.GetKey( KeyCode.Escape ))
        {
            Application.Quit();
            return;
        }
        
        switch (this.currentState)
        {
            // Wait a frame or two for stuff to be destroyed in other scnenes
            case State.Startup:
                this.SetState(State.Unloading);
                break;
                
            case State.Unloading:
                // Wait till unload is done, increment counts
                if (this.asyncUnload == null || this.asyncUnload.isDone)
                {
                    GeneratedPlugin.DebugLog("Done unloading unused assets.");
                    SetState(State.Downloading);
                }
                break;
                
            case State.Downloading: 
                // Do our dumb loading thing
                if (!GooglePlayObbPreloader.IsObbActive || this.CheckDownload())
                {
                    this.SetState(State.Loading);
                }
                else
                {
                    this.UpdateDisplay();
                }
                break;
                
            case State.Loading:
                if (this.asyncLevelLoad == null)
                {
                    // The baseGame isn't ready, so load it.
                    if (BaseGame.instance == null)
                    {
                        // The level is loaded additively, and this object is marked
                        // DontDestroyOnLoad, so it survives to poll asyncLevelLoad on later
                        // frames.
                        this.asyncLevelLoad = Util.LoadLevelAdditiveAsync("Main");
                    }
                    else
                    {
                        // The base game IS ready. Probably fired from a secondary timeline point, so restart youself
                        BaseGame.instance.Start();
                        // An existing BaseGame is restarted in place, and the state goes straight
                        // to Waiting without a level load.
                        this.SetState(State.Waiting);
                    }
                }
                else if (this.asyncLevelLoad.isDone) // For real this time, with asyncLevelLoad - wait for it to be done
                {
                    this.SetState(State.Waiting);
                }
                break;
                
            case State.Waiting:
                // This static flag is set on every frame spent in Waiting and outlives this
                // object's Destroy, so the next preloader's Start shows the "loading again"
                // message and its Downloading exit keeps that message visible.
                GooglePlayObbPreloader.secondTimeThrough = true;
                break;
                
            case State.Done: break;
        }
    }
    
    void UpdateDisplay()
    {
        // Without the global string file the display is left as it is.
        if (this.globalLocalizedStringAssetFile == null)
        {
            return;
        }
        
        // Display error if there is one
        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            SetMessage(this.globalLocalizedStringAssetFile.data.ObbPreloader_NonAndroid, null);
        }
        else if (GooglePlayDownloader.GetExpansionFilePath() == null)
        {
            SetMessage(this.globalLocalizedStringAssetFile.data.ObbPreloader_NoExternalStorage, null);
        }
        else if (this.obbRequest == null)
        {
            SetMessage(this.globalLocalizedStringAssetFile.data.ObbPreloader_MustDownload, this.globalLocalizedStringAssetFile.data.ObbPreloader_DownloadButton);
        }
        else if (this.obbRequest.isDone && !String.IsNullOrEmpty(this.obbRequest.error))
        {
            SetMessage(this.globalLocalizedStringAssetFile.data.ObbPreloader_CouldntLoad, this.globalLocalizedStringAssetFile.data.ObbPreloader_Retry);
        }
        else
        {
            this.TurnOffMessage();
        }
    }

    /// Set the message and the download button text
    void SetMessage( ManagedEntryRef mer, ManagedEntryRef buttonText )
    {
        if ( messageText ) 
        {
            messageText.gameObject.SetActive( true );
            this.messageText.SetUnlocalizedText( LookUpString(mer), false );
        }

        // A null buttonText hides both the button and its label; only the message is shown.
        var hasText = buttonText != null;

        if ( downloadButton ) 
            downloadButton.gameObject.SetActive( hasText );

        if ( downloadButtonText ) 
        {
            downloadButtonText.gameObject.SetActive( hasText );
            if ( hasText )
            {
                this.downloadButtonText.SetUnlocalizedText( LookUpString(buttonText), false );
            }
        } 
    }

    private string LookUpString( ManagedEntryRef mer )
    {
        // The id table is built once, on the first lookup, and is cleared on Done. If two entries
        // share an id, the later one wins.
        if (this.localized == null) 
        {
            localized = new Dictionary<int, LocalizedStringEntry>();
            for (int i = 0; i < this.localizedStringAssetFile.data.entries.Length; i++)
            {
                localized[this.localizedStringAssetFile.data.entries[i].id] = this.localizedStringAssetFile.data.entries[i];
            }
        }

        // An id of 0, or an id missing from the table, gives an empty string.
        if ( mer.id != 0 && localized.ContainsKey( mer.id ) ) 
            return localized[ mer.id ].GetLocalizedString();
        return string.Empty;
    }

    /// Check to see if the download is done yet, and return true when it is so we go on to the next step.
    bool CheckDownload()
    {
        // Don't need to talk to internet, already checked it during this session.
        if (GooglePlayObbPreloader.alreadyCheckedObb == true)
        {
            // Once one preloader has loaded the OBB, later instances skip the request entirely.
            return true;
        }

        // Check to see if we're ready to load the cached file - this should be fast unless something is fucked? IDK when network is accessible yet, so wait to query it
        if (this.obbRequest == null)
        {
            // The path stays null while the expansion file path is unavailable, so the request is
            // retried on each Downloading frame until it is found.
            var path = this.GetObbPathWhenReady();
            if (path != null)
            {
                this.obbRequest = WWW.LoadFromCacheOrDownload("file://" + path, 0);
            }
        }

        // Download stuff
        if (this.obbRequest != null && this.obbRequest.isDone)
        {
            if (!String.IsNullOrEmpty(this.obbRequest.error))
            {
                GeneratedPlugin.DebugLogError("Error getting obb file: " + this.obbRequest.error);
            }
            else
            {
                // Only a successful request is dropped here. A failed one is kept so UpdateDisplay
                // can show the retry text, and ClickDownload disposes it before a new attempt.
                this.obbRequest = null;
                alreadyCheckedObb = true;
                return true;
            }
        }

        // Indicates we should retry the download stuff!
        return false;
    }
    
    string GetObbPathWhenReady()
    {
        string path = null;
        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        // We need to download some stuff
        if (expPath != null)
        {
            path = GooglePlayDownloader.GetMainOBBPath(expPath);
        }

        return path;
    }

    void ShowLoadingMessage()
    {
        this.SetMessage(GlobalLocalizedStringData.instance.ObbPreloader_LoadingAgain, null);
    }

    void TurnOffMessage()
    {
        if ( messageText != null )
            messageText.gameObject.SetActive( false );
        if ( downloadButton != null )
            downloadButton.gameObject.SetActive( false );
        if ( downloadButtonText != null )
            downloadButtonText.gameObject.SetActive( false );
    }
    
    void ClickDownload()
    {
        // Drop a failed request so the next check starts a fresh one
        if (this.obbRequest != null && this.obbRequest.isDone && !String.IsNullOrEmpty(this.obbRequest.error))
        {
            this.obbRequest.Dispose();
            this.obbRequest = null;
        }

        GooglePlayDownloader.FetchOBB();
    }

    /// Android doesn't have a back button, but it can be pressed from within the game, and we can't let someone hit it from the DLC origin screen, because weird shit breaks
    void AndroidBackButton()
    {
        System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
        // This ends the process at once, without the normal quit path that Application.Quit takes.
        currentProcess.Kill();
    }
}
