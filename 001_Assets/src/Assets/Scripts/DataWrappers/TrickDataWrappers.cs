/*
 * Serializable JSON wrapper classes, each holding one trick data object in its data field.
 */
using UnityEngine;

// JSON data wrappers

[System.Serializable]
public class TrickSkiDataWrapper : JsonWrapper
{
    public TrickSkiData data;
}

[System.Serializable]
public class TrickSnowboardDataWrapper : JsonWrapper
{
    public TrickSnowboardData data;
}
