/*
 * Serializable ManagedEntry pairing a scene reference with a bundle flag.
 */
using UnityEngine;

[System.Serializable]
public class SceneToBuildEntry : ManagedEntry
{
    [DefaultNameField]
    public SceneRef scene;
    public bool bundle;
}
