/*
 * Patrols a Rigidbody2D along x between minPos and maxPos by setting horizontal velocity each
 * frame while keeping the vertical velocity.
 */
using UnityEngine;

public class LeftAndRight : MonoBehaviour
{

    private Vector2 initPos;
    public float maxPos;
    public float minPos;
    private int direction;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        initPos = transform.position;
        direction = -1;
    }


    // Update is called once per frame
    void Update()
    {
        switch (direction)
        {
            case -1:
                // Once a bound is passed, velocity keeps its last value for that frame and only
                // the direction flips, so the next frame pushes the other way.
                if(transform.position.x > minPos)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, GetComponent<Rigidbody2D>().velocity.y);
                }
                else
                {
                    direction = 1;
                }
            break;

            case 1:
                if(transform.position.x < maxPos)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
                }
                else
                {
                    direction = -1;
                }
            break;
        }
    }
}
