/*
 * Scriptable object holding one object reference, the payload that AssetManager unwraps.
 */
using System;
using UnityEngine;

public class AssetManagerResource : ScriptableObject
{
    public UnityEngine.Object obj;
}
