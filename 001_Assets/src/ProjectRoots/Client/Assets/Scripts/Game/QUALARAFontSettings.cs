/*
 * Holds alpha and outline threshold ranges plus an advanced flag, as a data-only asset.
 */
using UnityEngine;
using System;


[Serializable]
public class QUALARAFontSettings : ScriptableObject
{
    public bool advanced = false;
    public float alphaMin = 0.46f;
    public float alphaMax = 0.54f;
    public float outlineMin = 0.46f;
    public float outlineMax = 0.54f;
}
