using UnityEngine;

/// <summary>
/// Tutorial screens for learning trick.
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialLearnTrick2 : ScreenHelpBase
{
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTutorialLearnTrick2"/> class.
    /// </summary>
    public ScreenTutorialLearnTrick2() : base()
    {
    }
}
