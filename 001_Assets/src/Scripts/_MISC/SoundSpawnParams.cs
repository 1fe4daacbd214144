/*
 * Value type carrying what a PoolSound spawn needs, exposed through read-only properties for the
 * JSON spawn, pool spawn and sound spawn interfaces. Only the constructor sets its private fields.
 * PoolSound.Spawn builds one and passes it to the pool, and PoolSound later reads soundGroupType
 * back through SoundSpawnInterface.
 */
using UnityEngine;

public struct SoundSpawnParams : JsonSpawnInterface, PoolObjectSpawnInterface, SoundSpawnInterface
{
    private AssetManagerRefStruct assetReferenceName;
    private Vector3 position;
    private Quaternion quaternion;
    private Transform transform;
    private JsonToMonoEntry dataEntry;
    private SoundGroupType groupType;

    public SoundSpawnParams ( AssetManagerRefStruct assetReferenceName, Vector3 position, Quaternion quaternion, Transform transform, JsonToMonoEntry dataEntry, SoundGroupType groupType )
    {
        this.assetReferenceName = assetReferenceName;
        this.position = position;
        this.quaternion = quaternion;
        this.transform = transform;
        this.dataEntry = dataEntry;
        this.groupType = groupType;
    }

    public AssetManagerRefStruct assetName
    {
        get
        {
            return assetReferenceName;
        }
    }

    public Vector3 pos
    {
        get
        {
            return position;
        }
    }

    public Quaternion quat
    {
        get
        {
            return quaternion;
        }
    }

    public Transform parent
    {
        get
        {
            return transform;
        }
    }

    /// <summary>
    /// The property is typed as the base JsonToMonoEntry, so any entry derived from it, such as
    /// PoolSoundEntry, fits.
    /// </summary>
    public JsonToMonoEntry data
    {
        get
        {
            return dataEntry;
        }
    }

    public SoundGroupType soundGroupType
    {
        get
        {
            return groupType;
        }
    }
}
