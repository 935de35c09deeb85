/*
 * Loads the level's sound clips from Resources in Start and plays them by name through one shared
 * AudioSource via the static playSound. Clips and source are static, so any script can call
 * playSound, but only after some instance's Start has run; before that the source is null.
 */
using UnityEngine;

public class LevelSoundManager : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from Resources paths; Resources.Load gives null for a path with no asset.
    /// </summary>
    public static AudioClip jumpSound, upgradeSound, upgradeFailSound, crouchSound, useItemSound, buySound;
    public static AudioClip collectSound, gameOverSound, interactSound, openMenuSound;

    /// <summary>
    /// The AudioSource of the last instance to run Start, shared by every playSound call.
    /// </summary>
    static AudioSource audioSrc;
    // Start is called before the first frame update
    void Start()
    {
        jumpSound = Resources.Load<AudioClip>("LevelScene/Jump 4");
        upgradeSound = Resources.Load<AudioClip>("LevelScene/Power Up 2");
        upgradeFailSound = Resources.Load<AudioClip>("LevelScene/Robo Error");
        crouchSound = Resources.Load<AudioClip>("LevelScene/Hit 4");
        useItemSound = Resources.Load<AudioClip>("LevelScene/Coin 6");
        buySound = Resources.Load<AudioClip>("LevelScene/Coin 5");
        collectSound = Resources.Load<AudioClip>("LevelScene/Collect 2");
        gameOverSound = Resources.Load<AudioClip>("LevelScene/Magic Dark");
        interactSound = Resources.Load<AudioClip>("LevelScene/Magic Spell 1");
        openMenuSound = Resources.Load<AudioClip>("LevelScene/Action Misc 12");

        audioSrc = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Maps a fixed name to its clip and plays it as a one-shot, so overlapping sounds do not cut
    /// each other off; an unlisted name plays nothing.
    /// </summary>
    public static void playSound(string soundName)
    {
        switch(soundName)
        {
            case "jump":
                audioSrc.PlayOneShot(jumpSound);
                break;
            case "upgrade_success":
                audioSrc.PlayOneShot(upgradeSound);
                break;
             case "upgrade_fail":
                audioSrc.PlayOneShot(upgradeFailSound);
                break;
            case "crouch":
                audioSrc.PlayOneShot(crouchSound);
                break;
            case "use_item":
                audioSrc.PlayOneShot(useItemSound);
                break;
            case "buy":
                audioSrc.PlayOneShot(buySound);
                break;
            case "collect":
                audioSrc.PlayOneShot(collectSound);
                break;
            case "game_over":
                audioSrc.PlayOneShot(gameOverSound);
                break;
            case "interact":
                audioSrc.PlayOneShot(interactSound);
                break;
            case "open_menu":
                audioSrc.PlayOneShot(openMenuSound);
                break;
        }
    }
}
