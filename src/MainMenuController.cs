/*
 * Runs the main menu: it resets the time scale, shows cpDlg, matches the sound icons to the saved
 * setting and displays the saved coin total. The first child of dialogs is a shared container
 * whose child 0 is the settings panel and child 1 the exit confirmation, and each open or close
 * toggles both the container and the panel. Settings write the chosen control scheme and the sound
 * flag to PlayerPrefs, other buttons open external pages or load the level selection scene, and
 * OnYes quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    public Slider volume_slider;
    public GameObject dialogs;
    public Text coins_text;

    GameObject soundOn;
    GameObject soundOff;
    public GameObject loading;
    public GameObject cpDlg;

  
    // Use this for initialization
    void Start()
    {
        // Returning here through OnHome from a paused gameplay scene leaves Time.timeScale at 0,
        // so it is reset first.
        Time.timeScale = 1;
        cpDlg.SetActive(true);
        // GameObject.Find returns only active objects, so both icons must be active in the scene
        // when Start runs; setGamePlaySound then hides one of them.
        soundOn = GameObject.Find("Sound_on");
        soundOff = GameObject.Find("Sound_off");

        setGamePlaySound();

      
        int coins = PlayerPrefs.GetInt("coins", 0);
        coins_text.text = coins.ToString();
    }

    public void onSettings()
    {
        clickSound();
        dialogs.transform.GetChild(0).gameObject.SetActive(true);
        dialogs.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
    }

    public void onPlay()
    {
        clickSound();
        AdsManager.Instance.showInterstatial();
        loading.SetActive(true);
        SceneManager.LoadScene("LevelSelection");
    }

    public void onRate()
    {
        clickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.moldoogames.bmxbicyclequadstuntsracerbikessimulator17");
    }

    public void onMore()
    {
        clickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Ralvevan+Games");
    }

    public void RikshawGameLink()
    {
        clickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.moldoogames.hillclimbracingtuktukautorikshawtaxi20173d");
    }

    public void ImpossibleBMXBikeGameLink()
    {
        clickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.moldoogames.impossiblebmxbikestracks");
    }

    public void onExit()
    {
        clickSound();
        AdsManager.Instance.showInterstatial();
        // The ad call comes before the confirmation opens; OnNo closes it again and OnYes quits.
        dialogs.transform.GetChild(0).transform.gameObject.SetActive(true);
        dialogs.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(true);
    }

    public void onFacebook()
    {
        clickSound();
        Application.OpenURL("https://www.facebook.com/moldoogames/");
    }

    public void onTwitter()
    {
        clickSound();
        Application.OpenURL("https://twitter.com/RalvevanGames");
    }

    public void onGooglePlus()
    {
        Application.OpenURL("https://plus.google.com/communities/108294655604096990960?sqinv=eWtqZkVteG1fUGthZ014MmlLZG1Ld1dBMXU0Zkhn");
    }

    public void OnNo()
    {
        clickSound();
        dialogs.transform.GetChild(0).transform.gameObject.SetActive(false);
        dialogs.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(false);
    }

    public void OnYes()
    {
        clickSound();
        Application.Quit();
    }

    /// <summary>
    /// Closes the settings panel first, then saves the choice as a string under controls; a value
    /// other than 0 to 2 saves nothing but still closes the panel.
    /// </summary>
    public void OnControls(int i)
    {
        hideDialog();
        switch (i)
        {
            case 0:
                PlayerPrefs.SetString("controls", "button_controls");
                break;
            case 1:
                PlayerPrefs.SetString("controls", "steering_controls");
                break;
            case 2:
                PlayerPrefs.SetString("controls", "tilt_controls");
                break;
        }
    }

    public void hideDialog()
    {
        clickSound();
        dialogs.transform.GetChild(0).gameObject.SetActive(false);
        dialogs.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
    }

    public void clickSound()
    {
      SoundManager.Instance.ButtonSound();
    }

    /// <summary>
    /// Called while sound is on, this mutes: it shows the off icon, stores 0 and stops the gameplay
    /// sound, and SoundOff does the reverse and stores 1.
    /// </summary>
    public void SoundOn()
    {
        soundOff.SetActive(true);
        soundOn.SetActive(false);
        PlayerPrefs.SetInt("sound", 0);
        SoundManager.Instance.StopGamePlaySound();
    }

    public void SoundOff()
    {
        soundOff.SetActive(false);
        soundOn.SetActive(true);
         PlayerPrefs.SetInt("sound", 1);
         SoundManager.Instance.StartGamePlaySound();
		
    }

    public void setGamePlaySound()
    {
        // A missing sound key counts as 1, so sound starts on at first launch.
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            SoundManager.Instance.StartGamePlaySound();
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }
       

    }

    public void OnCpClick() {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.moldoogames.impossiblebmxbikestracks");
    }

    public void OnCpCancel() {
        SoundManager.Instance.ButtonSound();
        cpDlg.SetActive(false);
    }



}
