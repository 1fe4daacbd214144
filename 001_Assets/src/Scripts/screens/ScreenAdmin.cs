/*
 * Admin screen subclass that adds no custom list entries and defines one debug-logging callback.
 */
using UnityEngine;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenAdmin : BaseScreenAdmin
{
	protected override void AddCustomListEntries()
	{

	}
	
	void MyButtonCallback()
	{
		GeneratedPlugin.DebugLog("MyButtonCallback()");
	}
}
