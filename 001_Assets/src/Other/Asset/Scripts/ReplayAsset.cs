using UnityEngine;

// A recorded run shipped with the game (a professional's ghost), as ActorReplay writes it.
public class ReplayAsset : ScriptableObject
{
	public byte[] replayBytes;
}
