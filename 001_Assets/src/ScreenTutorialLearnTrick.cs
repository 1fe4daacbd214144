using UnityEngine;

/// <summary>
/// Tutorial screens for learning trick.
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialLearnTrick : ScreenHelpBase
{
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTutorialLearnTrick"/> class.
    /// </summary>
    public ScreenTutorialLearnTrick() : base()
    {
    }
}
