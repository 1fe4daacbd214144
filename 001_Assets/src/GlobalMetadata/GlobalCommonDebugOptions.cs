/*
 * Asset holding switches that point debugging at a development server, plus its address.
 */
using UnityEngine;

public class GlobalCommonDebugOptions : ScriptableObject
{
    public bool DEBUG_USE_DEVELOPMENT_SERVER = false;

    public bool DEBUG_USE_DEVELOPMENT_SERVER_ON_BUILDS = false;

    public string DEBUG_DEVELOPMENT_SERVER_IP = string.Empty;
}
