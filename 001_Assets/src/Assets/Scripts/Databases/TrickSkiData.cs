/*
 * Serializable list of snowboard trick entries, marked for JSON wrapping; OnSave does nothing.
 */
using UnityEngine;

[System.Serializable]
[JsonDataWrapper]
public class TrickSnowboardData
{
    public TrickSnowboardEntry[] entries;

    public void OnSave()
    {
    }
}
