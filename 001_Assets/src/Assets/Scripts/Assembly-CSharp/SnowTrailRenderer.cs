using UnityEngine;

// Trail left in the snow behind a board or ski.
public class SnowTrailRenderer : MonoBehaviour
{
}
