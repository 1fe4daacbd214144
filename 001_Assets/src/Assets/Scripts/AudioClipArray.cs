/*
 * Holds a set of inspector-assigned audio clips and cue strings; listed in the component menu as
 * Audio/AudioClip Array.
 */
using UnityEngine;

[AddComponentMenu("Audio/AudioClip Array")]
public class AudioClipArray : MonoBehaviour
{
    public AudioClip[] soundCue;
    public string[] soundCueStrings;
}
