/*
 * Fires pooled projectiles from a shared ProjectileList while FireStart has been called and
 * FireEnd has not. Update calls Fire on about three frames in four, and Fire fires as many shots
 * as fireRate allows since the last one. Each shot takes a free projectile from the pool, places
 * it at projectileStartPoint with a random offset, launches it, and passes range and force to its
 * ProjectileDecals. An empty clip starts a Reload coroutine, and LateUpdate shows the muzzle flash
 * and loops the audio only on frames where a shot was fired.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Firearm : MonoBehaviour { // ### Change name of class if new name of script ###

public GameObject projectileManager;
public ProjectileList projectileList;
public Transform projectileStartPoint;
public float projectileSpeed;
public ProjectileDecals currentProjectileDecals;
public ParticleEmitter trailParticleEmitter;
public float range;
public float fireRate;
public float force;
public float damage;
public int bulletsPerClip;
public int clips;
public float reloadTime;
public int bulletsLeft;
private float nextFireTime;
private int m_LastFrameShot;
public int nowBullet;

private ParticleEmitter hitParticles;
public Renderer muzzleFlash;

public Firearm() {
projectileSpeed = 50;
range = 100.0f;
fireRate = 0.05f;
force = 20.0f;
damage = 5.0f;
bulletsPerClip = 50;
clips = 100;
reloadTime = 0.1f;
// -1 never matches a frame count, so LateUpdate hides the flash until the first shot.
m_LastFrameShot = -1;
}

public void Start() {
hitParticles = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
// projectileManager must be assigned and must carry a ProjectileList.
projectileList = (ProjectileList)projectileManager.GetComponent(typeof(ProjectileList));

if (hitParticles) hitParticles.emit = false;
bulletsLeft = bulletsPerClip;
}

public void Update() {
    if (nowBullet == 1) {
    // Integer Random.Range excludes the max, so it returns 0 to 3 and only 1 to 3 fire, about
    // three frames in four.
    if (UnityEngine.Random.Range(0,4) > 0) {Fire();}
    }

}

 public void FireStart () {
    nowBullet = 1;
    // Zeroing nextFireTime lets Fire's catch-up check below reset the timing to the current frame
    // on the first call.
    nextFireTime = 0;
}
 
public void FireEnd () {
    nowBullet = 0;
}
      
public void LateUpdate() {
    if (muzzleFlash) {
      if (m_LastFrameShot == Time.frameCount)  {                
          muzzleFlash.transform.localRotation = Quaternion.Euler(muzzleFlash.transform.localEulerAngles.x, muzzleFlash.transform.localEulerAngles.y, Random.value * 360);
          muzzleFlash.enabled = true;
          if(GetComponent<AudioSource>()){
          if(!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();
          GetComponent<AudioSource>().loop = true;
          }
      }
      else{
          muzzleFlash.enabled = false;
          if(GetComponent<AudioSource>()) GetComponent<AudioSource>().loop = false;
      }
  }
}

public void Fire() {
if (bulletsLeft == 0) {return;}
// If more than one fireRate has passed since the scheduled shot, timing restarts from the previous
// frame so a pause does not release a backlog of shots.
if ((Time.time - fireRate) > nextFireTime) {
    nextFireTime = Time.time - Time.deltaTime;
}
// Fires every shot due this frame: with deltaTime 0.12 and fireRate 0.05, nextFireTime starts at
// t-0.12 and shots fire at -0.12, -0.07 and -0.02, which leaves it at t+0.03.
while (nextFireTime < Time.time && bulletsLeft != 0) {
    FireOneShot();
    nextFireTime += fireRate;
}
}
    
public void FireOneShot() { 

projectileList.FindAvProjectiles();

// Parenting to the start point first makes the local position and rotation below relative to the
// muzzle, with a random offset of -2 to 2 units on x and y.
projectileList.currentProjectile.transform.parent = projectileStartPoint.transform;
projectileList.currentProjectile.GetComponent<Renderer>().enabled = false;
projectileList.currentProjectile.transform.localPosition = new Vector3(Random.value*4-2,Random.value*4-2,0);
projectileList.currentProjectile.transform.localRotation = Quaternion.identity;
projectileList.currentProjectile.GetComponent<Rigidbody>().isKinematic = false;
// Velocity is projectileSpeed along the muzzle's forward axis, taken while the projectile is still
// parented.
projectileList.currentProjectile.GetComponent<Rigidbody>().velocity = projectileList.currentProjectile.transform.TransformDirection(new Vector3(0,0,projectileSpeed));

// Unparenting keeps the world pose, so the projectile then flies independently of the weapon.
projectileList.currentProjectile.transform.parent = null;

projectileList.currentProjectile.transform.localScale = new Vector3(0.2f, 0.2f, 1);

currentProjectileDecals = (ProjectileDecals)projectileList.currentProjectile.GetComponent(typeof(ProjectileDecals));
// These flags take the projectile out of the pool, and the range, force and firing position let
// its ProjectileDecals stop it and push what it hits.
if (currentProjectileDecals) {
   currentProjectileDecals.trailRenderer.enabled = true;
   currentProjectileDecals.beingFired = true;
   currentProjectileDecals.available = false;
   currentProjectileDecals.projectileForce = force;
   currentProjectileDecals.projectileRange = range;
   currentProjectileDecals.firingPosition = projectileStartPoint.position;
}

// The just-launched projectile now has available false, so this second scan drops it from the free
// list and readies the next one.
projectileList.FindAvProjectiles();

bulletsLeft--;

    // Recording the frame lets LateUpdate show the flash and sound on this frame.
    m_LastFrameShot = Time.frameCount;
    enabled = true;

if (bulletsLeft == 0) {
StartCoroutine(Reload());
}

}

public IEnumerator Reload() {
yield return new WaitForSeconds(reloadTime);

// With no clips left, bulletsLeft stays 0 and Fire returns at once.
if (clips > 0) {
    clips--;
    bulletsLeft = bulletsPerClip;
}
}

public int GetBulletsLeft () {
return bulletsLeft;
}
}
