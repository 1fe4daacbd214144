/*
 * Turns its box collider into a raycast-ignoring trigger and, each physics step a Skater stays
 * inside, sets RaceManager's inTrigger, or inTrigger2 when secondTrigger is set.
 */
using UnityEngine;

public class TutorialFirstRamp : MonoBehaviour 
{
	public bool secondTrigger;
	
	// Use this for initialization
	void Start () 
	{
		BoxCollider bcoll = GetComponent<BoxCollider>();
		bcoll.isTrigger = true;
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
	}
	
	void OnTriggerStay(Collider coll)
	{
		Transform root = (coll.transform.parent != null && coll.transform.parent.parent != null) ? coll.transform.parent.parent.parent : null;
		if(root == null) return;
		Skater skater = root.GetComponent<Skater>();
		if(skater == null) return;
		
		if(secondTrigger)
			RaceManager.instance.inTrigger2 = true;
		else
			RaceManager.instance.inTrigger = true;
	}
}
