using UnityEngine;

[System.Serializable]
public class FTME02_AnimationScrollTexture : MonoBehaviour { // ### Change name of class if new name of script ###

    public float Speed = 0.25f;

	void FixedUpdate () {
        // Offset grows without bound with time; the texture wraps, so only the fractional part
        // matters visually. Negative speed scrolls the other way.
        float offset = Time.time * -Speed;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0f, offset);
	}
}
