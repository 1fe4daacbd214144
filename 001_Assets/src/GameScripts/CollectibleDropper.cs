/*
 * Holds inspector settings for dropping collectibles: an asset reference limited to GameObjects, a
 * drop key that defaults to F1, and the interval between collectibles.
 */
using UnityEngine;

public class CollectibleDropper : MonoBehaviour {

	[RequireType(typeof(GameObject))]
    public AssetManagerRef collectibleRef;
    public KeyCode keyForDropping = KeyCode.F1;
	public float timeBetweenCollectibles = 0.125f;
}
