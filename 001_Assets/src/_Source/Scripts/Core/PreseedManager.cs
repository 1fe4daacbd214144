using System.Collections;
using UnityEngine;

/*
 * Creates the pool's instances of the listed prefabs ahead of their first use, a few a frame, then puts them
 * back into the pool; the game waits for IsPreseeded() before it goes on.
 */
[AddComponentMenu("")]
public class PreseedManager : MonoBehaviour
{
	[RequireType(typeof(GameObject))]
	public AssetManagerRef[] preseedObjects = new AssetManagerRef[0];
	public int objectsPerFrame = 4;

	private bool preseeded;

	public static PreseedManager instance
	{
		get { return Singleton<PreseedManager>.instance; }
	}

	public bool IsPreseeded()
	{
		return preseeded;
	}

	public void Preseed()
	{
		preseeded = false;
		StartCoroutine(PreseedObjects());
	}

	private IEnumerator PreseedObjects()
	{
		for (int i = 0; i < preseedObjects.Length; i++)
		{
			PoolRef pr = PoolObject.Preseed(preseedObjects[i], Vector3.zero, Quaternion.identity);
			pr.Despawn(true);
			if ((i + 1) % objectsPerFrame == 0)
				yield return null;
		}
		preseeded = true;
	}
}
