using UnityEngine;

[System.Serializable]
public class ProjectileParticles : MonoBehaviour { // ### Change name of class if new name of script ###

/// <summary>
/// Impact effect objects, enabled per surface type by ProjectileDecals.
/// </summary>
public GameObject spark;
public GameObject concrete;
public GameObject dirt;
public GameObject wood;
public GameObject paper;
public GameObject glass;
public GameObject water;
public GameObject bloodSmall;
public GameObject bloodBig;
public GameObject generic;

public ProjectileParticles() {}

public void Start () {
}
}
