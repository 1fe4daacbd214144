/*
 * Plays named music playlists through one AudioSource, with fade-in and fade-out driven by a small
 * state machine that Update advances. Start loads the playlists from JsonManager, keyed by
 * lowercased display name, and queues the first default one. The static Play, Stop, Pause and Mute
 * calls go through the singleton instance. Play and Stop only set nextState and a pending playlist
 * and clip. Update then runs the switch: ExitState for the old state, a timer reset, a capture of
 * the starting volume, and EnterState for the new one. Mute and the maximum volume are static and
 * saved in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// DO NOT dynamically create more than 1 of these.

[AddComponentMenu("")] // Hide from "Add Component" menu.
[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour
{
    // User-tweakable settings:

    public float fadeTime = 1.0f; // The time it takes music to fade in, or to fade out.
                                  // This is overriden by the parameter passed to "Stop".
                                  
	#region JSON-interface:
    private Dictionary< string, MusicPlaylistEntry > playlists = new Dictionary< string, MusicPlaylistEntry >();
    #endregion
    
    // StateMachine variables
    private MusicPlaylistEntry activePlaylist;
    /// <summary>
    /// Clip now loaded in the source. PlayPlaylist drops it from a refilled pool, so the same clip
    /// is not picked twice in a row.
    /// </summary>
    private MusicPlaylistClip activePlaylistClip;
    
    /// <summary>
    /// Pending selection set by PlayPlaylist. EnterState(FadingIn) moves it to the active fields
    /// and clears it.
    /// </summary>
    private MusicPlaylistEntry nextPlaylist;
    private MusicPlaylistClip nextPlaylistClip;
    
    private AudioSource audioSource;
    /// <summary>
    /// Source volume when the current state began. FadingOut scales this value down to zero.
    /// </summary>
    private float stateStartingVolume;
    private float stateTimer;
    private MusicManagerState state;
    /// <summary>
    /// Requested state. Update applies it on the next frame when it differs from state; setting it
    /// equal to state does nothing.
    /// </summary>
    private MusicManagerState nextState;
    private bool isPaused = false;
    /// <summary>
    /// A negative value means fadeTime is used. It is cleared when FadingIn exits, or when
    /// FadingOut exits with nothing queued, so a fade-out that leads into a queued playlist keeps
    /// the same duration for the fade-in.
    /// </summary>
    private float overrideFadeTime = -1.0f;
    
    private static bool _isMutedPlayerPrefLoaded = false;
    private static bool _isMuted = false;
    /// <summary>
    /// Clip volume times MaxVolume, e.g. 0.8 * 0.75 = 0.6. It is the fade-in ceiling and the level
    /// restored on unmute.
    /// </summary>
    private float targetVolume;

	public static MusicManager instance {
		get { return Singleton< MusicManager >.instance; }
	}
	
    public MusicManagerState GetState()
    {
        return this.state;
    }

    private static float _maxVolume = -1.0f;
    
	/// <summary>
	/// Read from PlayerPrefs once per process; a missing key reads as 0, which means not muted.
	/// </summary>
	public static bool isMuted {
		get { 
            if ( !_isMutedPlayerPrefLoaded )
            {
                _isMuted = PlayerPrefs.GetInt( "Music isMuted" ) == 1 ? true : false;
                _isMutedPlayerPrefLoaded = true;
            }
		    
            return _isMuted;
        }
		private set { 
		    _isMuted = value;
		    PlayerPrefs.SetInt( "Music isMuted", _isMuted ? 1 : 0 );
        }
	}
	
	
	/// <summary>
	/// -1 marks "not loaded yet", and the default is 0.75. The setter clamps, so 1.4 is stored as
	/// 1.0. It then lowers a louder source, or sets the source directly while Playing (0 when
	/// muted). Fades keep the targetVolume that was computed earlier.
	/// </summary>
	public static float MaxVolume {
		get {
            if ( _maxVolume == -1.0f )
            {
                _maxVolume = PlayerPrefs.GetFloat( "Music Volume", 0.75f );
            }
		    
            return _maxVolume;
        }
		set { 
            _maxVolume = Mathf.Clamp01( value ); 
            if ( instance != null && instance.audioSource != null )
            {
                if ( instance.audioSource.volume > _maxVolume ||
                     instance.GetState() == MusicManagerState.Playing ) // playing clip was changed.
                {
                    instance.audioSource.volume = isMuted ? 0.0f : _maxVolume;
                }
		    }
            PlayerPrefs.SetFloat( "Music Volume", _maxVolume ); 
        }
	}
    
    
	public static void Play( string name )
	{
        Play( name, -1.0f );
    }
    
	/// <summary>
	/// A negative fadeInTime means fadeTime is used; names are matched case-insensitively in _Play.
	/// </summary>
	public static void Play( string name, float fadeInTime )
	{
        if ( instance != null )
        {
            instance._Play( name, fadeInTime );
        }
        else
        {
            GeneratedPlugin.DebugLog( "you need a music manager to play music" );
            return;
        }
    }
    
    public static void Stop( float fadeOutTime )
	{
        if ( instance != null )
            instance._Stop( fadeOutTime );
    }
    
    public static void Pause( bool pause )
    {
        if ( instance != null )
            instance._Pause( pause );
    }
    
    /// <summary>
    /// The unmute check reads isMuted before the assignment, so it must come first; it restores
    /// targetVolume only while Playing. During fades, the zero ceiling in Update keeps the sound
    /// silent.
    /// </summary>
    public static void Mute( bool mute )
    {
        if ( isMuted && !mute && instance.GetState() == MusicManagerState.Playing )
            instance.audioSource.volume = instance.targetVolume;
        
        isMuted = mute;
        
        if ( isMuted )
        {
            if ( instance.audioSource.volume > 0 ||
                 instance.GetState() == MusicManagerState.Playing ) // playing clip was changed.
            {
                instance.audioSource.volume = 0.0f;
            }
        }
    }
    
    public void Start()
    {
        #region JSON-interface:
        // Two display names that differ only in case make Add throw, because the keys are
        // lowercased.
        var dic = JsonManager.ManagedEntriesDictionary[ typeof( MusicPlaylistEntry ) ];
        
        var foundDefaultPlaylist = false;
        MusicPlaylistEntry defaultPlaylistEntry = null;

        foreach ( var eP in dic )
        {
            var e = eP.Value as MusicPlaylistEntry;
            this.playlists.Add( e.displayName.ToLower(), e );
            // Only the first entry marked isDefault, in enumeration order, is used.
            if ( !foundDefaultPlaylist && e.isDefault )
            {
                defaultPlaylistEntry = e;
                foundDefaultPlaylist = true;
            }
        }
        #endregion
        
        this.audioSource = this.GetComponent< AudioSource >();
        if ( this.audioSource == null )
        {
            GeneratedPlugin.DebugLogError("Music Manager object must have an Audio Source component attached, you should add one now!");
            this.audioSource = this.gameObject.AddComponent< AudioSource >();
        }
        
        // AudioListener.volume does not affect this source; only MaxVolume and mute control the
        // music level.
        this.audioSource.ignoreListenerVolume = true;
        this.audioSource.volume = MaxVolume;
        
        if ( foundDefaultPlaylist )
        {
            // This only queues the playlist; the first Update performs the state change.
            this.PlayPlaylist( defaultPlaylistEntry, -1.0f );
        }
    }
    
    /// <summary>
    /// Runs after state has been updated. Idling starts a fade-in when a playlist was queued behind
    /// a fade-out. FadingIn loads the clip and starts it from silence.
    /// </summary>
    private void EnterState()
    {
        switch( this.state )
        {
            case MusicManagerState.Idling:
            {
                if ( this.nextPlaylist != null )
                {
                    this.nextState = MusicManagerState.FadingIn;
                    this.targetVolume = this.nextPlaylistClip.volume * MaxVolume;
                }
                break;
            }
            case MusicManagerState.FadingIn:
            {
                this.audioSource.volume = 0.0f;
                this.audioSource.loop = this.nextPlaylistClip.loop;
                this.audioSource.clip = this.nextPlaylistClip.audioClip.Get< AudioClip >();
                if ( this.audioSource.clip == null )
                {
                    // Setting both fields stops Update from seeing a transition, so the manager
                    // stays idle when the clip asset resolves to null.
                    this.state = this.nextState = MusicManagerState.Idling;
                    break;
                }
                this.audioSource.Play();
                
                this.activePlaylist = this.nextPlaylist;
                this.activePlaylistClip = this.nextPlaylistClip;
                this.nextPlaylist = null;
                this.nextPlaylistClip = null;
                
                break;
            }
            case MusicManagerState.FadingOut:
            {
                break;
            }
            case MusicManagerState.Playing:
            {            
                break;    
            }
        }
    }
    
    private void ExitState()
    {
        switch( this.state )
        {
            case MusicManagerState.FadingIn:
            {
                this.overrideFadeTime = -1.0f;
                break;
            }
            case MusicManagerState.FadingOut:
            {
                // Stopping at zero volume means the next clip always starts from silence.
                this.audioSource.volume = 0.0f;
                this.audioSource.Stop();
                if ( this.nextPlaylist == null )
                    this.overrideFadeTime = -1.0f;
                break;
            }
            case MusicManagerState.Playing:
            {            
                break;    
            }
        }
    }
    
    /// <summary>
    /// On a transition frame the timer stays at 0, so each fade starts at curValue 0. State changes
    /// still happen while paused; only the timer and the per-state work stop.
    /// </summary>
    public void Update()
    {
        if ( this.state != this.nextState )
        {
            this.ExitState();
            this.state = this.nextState;
            this.stateTimer = 0.0f;
            this.stateStartingVolume = this.audioSource.volume;
            this.EnterState();
        }
        else
        {
            if ( this.isPaused )
                return; // don't update anything while we're paused.
            this.stateTimer += Time.deltaTime;
        }
        
        // Fraction of the fade completed. With fadeTime 1.0 and stateTimer 0.25 it is 0.25, so a
        // fade-in toward 0.6 sets the volume to 0.15.
        var curValue = this.stateTimer / ( this.overrideFadeTime >= 0.0f ? this.overrideFadeTime : this.fadeTime );
        
        switch( this.state )
        {
            case MusicManagerState.FadingIn:
            {
                this.audioSource.volume = Mathf.Clamp( this.targetVolume * curValue, 0.0f, ( isMuted ? 0.0f : this.targetVolume ) );
                if ( this.stateTimer >= ( this.overrideFadeTime >= 0.0f ? this.overrideFadeTime : this.fadeTime ) )
                {
                    this.nextState = MusicManagerState.Playing;
                    break;
                }
                break;
            }
            case MusicManagerState.FadingOut:
            {
                // Counts down from stateStartingVolume: a start of 0.6 at 0.25 of the fade gives
                // 0.45.
                curValue = 1.0f - curValue;
                this.audioSource.volume = Mathf.Clamp( this.stateStartingVolume * curValue, 0.0f, ( isMuted ? 0.0f : targetVolume  ) );
                if ( this.stateTimer >= ( this.overrideFadeTime >= 0.0f ? this.overrideFadeTime : this.fadeTime ) )
                {
                    this.nextState = MusicManagerState.Idling;
                    break;
                }
            break;
            }
            case MusicManagerState.Playing:
            {
                // A paused source also reports not playing, which is why the paused early return
                // above matters. After a non-looping clip ends, PlayPlaylist normally replaces
                // Idling with FadingIn for the next clip. Idling stays only when that playlist is
                // rejected.
                if ( !this.audioSource.isPlaying )
                {
                    this.nextState = MusicManagerState.Idling;
                    this.PlayPlaylist( this.activePlaylist );
                }
                break;    
            }
        }
    }
    
    /// <summary>
    /// Does nothing while idle. It clears both the active and pending selections so nothing
    /// resumes; a paused manager skips the fade and goes straight to Idling.
    /// </summary>
    private void _Stop( float fadeOutTime )
    {
        if ( this.state != MusicManagerState.Idling )
        {
            this.overrideFadeTime = fadeOutTime;
            
            this.activePlaylist = null;
            this.activePlaylistClip = null;            
            this.nextPlaylist = null;
            this.nextPlaylistClip = null;
            
            if ( this.isPaused )
            {
                this.nextState = MusicManagerState.Idling;
                this.isPaused = false;
            }
            else
            {
                this.nextState = MusicManagerState.FadingOut;
            }
        }
    }
    
    private void _Pause( bool pause )
    {
        if ( this.state != MusicManagerState.Idling )
        {
            this.isPaused = pause;
            
            if ( this.isPaused )
            {
                this.audioSource.Pause();
            }
            else
            {
                this.audioSource.Play();
            }
        }
    }

	/// <summary>
	/// Unknown names are ignored. Asking for the active playlist again does not restart it.
	/// </summary>
	private void _Play( string playlistName, float fadeInTime )
	{       
        playlistName = playlistName.ToLower();
        
        MusicPlaylistEntry playlist = null;
        if ( !this.playlists.TryGetValue( playlistName, out playlist ) )
        {
            return;
        }
        
        if ( playlist != this.activePlaylist )
        {
            this.PlayPlaylist( playlist, fadeInTime );
	    }
    }
    
    private void PlayPlaylist( MusicPlaylistEntry playlist )
    {    
        this.PlayPlaylist( playlist, -1.0f );
    }
    
    /// <summary>
    /// Ignores playlists with id below 1 or with no clips. When the pool is empty it refills it;
    /// for the active playlist with clips A, B and C after playing C, the pool becomes A and B.
    /// Shuffle picks at random, otherwise the first clip is taken, and the chosen clip leaves the
    /// pool.
    /// </summary>
    private void PlayPlaylist( MusicPlaylistEntry playlist, float fadeInTime )
    {        
        if ( playlist.id < 1 || playlist.audioClips == null || playlist.audioClips.Length == 0 )
        {
            return;
            
        }
        this.overrideFadeTime = fadeInTime;
        
        if ( playlist.unplayedClips.Count == 0 )
        {
            playlist.unplayedClips.AddRange( playlist.audioClips );
            if ( playlist == this.activePlaylist && playlist.unplayedClips.Count > 1 )
            {
                playlist.unplayedClips.Remove(this.activePlaylistClip);
            }
        }
        
        MusicPlaylistClip clip = playlist.unplayedClips[0];
        if ( playlist.shuffle )
        {
            clip = playlist.unplayedClips[UnityEngine.Random.Range(0, playlist.unplayedClips.Count)];
        }
        playlist.unplayedClips.Remove(clip);
        
        this.nextPlaylist = playlist;
        this.nextPlaylistClip = clip;
        
        // Switching to another playlist while sound is active fades out first, and
        // EnterState(Idling) then starts the fade-in. Otherwise the fade-in starts directly.
        if (this.nextPlaylist != this.activePlaylist && this.state != MusicManagerState.Idling )
        {
            this.nextState = MusicManagerState.FadingOut;
        }
        else
        {
            this.nextState = MusicManagerState.FadingIn;
            this.targetVolume = clip.volume * MaxVolume;
        }
    }
}
