/*
 * A store list spacer element with no behaviour on spawn or despawn.
 */
using UnityEngine;
using SharedGameData;
using PlayerIOClient;



[UnityEngine.AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class ElementStoreSpacers : PoolJson
{

	public override void OnJsonSpawn()
	{
	}
	
	public override void OnDespawn() {

	}
}
