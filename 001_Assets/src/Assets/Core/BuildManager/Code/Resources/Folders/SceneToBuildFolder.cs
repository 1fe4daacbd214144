/*
 * Serializable array of SceneToBuildEntry items, tagged JsonDataWrapper; SceneToBuildDataWrapper
 * stores one.
 */
using UnityEngine;

[System.Serializable]
[JsonDataWrapper]
public class SceneToBuildData
{
    public SceneToBuildEntry[] entries;
}
