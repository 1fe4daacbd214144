using UnityEngine;

[AddComponentMenu("DALVERO/UI/PoolScreen")]
public class PoolScreen : PoolObject
{
	public Depth depth = new Depth(Depth.DepthEnum.ScreenDepth);


	// ======================================================================
	sealed public override void OnSpawn()
	{
		Vector3 p			= transform.position;
		p.z					= (float)depth;
		transform.position	= p;

		//Some screens need me assigned before the transition happens
		//Which happens in the "Set All Parameters" step
		OnScreenSpawn();
	}

	// ======================================================================
	public virtual void OnScreenSpawn()
	{

	}

	// ======================================================================
	public virtual bool HandledBackButtonClick()
	{
		return false;
	}

}
