/*
 * Counts a level's time down once per frame while timeStart is set and shows it as minutes and
 * seconds in timebar. countdowntimeSet loads the length, resumeCountDownTimer starts the count,
 * and reaching zero opens the time failed dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour {

    // timer vsriables
    bool timeStart;
    float timeLeft;
    float leveltime;
    float minutes;
    float seconds;
    public Text timebar;

    Game_Play_UI_Script ui_script;
    

    // Use this for initialization
    void Start ()
    {
        ui_script = GetComponent<Game_Play_UI_Script>();
       
    }

    
      // Update is called once per frame
    void Update () {
        if (timeStart)
        {
            countDownTimer();
        }
    }




    public void countDownTimer()
    {
        // Time.deltaTime is 0 while a dialog holds Time.timeScale at 0, so the clock halts during
        // pause.
        timeLeft -= Time.deltaTime;

        minutes = Mathf.Floor(timeLeft / 60);
        seconds = timeLeft % 60;

        // Formatting rounds, so a remainder such as 59.6 would show as 60; clamping keeps 119.6
        // seconds at 01:59.
        if (seconds > 59) seconds = 59;

        // Once the time goes negative, the clock stops and shows 00:00.
        if (minutes < 0)
        {
            timeStart = false;
            minutes = 0;
            seconds = 0;
        }
        timebar.text = string.Format("{00:00}:{1:00}", minutes, seconds);

        if (timeLeft <= 0)
        {
            ui_script.ShowDialog(1);
        }

    }

    public void stopCountDownTimer()
    {
        timeStart = false;
    }


    public void resumeCountDownTimer()
    {
        timeStart = true;
    }

    public void countdowntimeSet(float time)
    // times is in seconds
    {
        leveltime = time;
        timeLeft = leveltime;
    }
}
