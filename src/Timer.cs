using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown shown as whole seconds in a Text; it starts stopped until StartTimer.
/// </summary>
public class Timer : MonoBehaviour
{
    float timeLeft; //TIME TO COUNTDOWN
    Text textTime; //TEXT REF TO CHANGE
    bool stop;

    void Start()
    {
        // Start runs after the first frame, so a StartTimer call before then would be stopped
        // here.
        stop = true; //TIMER STOPPED
    }

    // Update is called once per frame
    void Update()
    {
       //if stoped timer
        if (stop) return;

       //counter number
        timeLeft -= Time.deltaTime;

        //reset to zero
        if (timeLeft < 0.0f)
        {
            timeLeft = 0.0f;
            stop = true; 
        }
    }

    public void SetTextObject(Text text) //SET COUNTDOWN TEXT
    {
        textTime = text;
    }

    /// <summary>
    /// Stops and sets the time and text; the text object must already be set.
    /// </summary>
    public void SetTimer(float time) //SETS THE TIMER
    {
        stop = true;
        timeLeft = time;
        textTime.text = time.ToString("F0");
    }

    public void StartTimer() //START TIMER
    {
        stop = false;
        StartCoroutine(UpdateText());
    }

    /// <summary>
    /// Redraws every frame while running; the last value drawn may lag a frame behind the zero
    /// clamp.
    /// </summary>
    IEnumerator UpdateText()
    {
        while (!stop)
        {
            textTime.text = timeLeft.ToString("F0");
            yield return null;
        }
    }
}
