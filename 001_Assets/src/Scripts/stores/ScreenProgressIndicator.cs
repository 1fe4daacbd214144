/*
 * Empty subclass of BaseScreenProgressIndicator, hidden from the component menu, so everything it
 * does is inherited.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenProgressIndicator : BaseScreenProgressIndicator
{
	
}
