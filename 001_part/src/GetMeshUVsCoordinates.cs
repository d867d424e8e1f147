using UnityEngine;

[System.Serializable]
public class GetMeshUVsCoordinates : MonoBehaviour { // ### Change name of class if new name of script ###
public Vector2[] uvs;
public GetMeshUVsCoordinates() {}
public void Start() {
    Mesh mesh = (Mesh)((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
    Vector3[] vertices = mesh.vertices;
    uvs = new Vector2[vertices.Length];
    // Replaces the freshly allocated array with the mesh's own UV copy.
    uvs = mesh.uv;

}

public void Update () {}
}
