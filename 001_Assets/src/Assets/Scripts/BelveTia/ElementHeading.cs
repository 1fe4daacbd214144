/*
 * Pooled heading row whose only content is its title text widget.
 */
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
[AddComponentMenu("DALVERO/UI/ElementHeading")]
public class ElementHeading : PoolJson
{
	[JsonDataField][DefaultNameField] public QUALARAText title;
}
