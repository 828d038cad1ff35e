/*
 * Once StartTimer is called, counts targetTime down in fixed steps and logs once when it reaches
 * zero. ResetTimer puts it back to three seconds and stops it.
 */
using UnityEngine;

public class CountDown : MonoBehaviour
{

    private bool timerStart = false;
    public float targetTime = 3.0f; // in seconds, arbitrary

    void FixedUpdate()
    {
        if (timerStart)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each step
            // subtracts that fixed amount.
            targetTime -= Time.deltaTime;

            if (targetTime <= 0.0f)
            {
                Debug.Log("Fin");
                timerStart = false;
                
            }
        }
    }
    public void StartTimer()
    {
        timerStart = true;
    }
    public void ResetTimer()
    {
        targetTime = 3.0f; // in seconds, arbitrary
        timerStart = false;
    }
}
