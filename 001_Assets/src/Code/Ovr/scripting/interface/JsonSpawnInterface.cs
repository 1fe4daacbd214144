/*
 * Pooled-object spawn data that also carries the JSON entry it was built from.
 */
using UnityEngine;

public interface JsonSpawnInterface : PoolObjectSpawnInterface
{
	JsonToMonoEntry data
	{
		get;
	}
}
