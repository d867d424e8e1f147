/*
 * Drives one pooled projectile. While beingFired, it measures distance from firingPosition, stops
 * the projectile once projectileRange is reached, and raycasts ahead each frame. A hit on a
 * collider tagged Bullet turns the projectile into a bullet-hole decal stuck to that surface, with
 * UVs from one of three cells and a wood particle effect shown. The available and beingFired flags
 * are shared with Firearm, which sets them on launch, and with ProjectileList, which reads them to
 * decide which projectiles are free. A projectile that is not flying, is off every camera and is
 * far from a player is hidden.
 */
using UnityEngine;

[System.Serializable]
public class ProjectileDecals : MonoBehaviour { // ### Change name of class if new name of script ###

public GameObject projectileManager;
public ProjectileList projectileList;
public ProjectileDecals projectileDecals;
public Transform particles;
public ProjectileParticles particleScript;
public Transform trail;
public TrailRenderer trailRenderer;
public bool beingFired;
public bool available;
public Material bulletHolesMaterial;
public Material bloodMaterial;
public int generalMaterials;
public int concreteMaterials;
public int metalMaterials;
public int woodMaterials;
public int glassMaterials;
public int bloodMaterials;
public int bloodLargeMaterials;
public Mesh mesh;
public Vector2[] uvs;
public int randomMaterial1;
public int randomMaterial2;
public int randomMaterial3;
public int randomMaterial4;
public int randomMaterial5;
public int randomMaterial6;
public int randomMaterial7;
public float offsetFromSurface;
public float raycastDistance;
public float resetDistance;
public float projectileForce;
public float projectileRange;
public Vector3 firingPosition;
public float distanceFired;
public Transform Projectile;

public ProjectileDecals() {
// A small offset along the normal keeps the decal just above the hit surface.
offsetFromSurface = 0.001f;
raycastDistance = 1;
// World distance beyond which an offscreen projectile that is not flying gets hidden.
resetDistance = 20;
}

public void Start() {
Projectile = transform;
// projectileManager must be assigned and must carry a ProjectileList.
projectileList = (ProjectileList)projectileManager.GetComponent(typeof(ProjectileList));
projectileDecals = (ProjectileDecals)GetComponent(typeof(ProjectileDecals));
mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
Vector3[] vertices = mesh.vertices;
// Sized to the vertex count, but Update writes only the first four entries, so the mesh needs at
// least four vertices.
uvs = new Vector2[vertices.Length];
// Integer Random.Range excludes the max, so each index is 0 to count-1, and a count of 0 gives 0.
randomMaterial1 = UnityEngine.Random.Range(0,generalMaterials);
randomMaterial2 = UnityEngine.Random.Range(0,concreteMaterials);
randomMaterial3 = UnityEngine.Random.Range(0,metalMaterials);
randomMaterial4 = UnityEngine.Random.Range(0,woodMaterials);
randomMaterial5 = UnityEngine.Random.Range(0,glassMaterials);
randomMaterial6 = UnityEngine.Random.Range(0,bloodMaterials);
randomMaterial7 = UnityEngine.Random.Range(0,bloodLargeMaterials);

// Find expects child objects named Particles and Trail that carry these components.
particles = Projectile.Find("Particles");
particleScript = (ProjectileParticles)particles.GetComponent(typeof(ProjectileParticles));
trail = Projectile.Find("Trail");
trailRenderer = (TrailRenderer)trail.GetComponent(typeof(TrailRenderer));

}

public void Update() {
    // Only projectiles that are not flying, still drawn and outside every camera are checked.
    if (!beingFired && GetComponent<Renderer>().enabled && GetComponent<Renderer>().isVisible == false) {
    foreach(Transform player  in projectileList.allPlayers) 
        {
            float distance = Vector3.Distance(player.position, Projectile.position);
            // Being farther than resetDistance from any single player is enough to hide it.
            if (distance > resetDistance) {
                // available is left unchanged, so a stopped decal with available false is treated
                // as free by ProjectileList.FindAvProjectiles and can be fired again.
                GetComponent<Rigidbody>().isKinematic = true;    
                trailRenderer.enabled = false;
                GetComponent<Renderer>().enabled = false;
                beingFired = false;
            }
        }
    }

    if (beingFired) {
    distanceFired = Vector3.Distance(firingPosition, Projectile.position);

    // With range 100 and speed 50, this triggers after about 2 seconds of flight.
    if (distanceFired >= projectileRange) {
    GetComponent<Rigidbody>().isKinematic = true;
    trailRenderer.enabled = false;
    GetComponent<Renderer>().enabled = false;
    beingFired = false;
    }
    
    // After a range stop earlier in the frame, the projectile is kinematic and no raycast is made.
    if (GetComponent<Rigidbody>().isKinematic == false) {
    RaycastHit hitDecal;
    Debug.DrawRay (Projectile.position, Projectile.forward*raycastDistance, Color.red);
    // Casts raycastDistance ahead along the projectile's forward axis.
    if (Physics.Raycast (Projectile.position, Projectile.forward, out hitDecal, raycastDistance))
    {
        // Only colliders tagged Bullet get decals; other hits leave the projectile flying.
        if(hitDecal.transform.CompareTag ("Bullet"))
        {
        GetComponent<Rigidbody>().isKinematic = true;
        
        trailRenderer.enabled = false;
        
        // Faces the surface normal, then spins 10 to 339 degrees about its own z axis so the holes
        // vary.
        Projectile.rotation = Quaternion.LookRotation(hitDecal.normal);
        Projectile.eulerAngles = new Vector3(Projectile.eulerAngles.x, Projectile.eulerAngles.y, Projectile.eulerAngles.z + (UnityEngine.Random.Range(10,340)));
        Projectile.position = hitDecal.point + hitDecal.normal * offsetFromSurface;
        // Parenting to the hit object makes the decal follow it if it moves.
        Projectile.parent = hitDecal.transform;

        beingFired = false;
        available = false;
       
        //Get the randomMaterial and Mesh coordinates of that material.

        randomMaterial4++;
        // Cycles the wood cell: with woodMaterials 3 the values go 1, 2, 0, 1 and so on; an index
        // above 2 sets no UVs and reuses the previous ones.
        if (randomMaterial4 >= woodMaterials){randomMaterial4 = 0;}

        if (randomMaterial4 == 0) {
            uvs[0] = new Vector2(0, 0.205f);
            uvs[1] = new Vector2(0.205f, 0);
            uvs[2] = new Vector2(0, 0);
            uvs[3] = new Vector2(0.205f, 0.205f);
        }
        if (randomMaterial4 == 1) {
            uvs[0] = new Vector2(0.24f, 0.185f);
            uvs[1] = new Vector2(0.48f, -0.01f);
            uvs[2] = new Vector2(0.24f, -0.01f);
            uvs[3] = new Vector2(0.48f, 0.185f);
        }
        if (randomMaterial4 == 2) {
            uvs[0] = new Vector2(0.48f, 0.222f);
            uvs[1] = new Vector2(0.718f, -0.01f);
            uvs[2] = new Vector2(0.48f, -0.01f);
            uvs[3] = new Vector2(0.718f, 0.222f);
        }

        // The whole array is assigned back because mesh.uv returns a copy, so editing its entries
        // in place would not change the mesh.
        mesh.uv = uvs;
        
        GetComponent<Renderer>().material = bulletHolesMaterial;
             
        GetComponent<Renderer>().enabled = true;
        
        // particleScript.wood must be assigned; activating it shows the wood hit effect.
        particleScript.wood.gameObject.SetActive(true);
        // After LookRotation the back axis points into the surface, so this pushes the hit
        // rigidbody inward.
        if (hitDecal.rigidbody) hitDecal.rigidbody.AddForceAtPosition(projectileForce * Projectile.TransformDirection(Vector3.back), hitDecal.point);
         }
    }
    }
    } else distanceFired = 0;
}
}
