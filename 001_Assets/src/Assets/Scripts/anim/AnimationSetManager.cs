/*
 * Loads the clips of one AnimationSet asset into this object's legacy Animation component and
 * picks the set by whether the parent's Skater is a skier.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A shim to tie AnimationSets with an Unity Animation component.
/// </summary>
public class AnimationSetManager : MonoBehaviour 
{
	// These are an actual object references
	public List<AnimationSet> animationSets = new List<AnimationSet>();
	public AnimationSetManager() {}
	void Start()
	{
	}
	/// <summary>
	/// Needs a Skater on the parent. Index 1 is the skier set and index 0 is the other, so skiers
	/// need at least two sets.
	/// </summary>
	public void Init()
	{
		Skater skater = transform.parent.GetComponent<Skater>();
		if( skater.isSkier )
            this.LoadAnimationSet(animationSets[1] as AnimationSet);
        else
            this.LoadAnimationSet(animationSets[0] as AnimationSet);
	}

    public void LoadAnimationSet( AnimationSet animSet )
    {
        LoadAnimationSet(this.animation, animSet);
    }

    /// <summary>
    /// Adds each non-null clip under its own name, the key that AnimBase maps by. Does nothing when
    /// anim is null.
    /// </summary>
    public static void LoadAnimationSet( Animation anim, AnimationSet animSet )
    {
        if( anim != null )
        {
            for( int i = 0; i < animSet.animationClips.Count; ++i )
            {
                if( animSet.animationClips[i] != null )
                {
                    anim.AddClip( animSet.animationClips[i], animSet.animationClips[i].name );
                }
            }
        }        
    }

    public void OnDestroy()
    {
        for( int i = 0; i < animationSets.Count; ++i )
            animationSets[ i ] = null;
    }


}
