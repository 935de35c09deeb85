using UnityEngine;

//This class is basically the same as LevelSoundManager and SoundManager

public class BattleSoundManager : MonoBehaviour
{
    /// <summary>
    /// Static so playSound needs no reference. Clips and source come from the last instance whose
    /// Start ran.
    /// </summary>
    static AudioClip menuSound, useItemSound;
    static AudioSource audioSrc;

    // Start is called before the first frame update
    void Start()
    {
        menuSound = Resources.Load<AudioClip>("LevelScene/Action Misc 12");
        useItemSound = Resources.Load<AudioClip>("LevelScene/Coin 6");

        audioSrc = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unknown names are ignored; a call before any Start has no source.
    /// </summary>
    public static void playSound(string soundName)
    {
        switch (soundName)
        {
            case "menu": audioSrc.PlayOneShot(menuSound); break;
            case "use_item": audioSrc.PlayOneShot(useItemSound); break;
            default: break;
        }
    }
}
