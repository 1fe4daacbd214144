/*
 * Static version number that reads from and writes to the BuildVersionAndroid asset for every
 * platform.
 */
using UnityEngine;
using System;

[Serializable]
public class BuildVersion : ScriptableObject {
    public static int version { 
        get {
            return BuildVersionAndroid.instance.version;
        }
        set {
            BuildVersionAndroid.instance.version = value;
        }
    }
}
