/*
 * Trigger that, when the player's skater enters, gives its first child transform to RaceManager as
 * the respawn target; start points report speed 0.
 */
using UnityEngine;

[AddComponentMenu("Gameplay/Spawn Point")]
public class SpawnPoint : MonoBehaviour 
{
	public bool isStartPoint;
	Transform teleportTo;
	float _speed = 35f;
	internal float speed 
	{
		get
		{
			if(isStartPoint) return 0;
			else return _speed;
		}
	}
	
	// spawn point indication
	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawLine(transform.position, transform.position + transform.forward);
		Gizmos.DrawIcon(transform.position, "spawnpoint.png");
	}
	
	void Start()
	{
		// Needs at least one child, or GetChild(0) throws.
		teleportTo = transform.GetChild(0);
	}

    void OnTriggerEnter(Collider coll)
    {
		// The Skater is expected three parents above the collider; any missing level ends the
		// check.
		if(coll.transform == null) return;
		if(coll.transform.parent == null) return;
		if(coll.transform.parent.parent == null) return;
		if(coll.transform.parent.parent.parent == null) return;
        if(coll.transform.parent.parent.parent.GetComponent<Skater>() != RaceManager.playerSkater) return;

        RaceManager.instance.AssignRespawnTransform(teleportTo);
    }
}
