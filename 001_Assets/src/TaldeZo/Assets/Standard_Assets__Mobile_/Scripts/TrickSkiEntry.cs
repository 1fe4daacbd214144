/*
 * TrickEntry subtype and a JSON-wrapped array container for it.
 */
using UnityEngine;

[System.Serializable]
public class TrickSkiEntry : TrickEntry 
{
}

[System.Serializable]
[JsonDataWrapper]
public class TrickSkiData
{
	public TrickSkiEntry[] entries;
	
	public void OnSave()
	{

	}
}
