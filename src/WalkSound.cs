using UnityEngine;

/// <summary>
/// footstepSound has no caller in this script, so it is presumably called from an animation event
/// by name.
/// </summary>
public class WalkSound : MonoBehaviour
{
    public AudioSource footstep;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void footstepSound()
    {
        footstep.Play();
    }
}
