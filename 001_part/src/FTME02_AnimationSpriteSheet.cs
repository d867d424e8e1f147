/*
 * Plays a sprite-sheet animation by pointing the renderer's main texture at one cell of a uvX by
 * uvY grid each frame, advancing fps cells per second and looping.
 */
using UnityEngine;

[System.Serializable]
public class FTME02_AnimationSpriteSheet : MonoBehaviour { // ### Change name of class if new name of script ###

    public int uvX;
    public int uvY;
    public float fps;
 
    public FTME02_AnimationSpriteSheet() {
        uvX = 4;
        uvY = 2;
        fps = 24;
    }
 
    void Update(){
        int index = (int)(Time.time * fps);
        index = index % (uvX * uvY);
     
        Vector2 size = new Vector2(1.0f / uvX, 1.0f / uvY);
     
        int uIndex = index % uvX;
        int vIndex = index / uvX;
     
        // Rows are counted from the top: with the 4x2 grid, size is (0.25, 0.5) and index 5 gives
        // u=1, v=1, so the offset is (0.25, 0); row 0 would give a y offset of 0.5.
        Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
     
     
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
    }
}
