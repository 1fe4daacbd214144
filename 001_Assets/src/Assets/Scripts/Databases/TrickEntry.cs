using UnityEngine;

[System.Serializable]
public class TrickSnowboardEntry : TrickEntry
{
}
