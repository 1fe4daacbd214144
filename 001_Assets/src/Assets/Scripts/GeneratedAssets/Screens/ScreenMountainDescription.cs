/*
 * On spawn, after the base setup, shows the current mountain's name. It uses empty unlocalized
 * text when there is no mountain or the name reference is zero.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenMountainDescription : ScreenHelpBase
{
	public QUALARAText levelName;
	
	public override void OnScreenSpawn()
	{
		base.OnScreenSpawn();
		
		// Starts as the zero reference, meaning no name, for the case where no mountain is loaded.
		ManagedEntryRefStruct levelNameString = (ManagedEntryRefStruct)0;
		if (LevelManager.Mountain != null)
		{
			levelNameString = LevelManager.Mountain.mountainName;
		}
		
		if ((int)levelNameString == 0)
		{
			levelName.SetUnlocalizedText(string.Empty, false);
		}
		else
		{
			levelName.SetText(levelNameString);
		}
		
		levelName.SetText(levelNameString);
	}
}
