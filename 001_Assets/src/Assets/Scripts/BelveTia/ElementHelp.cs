/*
 * Pooled help row holding question and answer text fields. Its spawn and despawn hooks do nothing.
 */
using PlayerIOClient;
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
[AddComponentMenu("")]
public class ElementHelp : PoolJson
{
	[JsonDataField] public QUALARAText question;
	[JsonDataField] public QUALARAText answer;
	
	public override void OnJsonSpawn()
	{
	}
	
	public override void OnDespawn()
	{
	}
}
