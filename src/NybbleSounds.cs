/*
 * Loads twelve battle clips from Resources into static fields when the object starts. playSound
 * then plays one of them through the serialized AudioSource, chosen by a name string. The strings
 * match the field names and not the clip file names, so the switch is the only link between them.
 */
using UnityEngine;

public class NybbleSounds : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; every sound in this class plays through this one source.
    /// </summary>
    [SerializeField]
    AudioSource audioSrc;

    /// <summary>
    /// Static, so the clips stay assigned at class level, and they are loaded again each time
    /// another instance starts.
    /// </summary>
    public static AudioClip laser1;
    public static AudioClip laser2;
    public static AudioClip charge;
    public static AudioClip explosion;
    public static AudioClip victory1;
    public static AudioClip victory2;
    public static AudioClip hurt;
    public static AudioClip death1;
    public static AudioClip death2;
    public static AudioClip death3;
    public static AudioClip ult1;
    public static AudioClip ult2;

    void Start()
    {
        // Resources paths are relative to a Resources folder and leave out the file extension.
        laser1 = Resources.Load<AudioClip>("BattleScene/Laser Shot");
        laser2 = Resources.Load<AudioClip>("BattleScene/Door Close Big");
        charge = Resources.Load<AudioClip>("BattleScene/Fall");
        explosion = Resources.Load<AudioClip>("BattleScene/Fireball");
        victory1 = Resources.Load<AudioClip>("BattleScene/Long Slide Up");
        victory2 = Resources.Load<AudioClip>("BattleScene/Sci-fi Transform");
        hurt = Resources.Load<AudioClip>("BattleScene/Hit 2");
        death1 = Resources.Load<AudioClip>("BattleScene/Explosion Sharp");
        death2 = Resources.Load<AudioClip>("BattleScene/Robo Error");
        death3 = Resources.Load<AudioClip>("BattleScene/Beam Up");
        ult1 = Resources.Load<AudioClip>("BattleScene/Magic Spell 3");
        ult2 = Resources.Load<AudioClip>("BattleScene/Gunshot");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// PlayOneShot layers each clip over any sound already playing on the source. A name not listed
    /// falls to default, and nothing plays.
    /// </summary>
    void playSound(string soundName)
    {
        switch (soundName)
        {
            case "laser1":
                audioSrc.PlayOneShot(laser1);
                break;
            case "laser2":
                audioSrc.PlayOneShot(laser2);
                break;
            case "charge":
                audioSrc.PlayOneShot(charge);
                break;
            case "explosion":
                audioSrc.PlayOneShot(explosion);
                break;
            case "victory1":
                audioSrc.PlayOneShot(victory1);
                break;
            case "victory2":
                audioSrc.PlayOneShot(victory2);
                break;
            case "hurt":
                audioSrc.PlayOneShot(hurt);
                break;
            case "death1":
                audioSrc.PlayOneShot(death1);
                break;
            case "death2":
                audioSrc.PlayOneShot(death2);
                break;
            case "death3":
                audioSrc.PlayOneShot(death3);
                break;
            case "ult1":
                audioSrc.PlayOneShot(ult1);
                break;
            case "ult2":
                audioSrc.PlayOneShot(ult2);
                break;
            default:
                break;
        }

    }
}
