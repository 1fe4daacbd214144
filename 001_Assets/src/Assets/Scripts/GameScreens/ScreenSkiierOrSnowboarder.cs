/*
 * Asks the player to pick skier or snowboarder, stores the choice in the static skier field (1
 * skier, 0 snowboarder), then opens ScreenCharacterSelect.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenSkiierOrSnowboarder : ScreenHelpBase {

	public QUALARAButton skierButton;
	public QUALARAButton snowboarderButton;
	static internal int skier;
	
	/// <summary>
	/// Raises the screen spawn event.
	/// </summary>
	public 
	override void OnScreenSpawn () {
		base.OnScreenSpawn ();
		skierButton.clickCallback += UseSkier;
		snowboarderButton.clickCallback += UseSnowboarder;
	}
	
	/// <summary>
	/// Raises the despawn event.
	/// </summary>
	public
	override void OnDespawn () {
		base.OnDespawn ();
		skierButton.clickCallback -= UseSkier;
		snowboarderButton.clickCallback -= UseSnowboarder;
	}

	public
	override
	void PickPros() {
		base.PickPros();
	}


	/// <summary>
	/// Left empty so the back button does nothing on this screen.
	/// </summary>
	public
	override
	void backButtonClicked() {
	}


	void UseSkier() {
		skier = 1;
		ScreenStack.ChangeScreen<ScreenCharacterSelect>();
	}
	
	void UseSnowboarder() {
		skier = 0;
		ScreenStack.ChangeScreen<ScreenCharacterSelect>();
	}
}
