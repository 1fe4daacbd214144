/*
 * Each frame, including in edit mode, sets every loaded material's shader to Mobile/VertexLit.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MaterialTester : MonoBehaviour {

    public Cubemap map;

    void Update() {
        foreach (Material mat in (Material[])Resources.FindObjectsOfTypeAll(typeof(Material))) {
            mat.shader = Shader.Find("Mobile/VertexLit");
        }
    }

}
