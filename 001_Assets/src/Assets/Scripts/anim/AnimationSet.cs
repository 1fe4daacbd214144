using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A container of references to animations. This is the only way to manage lists of serialized references
/// since the Unity Inspector doesn't display serialized lists of references.
/// </summary>
public class AnimationSet : ScriptableObject 
{
	private static Comparison<AnimationClip> clipComparison;
	private const string SNOWBOARD_TRICK_DATA = "assets/json/remotesync/menudata/data_snowboard_tricks.json.txt.asset";
	private const string SKI_TRICK_DATA = "assets/json/remotesync/menudata/data_ski_tricks.json.txt.asset";
	public List<AnimationClip> animationClips = new List<AnimationClip>();
	public List<AnimData> animData = new List<AnimData>();
	
	///	<summary>
	///     Add animation clip to set if it hasn't been added before
	/// </summary>
	///	<param name="clip">
	///     Clip to add to the animation set
	/// </param>
	public virtual void AddClip( AnimationClip clip )
	{
		if( clip != null && !animationClips.Contains( clip ) )
		{
			animationClips.Add( clip );
			animationClips.Sort(( AnimationClip c1, AnimationClip c2 ) => { return c1.name.CompareTo( c2.name ); } );
		}
	}


	public virtual void Cleanup()
	{
		for(int i = 0 ; i < animationClips.Count; ++i)
		{
			//clean up missing clips
			if(animationClips[i] == null)
			{
				GeneratedPlugin.DebugLog("remove");
				animationClips.RemoveAt(i);
				--i;
			}
			//check animation pairs, if the clip is not the same as the data, find it
			else if(i >= animData.Count || animData[i].name != animationClips[i].name)
			{
				bool bFound = false;
				for(int j = 0 ; j < animData.Count; ++j)
				{
					if(animationClips[i].name == animData[j].name)
					{
						bFound = true;
						break;
						
					}
				}
				if(!bFound)
				{
					AddClip(animationClips[i]);
				}
				
			}
		}
		
		for(int i = 0 ; i < animData.Count; ++i)
		{
			//clean up null data
			if(animData[i] == null)
			{
				GeneratedPlugin.DebugLog("remove");
				//remove data
				animData.RemoveAt(i);
				--i;
			}
			else
			{
				
				bool bFound = false;
				//if any data exists after us...
				for(int j = i + 1 ; j < animData.Count; ++j)
				{
					if(animData[j].name == animData[i].name)
					{
						bFound = true;
						break;
						
					}
				}
				if(bFound)
				{
					GeneratedPlugin.DebugLog("remove");
					animData.RemoveAt(i);
					--i;
					continue;
				}
				//check animation pairs, if the clip is not the same as the data, find it
				if(i >= animationClips.Count || animationClips[i].name != animData[i].name)
				{
					bFound = false;
					for(int j = 0 ; j < animationClips.Count; ++j)
					{
						if(animationClips[j].name == animData[i].name)
						{
							bFound = true;
							break;
							
						}
					}
					if(!bFound)
					{
						GeneratedPlugin.DebugLog("remove");
						animData.RemoveAt(i);
						--i;
					}
					
				}
				//clean up data with no clip
			}
		}
	}
	
	public AnimData GetAnimData(string clipName)
	{
		foreach(AnimData animData in this.animData )
		{
			if( animData.name == clipName )
			{
				return animData;
			}
		}
		return null;
	}
}

[System.Serializable]
public class AnimData
{
	public string name = System.String.Empty;
	public AnimData( string name )
	{
		this.name = name;
	}
}
