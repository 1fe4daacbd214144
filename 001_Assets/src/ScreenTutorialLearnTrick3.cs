using UnityEngine;

/// <summary>
/// Tutorial screens for learning trick.
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialLearnTrick3 : ScreenHelpBase
{
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTutorialLearnTrick3"/> class.
    /// </summary>
    public ScreenTutorialLearnTrick3() : base()
    {
    }
}
