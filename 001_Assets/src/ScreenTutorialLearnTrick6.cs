using UnityEngine;

/// <summary>
/// Tutorial screen for doing a trick.
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialLearnTrick6 : ScreenHelpBase
{
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTutorialLearnTrick6"/> class.
    /// </summary>
    public ScreenTutorialLearnTrick6() : base()
    {
    }
}
