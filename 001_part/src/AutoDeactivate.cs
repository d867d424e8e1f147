using UnityEngine;

[System.Serializable]
public class AutoDeactivate : MonoBehaviour { // ### Change name of class if new name of script ###

public float deactivateTime;
public float timer;
 public void Start () {
    timer = deactivateTime;
}

public void Update () {
    // Counts down only while active; on expiry the timer is refilled so it restarts when
    // reactivated.
    timer -= Time.deltaTime;
    if(timer < 0){
        timer = deactivateTime;
        gameObject.SetActive(false);
    }
}
}
