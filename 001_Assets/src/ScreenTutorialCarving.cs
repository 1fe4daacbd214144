using UnityEngine;

/// <summary>
/// Tutorial screen for learning carving.
/// </summary>
[AddComponentMenu("")]
public class ScreenTutorialCarving : ScreenHelpBase
{
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTutorialCarving"/> class.
    /// </summary>
    public ScreenTutorialCarving() : base()
    {
    }
}
