/*
 * Toggles this object's light between off and intensity 0.4 each time the Up Arrow is pressed.
 */
using UnityEngine;

[System.Serializable]
public class FTME02_LightVisible : MonoBehaviour { // ### Change name of class if new name of script ###

    public Light myLight;
 
    public FTME02_LightVisible() {
    }
 
    public void Start () {
        myLight = (Light)GetComponent (typeof(Light));
    }
 
    public void Update () {
        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            // Any nonzero intensity counts as on and is switched off, not only 0.4.
            if (myLight.intensity == 0) myLight.intensity = 0.4f;
            else myLight.intensity = 0;
        }
    }
}
