using System;
using System.Collections.Generic;
using UnityEngine;
using SharedGameData;

/// <summary>
/// Normalize depth ordering, with custom values in the editor.
/// </summary>
[Serializable]
[UseDALVEROPropertyDrawer("DepthPropertyDrawer")]
public class Depth
{
    /// <summary>
    /// Enum lookup of depths.
    /// </summary>
    /// <remarks>These are evenly distributed from 0 to 1 in declaration order.</remarks>
    public enum DepthEnum
    {
        DebugDialog = 10,
        SystemDialog = 20,
        LoadingScreen = 30,
        Dialog = 40,
        Notification = 43,
        ProgressIndicator = 47,
        ScreenDepthClosest = 50,
        ScreenDepthCloser = 60,
        ScreenDepthClose = 70,
        ScreenDepth = 80,
        ScreenDepthFar = 90,
        ScreenDepthFarther = 100,
        ScreenDepthFarthest = 110,
        BackGroundClose = 120,
        BackGround = 130,
        BackGroundFar = 140,
    }

    /// <summary>
    /// Depth of this item.
    /// </summary>
    public DepthEnum depth = DepthEnum.ScreenDepth;

    /// <summary>
    /// Allow setting via enum.
    /// </summary>
    /// <param name="depth">Depth.</param>
    public Depth(DepthEnum depth)
    {
        this.depth = depth;
    }

    /// <summary>
    /// implicit casting for getting the value
    /// </summary>
    /// <param name="depth">depth.</param>
    /// <returns>float based on lookup.</returns>
    public static implicit operator float (Depth depth)
    {
        float value = 0;
        if (Depth.depthLookup.TryGetValue(depth.depth, out value))
        {
            // multiple by sreen depth of flight game
            return value * 1000.0f * 0.01f;
        }
        else
        {
            GeneratedPlugin.DebugLogError("invalid depth enum " + depth.depth);
            return 0;
        }
    }

    /// <summary>
    /// Cached dictionary of depths.
    /// </summary>
    private static Dictionary<DepthEnum, float> _depthLookup = null;

    /// <summary>
    /// Gets a lookup table of depths.
    /// </summary>
    /// <value>The depth lookup.</value>
    private static Dictionary<DepthEnum, float> depthLookup
    {
        get
        {
            if (Depth._depthLookup == null)
            {
                Depth._depthLookup = new Dictionary<DepthEnum, float>();
                int index = 0;
                foreach (DepthEnum depth in Enum.GetValues(typeof(DepthEnum)))
                {
                    Depth._depthLookup[depth] = ((float)index) / (float)(Enum.GetValues(typeof(DepthEnum)).Length);
                    index++;
                }
            }

            return Depth._depthLookup;
        }
    }
}
