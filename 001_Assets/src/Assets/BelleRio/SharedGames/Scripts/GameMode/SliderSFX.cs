/*
 * Binds the slider to Volume.SFX, reading and writing it directly.
 */
using UnityEngine;


[AddComponentMenu("")]
public class SliderSFX : SliderBase
{
    public override float   GetSliderValue()         {return Volume.SFX;}
    public override void    OnSliderUpdated(float val){Volume.SFX = val;}
}
