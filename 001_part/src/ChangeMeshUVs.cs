/*
 * Builds a UV array for the object's mesh in Start, setting only its first four entries, and
 * writes it back to the mesh every frame.
 */
using UnityEngine;

[System.Serializable]
public class ChangeMeshUVs : MonoBehaviour { // ### Change name of class if new name of script ###
public Vector2[] uvs;
public Mesh mesh;
public ChangeMeshUVs() {}
public void Start () {
    mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
    Vector3[] vertices = mesh.vertices;
    uvs = new Vector2[vertices.Length];
    // Needs a mesh with at least four vertices; any vertices beyond four keep zero UVs.
    uvs[0] = new Vector2(0.5f, 0.5f);
    uvs[1] = new Vector2(1, 0);
    uvs[2] = new Vector2(0.5f, 0);
    uvs[3] = new Vector2(1, 0.5f);
}

public void Update () {
    mesh.uv = uvs;
}
}
