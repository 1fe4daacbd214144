/*
 * Prompt at screen depth with two buttons: one switches to the real-currency store screen, the
 * other goes back through the screen stack. Callbacks are attached on spawn and detached on
 * despawn, so pooled reuse does not double them.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenNoCash : PoolScreen
{
	public QUALARAButton goToStore;
	public QUALARAButton cancel;
	
	public ScreenNoCash()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}
	
	#region PoolScreen Overrides
	public override void OnScreenSpawn()
	{
		goToStore.clickCallback += GoToStoreClicked;
		cancel.clickCallback += cancelClicked;
	}
	
	public override void OnDespawn()
	{
		goToStore.clickCallback -= GoToStoreClicked;
		cancel.clickCallback -= cancelClicked;
	}
	#endregion
	
	#region Private Methods
	private void GoToStoreClicked()
	{
		ScreenStack.ChangeScreen<ScreenRealCurrencyStore>();
	}
	
	private void cancelClicked()
	{
		ScreenStack.BackButtonClicked();
	}	
	#endregion
}
