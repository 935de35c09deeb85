/*
 * Turns the seconds a player took to type a word into a damage multiplier of 3, 2 or 1, with
 * looser limits on harder difficulties.
 */
using UnityEngine;

public class SpeedModifier : MonoBehaviour
{
    /// <summary>
    /// Being a field, the multiplier from the previous call is returned for an unknown difficulty,
    /// or 0 if no call has set it yet.
    /// </summary>
    private int speedMultiplier;
    public int getSpeedModifier(string diff, float speed)
    {
        // Upper-casing lets "easy" or "Hard" match too.
        switch (diff.ToUpper())
        {
            case "EASY":
                // Limits are inclusive: on EASY 2.0 s gives 3 and 2.5 s gives 2; MEDIUM and HARD
                // widen them, so 4 s gives 2 on both and 8 s gives 1 on HARD.
                if (speed <= 2)
                {
                    Debug.Log("Fast speed");
                    speedMultiplier = 3;
                }
                else if (speed <= 3)
                {
                    Debug.Log("Medium speed");
                    speedMultiplier = 2;
                }
                else
                {
                    Debug.Log("Slow speed");
                    speedMultiplier = 1;
                }
                break;
            case "MEDIUM":
                if (speed <= 2)
                {
                    Debug.Log("Fast speed");
                    speedMultiplier = 3;
                }
                else if (speed <= 5)
                {
                    Debug.Log("Medium speed");
                    speedMultiplier = 2;
                }
                else
                {
                    Debug.Log("Slow speed");
                    speedMultiplier = 1;
                }
                break;
            case "HARD":
                if (speed <= 3)
                {
                    Debug.Log("Fast speed");
                    speedMultiplier = 3;
                }
                else if (speed <= 7)
                {
                    Debug.Log("Medium speed");
                    speedMultiplier = 2;
                }
                else
                {
                    Debug.Log("Slow speed");
                    speedMultiplier = 1;
                }
                break;
            default:
                Debug.Log("Nothin' babes");
                break;
        }
        return speedMultiplier;
    }
}
