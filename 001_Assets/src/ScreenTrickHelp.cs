using UnityEngine;

/// <summary>
/// revamped trick help
/// </summary>
[AddComponentMenu("")]
public class ScreenTrickHelp : ScreenHelpBase
{
    /// <summary>
    /// Creates a new instance of the <see cref="ScreenTrickHelp"/> class.
    /// </summary>
    public ScreenTrickHelp() : base()
    {
    }
}
