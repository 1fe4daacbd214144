using UnityEngine;

/// <summary>
/// The box that determines when a run is over
/// </summary>
public class EndOfRun : MonoBehaviour
{
	/// <summary>
	/// Initializes the box
	/// </summary>
	private void Start()
	{
		BoxCollider col = GetComponent<BoxCollider>();
		col.isTrigger = true;
		this.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");	//override the layer to trigger the end of run box
	}

	/// <summary>
	/// On trigger with the skater, ends the run of the race manager
	/// </summary>
	private void OnTriggerStay(Collider coll)
	{
		Skater s = coll.transform.parent.parent.parent.GetComponent<Skater>();
		if (s == null)
			return;

		RaceManager.instance.RunComplete(s);
	}
}
