/*
 * Binds the slider to MusicManager.MaxVolume, reading and writing it directly.
 */
using UnityEngine;


[AddComponentMenu("")]
public class SliderMusic : SliderBase
{
	public override float   GetSliderValue()         {return MusicManager.MaxVolume;}
    public override void   OnSliderUpdated(float val){MusicManager.MaxVolume = val;}
}
