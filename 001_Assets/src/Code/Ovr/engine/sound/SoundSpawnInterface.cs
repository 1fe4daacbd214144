/*
 * Spawn data for a sound, adding whether it is an effect or music.
 */
using UnityEngine;

public interface SoundSpawnInterface : JsonSpawnInterface, PoolObjectSpawnInterface
{
	SoundGroupType soundGroupType
	{
		get;
	}
}
