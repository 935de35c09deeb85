/*
 * Each physics step moves the camera toward target plus offset by the share followSpeed times the
 * step time, clamped to 1; 10 × 0.02 s closes 20% of the gap.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float followSpeed = 10f;
    // Start is called before the first frame update
    void Start()
    {

    }

    public Transform target;

    public Vector3 offset;

    void FixedUpdate()
    {
        CameraFollow(target);
    }

    void CameraFollow(Transform thing)
    {

        Vector3 newPos = thing.position + offset;
        transform.position = Vector3.Lerp(transform.position, newPos, followSpeed * Time.deltaTime);
    }
}
