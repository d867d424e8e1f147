/*
 * Makes the object's Light flicker through a coroutine that sets a random intensity between the
 * min and max values, then waits flickerSpeed seconds, and repeats forever.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FTME02_RandomLight : MonoBehaviour { // ### Change name of class if new name of script ###

    public float minFlickerIntensity;
    public float maxFlickerIntensity;
    public float flickerSpeed;
    private int randomizer;
 
    public FTME02_RandomLight() {
        minFlickerIntensity = 2;
        maxFlickerIntensity = 5;
        flickerSpeed = 0.7f;
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so returning Main starts the endless loop.
    /// </summary>
    public IEnumerator Start () {
        return Main();
    }
 
    public IEnumerator Main () {
        while (true) {
            if (randomizer == 0) GetComponent<Light>().intensity = Random.Range(minFlickerIntensity, maxFlickerIntensity);
            else GetComponent<Light>().intensity = Random.Range(minFlickerIntensity, maxFlickerIntensity);
            randomizer = (int)Random.Range(0, 1.1f);
            // The wait keeps the loop from running every frame; each pass costs flickerSpeed
            // seconds.
            yield return new WaitForSeconds (flickerSpeed);
        }
    }
}
