/*
 * While canRotate is set, turns the object about its Z axis by speed degrees per second.
 */
using UnityEngine;

public class JustRotate : MonoBehaviour
{
    public bool canRotate = true;
    public float speed = 10f;
    void Update()
    {if(canRotate)
        transform.Rotate(speed * Vector3.forward * Time.deltaTime);
    }
}
