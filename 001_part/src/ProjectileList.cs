/*
 * Holds the shared projectile pool. Start collects players from the children of the players object
 * and projectiles from this object's own children, and sets currentPlayer to the last player whose
 * AudioListener is enabled. FindAvProjectiles is called by Firearm before and after each shot. It
 * syncs availableProjectiles with each projectile's ProjectileDecals flags and sets
 * currentProjectile to the first free one.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ProjectileList : MonoBehaviour { // ### Change name of class if new name of script ###

public GameObject players;
public Transform currentPlayer;
public List<Transform> allPlayers = new List<Transform>();
public List<GameObject> allProjectiles = new List<GameObject>();
public bool noAvailableProjectiles;
public List<GameObject> availableProjectiles = new List<GameObject>();
public List<GameObject> removableProjectiles = new List<GameObject>();
public GameObject currentProjectile;

public void Start() {
    foreach(Transform player  in players.transform) 
    {
    allPlayers.Add(player.transform);
    }
    foreach(Transform projectile  in transform) 
    {
    allProjectiles.Add(projectile.gameObject);
    }
    foreach(Transform player  in allPlayers) 
    {
        // Every player needs an AudioListener, or Listener is null here.
        AudioListener Listener = (AudioListener)player.GetComponent(typeof(AudioListener));

        if (Listener.enabled) 
        {
            currentPlayer = player;
        }
    }
   }

public void Update() {
}

public void FindAvProjectiles() {
     foreach(GameObject projectile in allProjectiles) {
     ProjectileDecals getScript = (ProjectileDecals)projectile.GetComponent(typeof(ProjectileDecals));  
         // A projectile that is not flying and not yet listed is added and marked available, so a
         // stopped decal rejoins the pool.
         if (getScript.available == false && getScript.beingFired == false && availableProjectiles.Contains(projectile) == false) {
         availableProjectiles.Add(projectile);
         getScript.available = true;
         }
    }
    
    foreach(GameObject projectile in availableProjectiles) {
    ProjectileDecals getScript = (ProjectileDecals)projectile.GetComponent(typeof(ProjectileDecals));
        // Entries whose available flag was cleared, as Firearm does on launch, are gathered first
        // and removed in a separate loop, since availableProjectiles cannot change while it is
        // being iterated.
        if (getScript.available == false && removableProjectiles.Contains(projectile) == false) {
        removableProjectiles.Add(projectile);
        }
    }
    
    foreach(GameObject projectile in removableProjectiles) {
    currentProjectile = null;
    availableProjectiles.Remove(projectile);
}
    
if (removableProjectiles != null) {
    removableProjectiles.Clear();
}

// With no free projectile, currentProjectile stays as it was, or null if this call removed
// anything.
if (availableProjectiles.Count > 0) {
    currentProjectile = availableProjectiles[0];
}
}
}
