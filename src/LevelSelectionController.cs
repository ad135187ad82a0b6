/*
 * Shows the level grid, where each entry of Levels has a lock overlay as its child 1, and
 * LoadLevels hides that overlay for every level up to the saved UnlockedLevelNumber. Select checks
 * the overlay rather than PlayerPrefs, so a level starts only if LoadLevels unlocked it, and the
 * chosen number is stored as LevelNo before the gameplay scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionController : MonoBehaviour
{
   
    public ScrollRect _Rect;
    public GameObject LoadingImg;
    public GameObject[] Levels;
    int UnlockedLevel;
    public Text coins_text;

    public GameObject levels;
    public GameObject levels1;


    // Use this for initialization
    void Start()
    {
        LoadLevels();
        int coins = PlayerPrefs.GetInt("coins", 0);
        coins_text.text = coins.ToString();

    }

    void ButtonSound()
    {
      SoundManager.Instance.ButtonSound();
    }

    public void OnBack()
    {
        ButtonSound();
        LoadingImg.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }

    public void Select(int LevelNumber)
    {
        ButtonSound();
        if (Levels[LevelNumber - 1].transform.GetChild(1).gameObject.activeSelf == false)
        {
            PlayerPrefs.SetInt("LevelNo", LevelNumber);
            LoadingImg.SetActive(true);
            AdsManager.Instance.showInterstatial();
            SceneManager.LoadScene("GamePlay");
        }

    }

    public void OnCpClick() {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.moldoogames.impossiblebmxbikestracks");
    }

    public void LoadLevels()
    {
        UnlockedLevel = PlayerPrefs.GetInt("UnlockedLevelNumber", 1);

        // Levels past 9 sit on the second page, so a player with 10 or more unlocked opens on that
        // page.
        if (UnlockedLevel > 9) {
            levels.SetActive(false);
            levels1.SetActive(true);
        }

        // UnlockedLevelNumber is 1-based, so an unlock count of 4 clears the overlays at indices 0
        // to 3.
        for (int i = 0; i < UnlockedLevel; i++)
        {
            Levels[i].transform.GetChild(1).gameObject.SetActive(false);

        }
        
    }

    public void onNext()
    {
        ButtonSound();
        levels.SetActive(false);
        levels1.SetActive(true);
    }
    public void onPrevious()
    {
        ButtonSound();
        levels.SetActive(true);
        levels1.SetActive(false);
    }

}
