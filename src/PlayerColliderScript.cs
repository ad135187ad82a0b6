using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerColliderScript : MonoBehaviour
{
    GameObject game_play_controller;
    Game_Play_UI_Script ui_script;
    GamePlayControllerScript main_script;
    
    // Use this for initialization
    void Start()
    {
        game_play_controller = GameObject.Find("GamePlayController");
        ui_script = game_play_controller.GetComponent<Game_Play_UI_Script>();
        main_script = game_play_controller.GetComponent<GamePlayControllerScript>();
    }

    /// <summary>
    /// A gameover trigger shows the fail dialog at once. A FinishPoint trigger switches cameras,
    /// stops the clock and shows the result after a delay.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("gameover"))
        {
            ui_script.ShowDialog(1);
        }
        else if (other.gameObject.CompareTag("FinishPoint"))
        {
            main_script.switchCamera();
            game_play_controller.GetComponent<TimeScript>().stopCountDownTimer();
            // Started by name, so the coroutine method must keep the name ShowDialog.
            StartCoroutine("ShowDialog");
        }
    }

    IEnumerator ShowDialog()
    {
        main_script.StartFireWorks();
        // WaitForSeconds uses scaled time, so a pause that zeroes timeScale in these 3.5 s also
        // holds back the result.
        yield return new WaitForSeconds(3.5f);
        ui_script.ShowDialog(0);
    }

}
