using UnityEngine;

// Prefab side of QUALARAButtonAdvancedObjectEntry: a button with one text.
[AddComponentMenu("")]
public class QUALARAButtonAdvancedObject : PoolJson
{
	public QUALARAText Text_Button;
}
