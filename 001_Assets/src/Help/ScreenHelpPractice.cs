/*
 * Help screen at ScreenDepth whose close button pops the screen stack; the handler is added on
 * spawn and removed on despawn, so repeated spawns don't pile up callbacks.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenHelpPractice : PoolScreen  {
	
	public QUALARAButton close;
	
	public ScreenHelpPractice()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}
	
	public override void OnScreenSpawn()
	{
		close.clickCallback += OnCloseClicked;
	}
	
	public override void OnDespawn()
	{
		close.clickCallback -= OnCloseClicked;
	}
	
	private void OnCloseClicked()
	{
		ScreenStack.BackButtonClicked();
	}

}
