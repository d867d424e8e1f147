using UnityEngine;

[System.Serializable]
public class GetMeshUVsCoordinates : MonoBehaviour { // ### Change name of class if new name of script ###
public Vector2[] uvs;
public GetMeshUVsCoordinates() {}
public void Start() {
    Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
    uvs = mesh.uv;

}

public void Update () {}
}
