/*
 * Draws a short green line along the skater's forward axis and writes the skater's lState near its
 * on-screen position. Awake caches the Skater, and Start adds the LineRenderer that LateUpdate
 * updates every frame.
 */
using UnityEngine;

/// <summary>
/// Debug routines for skate
/// </summary>
[RequireComponent(typeof (Skater))]
public class SkaterDebug : MonoBehaviour
{
    private Skater skater;
    private Camera cam;
    private LineRenderer debugLines;

    void Awake()
    {
        skater = GetComponent<Skater>();
        
    }

    // Use this for initialization
    public void Start()
    {
        debugLines = skater.gameObject.AddComponent<LineRenderer>();
        // Local space makes the line's points move and turn with the skater's transform.
        debugLines.useWorldSpace = false;
        debugLines.enabled = true;
        debugLines.SetVertexCount(2);
        debugLines.SetColors(Color.green, Color.green);
    }
    
    void LateUpdate ()
    {
        Vector3 forward = skater.gameObject.transform.rotation * Vector3.forward;
        forward = Quaternion.Inverse(skater.gameObject.transform.rotation) * forward;

        debugLines.SetPosition(0, new Vector3(0, 0, 0));
        debugLines.SetPosition(1, forward);
    }

    void OnGUI()
    {
        GUI.color = Color.black;
        Vector3 dPos = camera.WorldToScreenPoint(skater.gameObject.transform.position);

        // Centres an 80x40 box on the projected point. For example, x=300 gives a left edge at
        // 260.
        Rect rect = new Rect(dPos.x - 40, dPos.y - 20, 80, 40);

        GUI.Label(rect, skater.lState.ToString());
    }

}
