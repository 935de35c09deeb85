using UnityEngine;

public class DontDestory : MonoBehaviour
{
    //Can keep background music throughout levels by attaching this script
    //The first background music file will be the one that is played ALWAYS, no matter what scene we come from
    public static DontDestory Instance;
    /// <summary>
    /// The first instance survives scene loads. Any later copy, such as one created when its scene
    /// loads again, destroys itself.
    /// </summary>
    private void Start()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
