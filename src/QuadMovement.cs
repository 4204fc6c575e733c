using UnityEngine;

public class QuadMovement : MonoBehaviour {
    public float velocidad;

    public Renderer renderer;

    // Update is called once per frame
    void FixedUpdate () {
        // The offset tracks absolute time, so at velocidad 0.1 and 10 s the texture has scrolled
        // one full repeat.
        renderer.material.mainTextureOffset = new Vector2(0f, Time.time * velocidad);
    }
}
