/*
 * When enabled, sets the sibling QUALARAText to "v: " plus the build version, for example "v: 12".
 */
using UnityEngine;

public class BuildVersionText : MonoBehaviour
{
    public void OnEnable()
    {
        GetComponent<QUALARAText>().SetUnlocalizedText("v: " + BuildVersion.version.ToString());
    }
}
