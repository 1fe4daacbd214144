using UnityEngine;

// Marks level geometry that the board reacts to: rails to grind, ramps to launch from.
[AddComponentMenu("")]
public class TagComponent : MonoBehaviour
{
	public bool isRail;
	public bool isRamp;

	public static bool IsRail(GameObject obj)
	{
		TagComponent tag = obj.GetComponent<TagComponent>();
		return tag != null && tag.isRail;
	}

	public static bool IsRamp(GameObject obj)
	{
		TagComponent tag = obj.GetComponent<TagComponent>();
		return tag != null && tag.isRamp;
	}
}
