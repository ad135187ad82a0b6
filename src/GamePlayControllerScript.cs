/*
 * Sets up a gameplay scene for the level number saved under LevelNo: it activates that level's
 * object, starts the countdown on the sibling TimeScript and applies per-level changes. The saved
 * number is 1-based, so every array here is indexed with level_no - 1 and needs an entry for each
 * level. switchCamera and StartFireWorks reuse the level_no read in Start, so they work only after
 * Start has run.
 */
using UnityEngine;

public class GamePlayControllerScript : MonoBehaviour {
    int level_no;
    public GameObject[] levels;
    public GameObject endingStand;

    TimeScript time_script;

    public GameObject mainCamera;
    public GameObject[] finishedPointCameras;
    public GameObject[] Fireworks;
   

	// Use this for initialization
	void Awake () {
        // Fetched in Awake so that Start can use it no matter which script's Start runs first.
        time_script = GetComponent<TimeScript>();
    }

    void Start()
    {
        level_no = PlayerPrefs.GetInt("LevelNo", 1);
        levels[level_no - 1].SetActive(true);

        time_script.countdowntimeSet (120f);
		time_script.resumeCountDownTimer();
		// Time.timeScale keeps its value across scene loads, and the pause and result dialogs set
		// it to 0, so it is reset here.
		Time.timeScale = 1;

        switch (level_no) {

            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                endingStand.SetActive(false);
                break;
            case 5:
                break;
            case 6:
                endingStand.SetActive(false);
                break;
            case 7:
                break;
            case 8:
                endingStand.SetActive(false);
                break;
            case 9:
                endingStand.SetActive(false);
                break;
            case 10:
                endingStand.SetActive(false);
                // Replaces the 120-second default; countdowntimeSet also resets the remaining
                // time, so this later call decides the level's length.
                time_script.countdowntimeSet (180f);
                break;
            case 11:
                break;
            case 12:
                endingStand.SetActive(false);
                time_script.countdowntimeSet (150f);
                break;
            case 13:
                endingStand.SetActive(false);
                time_script.countdowntimeSet (150f);
                break;
            case 14:
                endingStand.SetActive(false);
                break;
            case 15:
                endingStand.SetActive(false);
                break;

        }
    }

    public void switchCamera()
    {
        mainCamera.SetActive(false);
        finishedPointCameras[level_no - 1].SetActive(true);
    }


    public void StartFireWorks()
    {
		SoundManager.Instance.FireWorksSound();
        Fireworks[level_no - 1].SetActive(true);
    }

}
