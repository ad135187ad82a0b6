/*
 * Drives the in-game dialogs under the first child of dialogs, whose children are used by index: 0
 * level complete, 1 time failed, 2 pause, and 3 to 5 the rate prompts. ShowDialog freezes the game
 * with Time.timeScale = 0, and on completion it pays a fixed reward and advances the unlock
 * progress in PlayerPrefs. The other handlers hide these panels, restore the time scale, or reload
 * a scene, and OnNext stores the next level number before reloading gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Play_UI_Script : MonoBehaviour
{
    public GameObject dialogs;
    GamePlayControllerScript gp_Script;

    public Text level_complete_bonus;
    public Text total_bonus;
    int level_no;
    int money_to_add;

    public GameObject loading;



    // Use this for initialization
    void Start()
    {
        gp_Script = GetComponent<GamePlayControllerScript>();
        level_no = PlayerPrefs.GetInt("LevelNo", 1);
    
    }

    public void ShowDialog(int i)
    {
        // Set on every call because AddCoinsAndUnlockLevels reads this field; called on its own
        // before any ShowDialog, it would add 0.
        money_to_add = 200;
        Time.timeScale = 0;
        dialogs.transform.GetChild(0).gameObject.SetActive(true);
        switch (i)
        {

            case 0: // level complete
                dialogs.transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);
                level_complete_bonus.text = money_to_add.ToString();
                // Computed from the stored coins before AddCoinsAndUnlockLevels saves them, so the
                // total shown equals the new saved balance, e.g. 500 stored shows 700.
                total_bonus.text = (PlayerPrefs.GetInt("coins", 0) + money_to_add).ToString();
                AddCoinsAndUnlockLevels();
                // The first rate prompt appears only after odd levels: 1, 3, and so on up to 15.
                if (level_no % 2 != 0)
                {
                    dialogs.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(true);
                }
                break;

            case 1: // time failed
                dialogs.transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);
                break;

            case 2: // Pause
                dialogs.transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);
                break;
        }
    }

    public void ShowRateUsSecondDialog()
    {
        ClickSound();
        dialogs.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
        dialogs.transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(true);
    }

    public void ShowRateUsThirdDialog()
    {
        ClickSound();
      dialogs.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
        dialogs.transform.GetChild(0).transform.GetChild(5).gameObject.SetActive(true);
    }

    public void HideRateUsSecondDialog()
    {
        ClickSound();
        dialogs.transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(false);
    }

    public void HideRateUsThirdDialog()
    {
        ClickSound();
        dialogs.transform.GetChild(0).transform.GetChild(5).gameObject.SetActive(false);
    }



    public void OnPause()
    {
        ClickSound();
        ShowDialog(2);
    }

    public void OnResume()
    {
        ClickSound();
        Time.timeScale = 1;
        // Hides only the container and the pause panel that ShowDialog(2) opened.
        dialogs.transform.GetChild(0).gameObject.SetActive(false);
        dialogs.transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
    }

    public void OnRestart()
    {
        ClickSound();
        AdsManager.Instance.showInterstatial();
        loading.SetActive(true);
        // LevelNo is left as it is, so the same level loads again.
        SceneManager.LoadScene("GamePlay");      
    }

    /// <summary>
    /// Same as OnRestart but without the interstitial ad.
    /// </summary>
    public void OnRestart1()
    {
        ClickSound();
        loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }

  
    public void OnHome()
    {
        ClickSound();
          AdsManager.Instance.showInterstatial();
        loading.SetActive(true);
        SceneManager.LoadScene("MainMenu");      
    }

    public void OnRate()
    {
        ClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.moldoogames.bmxbicyclequadstuntsracerbikessimulator17");
        dialogs.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
       
    }

    public void OnLater()
    {
        ClickSound();
      dialogs.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
    }


    public void OnNext()
    {
        ClickSound();
        // Levels run from 1 to 15; finishing level 15 wraps back to 1.
        if (level_no < 15)
        {
            PlayerPrefs.SetInt("LevelNo", level_no + 1);
        }
        else
        {
            PlayerPrefs.SetInt("LevelNo", 1);
        }
		loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");

    }


    /// <summary>
    /// Unlocks a new level only when the player finishes the highest unlocked one, capped at 15,
    /// while replays still pay coins. Example: with 3 unlocked, finishing level 3 stores 4, but
    /// finishing level 2 leaves 3.
    /// </summary>
    public void AddCoinsAndUnlockLevels()
    {
        int coins = PlayerPrefs.GetInt("coins", 0);
        int unlocked_level = PlayerPrefs.GetInt("UnlockedLevelNumber", 1);
        if (unlocked_level == level_no)
        {
            if (level_no < 15)
            {
                PlayerPrefs.SetInt("UnlockedLevelNumber", unlocked_level + 1);
            }
        }
         PlayerPrefs.SetInt("coins", coins + money_to_add);
        
    }

    public void ClickSound()
    {
        SoundManager.Instance.ButtonSound();
    }


}
