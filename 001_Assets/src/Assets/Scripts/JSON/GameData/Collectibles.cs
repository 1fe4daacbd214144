/*
 * Defines collectibles placed from JSON data. The base class stores a world position and a
 * rotation quaternion as seven separate float fields and applies them to the transform on spawn.
 * Three empty subclasses give distinct colour types that share that behaviour.
 */
using UnityEngine;

[AddComponentMenu("")]
[JsonDataClass(false, true, true)]
public class CollectibleBase : PoolJson
{
    [JsonDataField, HideInInspector]
    public float posX;

    [JsonDataField, HideInInspector]
    public float posY;

    [JsonDataField, HideInInspector]
    public float posZ;

    [JsonDataField, HideInInspector]
    public float rotationX;

    [JsonDataField, HideInInspector]
    public float rotationY;

    [JsonDataField, HideInInspector]
    public float rotationZ;

    /// <summary>
    /// W is the quaternion's scalar part, so the identity rotation is stored as 0, 0, 0, 1.
    /// </summary>
    [JsonDataField, HideInInspector]
    public float rotationW;

    [JsonDataField, HideInInspector]
    public int groupId; // If the collectible spawns in a group, the id of the group is stored here

    public override void OnJsonSpawn()
    {
        transform.position = new Vector3(posX, posY, posZ);
        // The four stored floats are passed straight in as x, y, z, w, with no normalising here.
        transform.rotation = new Quaternion(rotationX, rotationY, rotationZ, rotationW);
    }
}

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class CollectibleBlack : CollectibleBase
{
}

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class CollectibleBlue : CollectibleBase
{
}

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class CollectibleGreen : CollectibleBase
{
}
