/*
 * Slides its object down each frame until it rests at a fixed height, with both speed and height
 * scaled by the grandparent's x position divided by 360.
 */
using UnityEngine;

public class FallingSteamAr : MonoBehaviour {
    public float speed;
    private float posY;
    private bool isFalling;
    private float screenScale;

    // Use this for initialization
    void Start() {
        screenScale = transform.parent.parent.position.x / 360.0f;
        isFalling = true;
        // This replaces any inspector speed. With a scale of 1 the object falls 20 per frame, so
        // it goes from 1000 to 400 in 30 frames.
        speed = 20 * screenScale;
    }

    // Update is called once per frame
    void Update() {
        if (isFalling) {
            posY = transform.position.y - speed;
            if (posY > screenScale * 400) {
                transform.position = new Vector3(transform.position.x, posY, transform.position.z);
            }
            else {
                transform.position = new Vector3(transform.position.x, 400 * screenScale, transform.position.z);
                isFalling = false;
            }
        }
    }
}
