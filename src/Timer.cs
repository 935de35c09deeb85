/*
 * Adds each frame's deltaTime while on, so endTimer returns the seconds since startTimer; the
 * total persists until resetTimer clears it.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    private bool timerOn;
    private float elapsedTime;

    public void startTimer()
    {
        timerOn = true;
    }
    public float endTimer()
    {
        timerOn = false;
        return elapsedTime;
    }

    public void resetTimer()
    {
        elapsedTime = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if(timerOn){
            elapsedTime += Time.deltaTime;
        }
        
    }
}
