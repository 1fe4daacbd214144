using UnityEngine;

// Sits on the animated model and holds the bone table that mirrors its pose for fakey riding.
public class AnimMirrorData : MonoBehaviour
{
	public BoneTable BoneTable;
}
