/*
 * Help screen that reuses all of ScreenHelpBase's profile and name animation.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenHelpLeaderboard : ScreenHelpBase {
	
	public ScreenHelpLeaderboard()
	{
	}
}
