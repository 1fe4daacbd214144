using UnityEngine;

/// <summary>
/// Tutorial screens for learning the ollie.
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialLearnOllie : ScreenHelpBase
{
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTutorialLearnOllie"/> class.
    /// </summary>
    public ScreenTutorialLearnOllie() : base()
    {
    }
}
