/*
 * ScriptableObject base for both button styles: a sound type, mouse-over and click sound entries,
 * and a click effect asset.
 */
using UnityEngine;

public class QUALARAButtonStyleBase : ScriptableObject
{
	public QUALARASoundType soundType;

	[RequireType(typeof (PoolSoundEntry))]
	public ManagedEntryRef mouseOverSoundEvent;

	[RequireType(typeof (PoolSoundEntry))]
	public ManagedEntryRef clickSoundEvent;

	[RequireType(typeof (GameObject))]
	public AssetManagerRef clickEffect;

	public QUALARAButtonStyleBase()
	{
	}
}
