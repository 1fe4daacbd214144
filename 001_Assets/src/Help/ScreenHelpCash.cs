/*
 * Help screen that reuses all of ScreenHelpBase's profile and name animation.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenHelpCash : ScreenHelpBase {

	public ScreenHelpCash()
	{
	}
}
