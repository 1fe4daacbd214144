/*
 * Fills its list with one element per referenced game, spawning each from elementPrefab when the
 * dialog spawns; a null games array makes the loop throw.
 */
using UnityEngine;

[JsonDataClass(true, false, true)]
[AddComponentMenu("")]
public class DialogMoreGames : Dialog
{
	[RequireType(typeof (ElementMoreGamesEntry))]
	[HideInInspector]
	[JsonDataField]
	public ManagedEntryRef[] games;

	public QUALARAList list;

	public AssetManagerRef elementPrefab;

	public override void OnDialogSpawn()
	{
		foreach (ManagedEntryRef gameRef in this.games)
		{
			ElementMoreGamesEntry gameEntry = gameRef.Get<ElementMoreGamesEntry>();
			this.list.AddListElement(gameEntry.SpawnOrStubPrefab(this.elementPrefab));
		}
	}
}
