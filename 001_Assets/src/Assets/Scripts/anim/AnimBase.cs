/*
 * Plays legacy Animation clips on objectToAnimate and uses frame countdown timers, not animation
 * events, to tell when a clip has looped or finished. Start builds a name-to-state map that the
 * play methods index, so each clip name they use must be on the Animation component when Start
 * runs. The LoopAnim methods keep a clip cycling and set the actor's iLocoLooped flag once per
 * cycle. The PlaySingleLoco methods play a clip once and report when its time is up. The ThenPlay
 * methods chain these into a sequence through the shared numLocoAnims, LocoCounter, LocoTimer and
 * bStopped fields, so only one step runs at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimBase : MonoBehaviour 
{
	public GameObject           objectToAnimate;
    /// <summary>
    /// Seconds left in the current clip at its current speed. It is set to length / speed when a
    /// clip starts and reduced by dT on each frame the clip plays.
    /// </summary>
    protected float             LocoTimer          = 0.0f;
	/// <summary>
	/// Each ThenPlay call adds one to this, and only the call whose new value equals LocoCounter
	/// runs. Nothing in this class resets it, so it must be back at its starting value before each
	/// pass through the chain.
	/// </summary>
	protected int               numLocoAnims       = 0;
	/// <summary>
	/// The active step of the chain. A one-shot step moves it on when its clip finishes. Example:
	/// with LocoCounter 2 and numLocoAnims 0 at the start of a pass, the first call gets 1 and
	/// skips, and the second gets 2 and plays.
	/// </summary>
	protected int               LocoCounter        = 0;
	private   ActorBase         actor              = null;
    /// <summary>
    /// Frame time for all countdowns. Nothing in this class assigns it, so the timers only move if
    /// it is set from outside.
    /// </summary>
    protected float             dT;
    /// <summary>
    /// Set when a one-shot clip's countdown runs out. While it is true, PlaySingleLoco will not
    /// restart that clip after it stops playing.
    /// </summary>
    protected bool              bStopped           = false;
	internal Dictionary<string, AnimationState> animStateLookup = new Dictionary<string, AnimationState>();

    public virtual void Awake()
    {
        this.actor = GetComponent<ActorBase>();

        if( actor == null )
        {
            GeneratedPlugin.DebugLog( "Anim Base could not find Actor on Game Object" );
        }
    }

    public virtual void Start() 
	{
        this.CreateAnimMap();
	}

	public void CreateAnimMap()
	{
		foreach( AnimationState state in objectToAnimate.animation )
		{
			animStateLookup[state.name] = state;
		}
	}

	//playing looping animations
	protected void LoopAnim( string animName )
	{
		LoopAnim( animName, 0.25f, 1.0f );
	}
	
	protected void LoopAnim( string animName, float trans, float speed )
	{
		float blendFrames = 1.0f; // 0.25 trans from blender

        animStateLookup[animName].speed = speed * blendFrames;

		// When the clip starts, the timer is loaded with its real duration: a 2 s clip at speed 2
		// gives 1 s. A trans of exactly 0 cuts straight to the clip; any other value crossfades
		// over that many seconds.
		if( !objectToAnimate.animation.IsPlaying( animName ) )
		{
			LocoTimer = animStateLookup[animName].length / speed;
			if( trans == 0.0f )
				objectToAnimate.animation.Play( animName );
            else
				objectToAnimate.animation.CrossFade( animName, trans );
		}
		else
		{
			// While the clip plays, the timer counts down. Each time a full cycle has passed, the
			// actor is flagged and the timer is reloaded.
			LocoTimer -= dT;
			if( LocoTimer < 0.0f )
			{
				actor.iLocoLooped = true;
				LocoTimer = animStateLookup[animName].length /speed;
			}
		}	
	}
	
	protected void LoopAnimStopAll( string animName, float trans, float speed )
	{
		float blendFrames = 1.0f; // 0.25 trans from blender
		
		animStateLookup[animName].speed = speed * blendFrames;
		
		// Same as LoopAnim, but PlayMode.StopAll also stops the other clips on the component.
		if( !objectToAnimate.animation.IsPlaying( animName ) )
		{
			LocoTimer = animStateLookup[animName].length / speed;
			if( trans == 0.0f )
				objectToAnimate.animation.Play( animName, PlayMode.StopAll );
			else
				objectToAnimate.animation.CrossFade( animName, trans, PlayMode.StopAll );
		}
		else
		{
			LocoTimer -= dT;
			GeneratedPlugin.DebugLog( "Loop Anim called" );
			if( LocoTimer < 0.0f )
			{
				actor.iLocoLooped = true;
				GeneratedPlugin.DebugLog( "Loop Anim looped" );
				LocoTimer = animStateLookup[animName].length /speed;
			}
		}	
	}
	
	//playing single animations (idles)
	protected void DebugLoopAnim( string animName )
	{
		DebugLoopAnim( animName, 0.25f, 1.0f );
	}
	
	protected void DebugLoopAnim( string animName, float trans, float speed )
	{
		float blendFrames = 1.0f; // 0.25 trans from blender
		
		animStateLookup[animName].speed = speed * blendFrames;
		
		if( !objectToAnimate.animation.IsPlaying( animName ) )
		{
			LocoTimer = animStateLookup[animName].length / speed;
			if( trans == 0.0f )
			{
				objectToAnimate.animation.Play( animName );
				GeneratedPlugin.DebugLog("play " +animName);
			}
			else
			{
				objectToAnimate.animation.CrossFade( animName, trans );
				GeneratedPlugin.DebugLog("crossfade "+animName);
			}
		}
		else
		{
			GeneratedPlugin.DebugLog("update " +animName);
			LocoTimer -= dT;
			if( LocoTimer < 0.0f )
			{
				actor.iLocoLooped = true;
				LocoTimer = animStateLookup[animName].length /speed;
			}
		}	
	}

    protected bool PlaySingleLoco( string animName )
	{
		return PlaySingleLoco( animName, 0.25f, 1.0f ); 
	}

    protected bool PlaySingleLoco( string animName, float trans )
	{
		return this.PlaySingleLoco( animName, trans, 1.0f ); 
	}

    protected bool PlaySingleLocoThenLooped( string animName, float trans, float speed = 1.0f )
	{
		return PlaySingleLocoThenLooped( animName, trans, speed, 0.0f );
	} 

    /// <summary>
    /// Same as PlaySingleLoco, but it also sets actor.iLocoLooped when the countdown ends, so a
    /// one-shot clip signals that it is done in the same way a loop does.
    /// </summary>
    protected bool PlaySingleLocoThenLooped( string animName, float trans, float speed, float offset ) 
	{
		if( PlaySingleLoco( animName, trans, speed, offset ) )
        {
            actor.iLocoLooped = true;
            return true; 
        }
		return false;
	}

	/// <summary>
	/// Holds a clip at fraction bound of its length. Example: a 2 s clip with bound 0.5 and 0.016 s
	/// frames freezes once its time reaches 0.984 s. If the time is already past 1.0 s, it is
	/// pulled back to 1.0 s. Below that point the speed is forced to 1, whatever it was before.
	/// </summary>
	protected void BoundPlayingAnim( string animName, float bound )
    {
		if (!animStateLookup.ContainsKey(animName) || animStateLookup[animName] == null)
			GeneratedPlugin.DebugLogError("missing anim on " + objectToAnimate.name + " " + animName);

		if( animStateLookup[animName].time >= bound * animStateLookup[animName].length - Time.deltaTime )
        {
			if( animStateLookup[animName].time >= bound * animStateLookup[animName].length)
			{
				animStateLookup[animName].time = bound * animStateLookup[animName].length;
			}
            animStateLookup[animName].speed = 0.0f;
        }
        else
        {
            animStateLookup[animName].speed = 1.0f;
        }
    }

    protected bool PlaySingleLoco( string animName, float trans, float speed ) 
	{ 
		return PlaySingleLoco( animName, trans, speed, 0.0f ); 
	} 

    /// <summary>
    /// Must be called every frame: the first call starts the clip and later calls count it down. It
    /// returns true only while the clip is still playing and its countdown has passed zero.
    /// </summary>
    protected bool PlaySingleLoco( string animName, float trans, float speed, float offset ) 
	{ 
		if (!animStateLookup.ContainsKey(animName) || animStateLookup[animName] == null)
			GeneratedPlugin.DebugLogError("missing anim on " + objectToAnimate.name + " " + animName);

        float blendFrames = 1.0f; // 0.25 trans from blender
        animStateLookup[animName].speed = speed * blendFrames;
		if( objectToAnimate.animation.IsPlaying( animName ) )
		{
			animStateLookup[animName].speed = speed;
			LocoTimer -= dT; 
			if( LocoTimer < 0.0f )
			{
                bStopped = true;
				return true;
			}
        }
        else if( !bStopped )
        {
            // The countdown covers only the part of the clip after offset, at this speed. Example:
            // a 3 s clip with offset 1 at speed 2 gives (3 - 1) / 2 = 1 s.
            LocoTimer = animStateLookup[animName].length / speed - offset / speed;
            LocoTimer -= dT;
            if( trans == 0.0f )
                objectToAnimate.animation.Play( animName );
            else
                objectToAnimate.animation.CrossFade( animName, trans );

			if( offset > 0.0f )
				animStateLookup[animName].time = offset;
            animStateLookup[animName].speed = speed;
		}
		return false;		
	}

	protected bool PlaySingleLocoStopAll( string animName, float trans, float speed, float offset ) 
	{
		if (!animStateLookup.ContainsKey(animName) || animStateLookup[animName] == null)
			GeneratedPlugin.DebugLogError("missing anim on " + objectToAnimate.name + " " + animName);
		
		float blendFrames = 1.0f; // 0.25 trans from blender
		animStateLookup[animName].speed = speed * blendFrames;
		if( objectToAnimate.animation.IsPlaying( animName ) )
		{
			animStateLookup[animName].speed = speed;
			LocoTimer -= dT; 
			if( LocoTimer < 0.0f )
			{
				bStopped = true;
				return true;
			}
		}
		else if( !bStopped )
		{
			LocoTimer = animStateLookup[animName].length / speed - offset / speed;
			LocoTimer -= dT;

			if( trans == 0.0f )
				objectToAnimate.animation.Play( animName, PlayMode.StopAll );
			else
				objectToAnimate.animation.CrossFade( animName, trans, PlayMode.StopAll );
			
			if( offset > 0.0f )
				animStateLookup[animName].time = offset;
			animStateLookup[animName].speed = speed;
		}
		return false;
	}

    protected bool ThenPlayLoco( string animName ) { return ThenPlayLoco( animName, 0.25f, 1.0f ); }

    /// <summary>
    /// Runs PlaySingleLoco only while this call is the active step. When the clip finishes,
    /// LocoCounter advances, so on the next pass the following ThenPlay call runs instead.
    /// </summary>
    protected bool ThenPlayLoco( string animName, float trans, float speed = 1.0f ) 
	{
		numLocoAnims += 1;
		if( LocoCounter == numLocoAnims )
		{
            // Cleared on each active frame so that a flag left over from the previous step cannot
            // block this clip.
            bStopped = false;
			if( PlaySingleLoco( animName, trans, speed ) )
			{
				LocoCounter += 1;
				return true;
			}
		}
		return false;
	}

	protected bool ThenPlayLocoStopAll( string animName, float trans, float speed = 1.0f ) 
	{
		numLocoAnims += 1;
		if( LocoCounter == numLocoAnims )
		{
			bStopped = false;
			if( PlaySingleLocoStopAll( animName, trans, speed, 0.0f ) ) 
			{
				LocoCounter += 1; 
				return true;
			}
		}
		return false;
	}

    protected bool ThenPlayLoco( string animName, float trans, float speed, float offset ) 
	{
		numLocoAnims += 1;
		if( LocoCounter == numLocoAnims )
		{
            bStopped = false;
			if( PlaySingleLoco( animName, trans, speed, offset ) )
			{
				LocoCounter += 1;
				return true;
			}
		}		
		return false;
	}

	/// <summary>
	/// A looping step never advances LocoCounter, so the chain stays on it. It returns true on each
	/// pass in which it is the active step.
	/// </summary>
	protected bool ThenPlayLocoLoop( string animName, float trans = 0.25f, float speed = 1.0f ) 
	{
		numLocoAnims += 1;
		if( LocoCounter == numLocoAnims )
		{
			LoopAnim( animName, trans, speed );
			return true;
		}		
		return false;
	}
	protected bool ThenPlayLocoLoopStopAll( string animName, float trans, float speed ) 
	{
		numLocoAnims += 1;
		if( LocoCounter == numLocoAnims )
		{
			LoopAnimStopAll( animName, trans, speed );
			return true;
		}		
		return false;
	}

    /// <summary>
    /// Stops the clip once less than one dT is left. Example: with dT 0.02 and 0.03 left, the timer
    /// drops to 0.01 and the clip stops.
    /// </summary>
    protected void FinishLoco( string animName )
	{
		LocoTimer -= dT;
		if( LocoTimer < dT )
			objectToAnimate.animation.Stop( animName );
	}

    public void OnDestroy()
    {
		objectToAnimate = null;
		// The keys are copied first so the dictionary is not written to while its own key
		// collection is being enumerated.
		var keys = new List<string>();
		keys.AddRange( animStateLookup.Keys );
		foreach( var key in keys )
		{
			animStateLookup[ key ] = null;
		}

		animStateLookup.Clear();
    }
}
