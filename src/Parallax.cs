/*
 * Moves a sprite each frame to its starting x plus parallaxFX times the camera's x, keeping y and
 * z. A parallaxFX of 0 pins the sprite in place, and 1 moves it with the camera.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    private float length, startPos;
    public GameObject cam;
    public float parallaxFX;

    void Start()
    {
        startPos = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }

    void Update()
    {
        transform.position = new Vector3(startPos + cam.transform.position.x * parallaxFX, transform.position.y, transform.position.z);
    }
}
