using UnityEngine;

// Ground probe of a wheel: room for the hits of its rays.
public class Probe
{
	internal RaycastHit[] hits;

	public Probe(int rays)
	{
		this.hits = new RaycastHit[rays];
	}
}
