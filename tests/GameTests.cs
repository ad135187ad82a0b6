/*
 * Drives the game through the same Player the console start uses: each test saves PlayerPrefs,
 * launches a scene, feeds typed lines to Player.Do, then checks which objects are active, what
 * Text components hold, the saved prefs and the printed lines. Printed lines such as `scene X`,
 * `play NAME` and `quit` show scene loads, sounds and quitting. Every `wait` runs whole 0.02 s
 * frames, so `wait 1` is 50 frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts where the player starts and plays the start's own lines through Player.Do.
public class GameTests
{
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own empty writer. The prefs
    /// are cleared because Launch keeps them, and one test's coins or unlocked level would
    /// otherwise leak into the next.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Launch drops every object, the kept SoundManager too, along with the coroutines, and sets
    /// timeScale back to 1. Each call is therefore a cold start that only PlayerPrefs survive, and
    /// a second call in one test starts over.
    /// </summary>
    static void Play(string scene, params string[] lines)
    {
        Player.Launch(scene);
        foreach (var line in lines)
        {
            Player.Do(line);
        }
    }

    /// <summary>
    /// Find matches only objects that are active along their whole parent chain, so this is false
    /// for anything under a hidden parent. Text and Music throw a NullReferenceException when their
    /// object is hidden.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static bool Music => GameObject.Find("Music").GetComponent<AudioSource>().isPlaying;

    /// <summary>
    /// Counts the printed lines that equal line exactly, over everything printed since the test
    /// began, relaunches included.
    /// </summary>
    int Count(string line) => printed.ToString().Split(Environment.NewLine).Count(l => l == line);

    [Fact]
    public void MainMenuOpensWithCoinsCrossPromoAndSavedSound()
    {
        PlayerPrefs.SetInt("coins", 500);
        PlayerPrefs.SetInt("sound", 0);
        // With sound saved as 0, the menu is expected to open with the off icon shown and no music
        // playing.
        Play("MainMenu");
        Assert.Equal("500", Text("Coins"));
        Assert.True(Shown("CrossPromo"));
        Assert.True(Shown("Sound_off"));
        Assert.False(Shown("Sound_on"));
        Assert.False(Music);
    }

    [Fact]
    public void SoundOffSilencesMusicAndClicksAndSoundOnBringsThemBack()
    {
        // Tapping SoundOn is expected to save 0, and no `play Click` is printed for either tap.
        // The later SoundOff and hideDialog taps give exactly one.
        Play("MainMenu", "SoundOn", "onSettings");
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.False(Music);
        Assert.True(Shown("Sound_off"));
        Assert.False(Shown("Sound_on"));
        Assert.Equal(0, Count("play Click"));
        Player.Do("SoundOff");
        Player.Do("hideDialog");
        Assert.Equal(1, PlayerPrefs.GetInt("sound", 0));
        Assert.True(Music);
        Assert.True(Shown("Sound_on"));
        Assert.False(Shown("Sound_off"));
        Assert.Equal(1, Count("play Click"));
    }

    [Fact]
    public void SettingsSaveTheControlStyleAndCloseAndAnUnknownStyleSavesNothing()
    {
        Play("MainMenu", "onSettings");
        Assert.True(Shown("Settings"));
        // The 3 is parsed as an int and passed as the method's argument. Style 3 closes the dialog
        // but saves no controls key, which Show would list as `controls = ...`.
        Player.Do("OnControls 3");
        Assert.False(Shown("Dialog"));
        Assert.DoesNotContain("controls", Player.Show());
        Play("MainMenu", "onSettings", "OnControls 2");
        Assert.False(Shown("Settings"));
        Assert.Contains("controls = tilt_controls", Player.Show());
    }

    [Fact]
    public void ExitAsksFirstAndQuitsOnYes()
    {
        Play("MainMenu", "onExit");
        Assert.True(Shown("Quit"));
        Player.Do("OnNo");
        Assert.False(Shown("Dialog"));
        // In this stub Application.Quit only prints `quit`, and outside Main nothing listens to
        // quitting, so the test goes on after OnYes.
        Assert.Equal(0, Count("quit"));
        Player.Do("onExit");
        Player.Do("OnYes");
        Assert.Equal(1, Count("quit"));
    }

    [Fact]
    public void CrossPromoCloses()
    {
        Play("MainMenu", "OnCpCancel");
        Assert.False(Shown("CrossPromo"));
    }

    [Fact]
    public void PlayOpensTheLevelList()
    {
        Play("MainMenu", "onPlay");
        Assert.Equal(1, Count("scene LevelSelection"));
        Assert.True(Shown("Levels"));
    }

    /// <summary>
    /// The second child of a level button is its Lock, made after Number. Find needs the button's
    /// page shown, so this can only read levels on the visible page.
    /// </summary>
    static bool Locked(int level) => GameObject.Find("Level" + level).transform.GetChild(1).gameObject.activeSelf;

    [Fact]
    public void LevelListLocksAllButTheUnlockedLevelsAndOpensOnTheirPage()
    {
        PlayerPrefs.SetInt("coins", 700);
        // With 3 unlocked, the first page (levels 1 to 9) opens. With 11 unlocked, the second page
        // (levels 10 to 15) replaces it.
        PlayerPrefs.SetInt("UnlockedLevelNumber", 3);
        Play("LevelSelection");
        Assert.Equal("700", Text("Coins"));
        Assert.False(Shown("Levels1"));
        Assert.False(Locked(3));
        Assert.True(Locked(4));
        PlayerPrefs.SetInt("UnlockedLevelNumber", 11);
        Play("LevelSelection");
        Assert.False(Shown("Levels"));
        Assert.False(Locked(11));
        Assert.True(Locked(12));
    }

    [Fact]
    public void PickingALevelOpensItOnlyWhenUnlocked()
    {
        PlayerPrefs.SetInt("UnlockedLevelNumber", 2);
        // Level 3 is beyond the 2 unlocked, so no GamePlay scene loads and LevelNo keeps its
        // default of 1.
        Play("LevelSelection", "Select 3");
        Assert.Equal(0, Count("scene GamePlay"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo", 1));
        Player.Do("Select 2");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo", 1));
        Assert.True(Shown("Level2"));
    }

    [Fact]
    public void PagesSwapAndBackOpensTheMainMenuWithoutRestartingTheMusic()
    {
        Play("MainMenu", "onPlay", "onNext");
        Assert.True(Shown("Levels1"));
        Assert.False(Shown("Levels"));
        Player.Do("onPrevious");
        Assert.True(Shown("Levels"));
        Assert.False(Shown("Levels1"));
        Player.Do("OnBack");
        Assert.True(Shown("MainMenuController"));
        // Moving between scenes keeps the SoundManager, so the second menu load must not print
        // another `play Music`. Only Launch makes a new one.
        Assert.Equal(1, Count("play Music"));
    }

    [Fact]
    public void ALevelStartsWithItsOwnLayoutAndTime()
    {
        PlayerPrefs.SetInt("LevelNo", 10);
        // After 50 frames, level 10 is expected to show 02:59 (it starts from 3:00) and the
        // default level 1 to show 01:59 (it starts from 2:00).
        Play("GamePlay", "wait 1");
        Assert.True(Shown("Level10"));
        Assert.False(Shown("Level1"));
        Assert.False(Shown("EndingStand"));
        Assert.Equal("02:59", Text("Timer"));
        PlayerPrefs.DeleteAll();
        Play("GamePlay", "wait 1");
        Assert.True(Shown("Level1"));
        Assert.True(Shown("EndingStand"));
        Assert.Equal("01:59", Text("Timer"));
    }

    [Fact]
    public void TheClockRunsOutIntoTheFailDialog()
    {
        // 119 s is 5950 frames and leaves one second. The next 1.1 s, 55 frames, passes 120 s and
        // brings up the fail dialog at 00:00.
        Play("GamePlay", "wait 119");
        Assert.Equal("00:01", Text("Timer"));
        Assert.False(Shown("TimeFailed"));
        Player.Do("wait 1.1");
        Assert.True(Shown("TimeFailed"));
        Assert.Equal("00:00", Text("Timer"));
    }

    [Fact]
    public void ACrashShowsTheFailDialogAndStopsTheClock()
    {
        // `hit gameover` makes a loose object tagged gameover with a Collider and sends
        // OnTriggerEnter to every active script. The clock must then hold at 01:59 through 5 more
        // seconds.
        Play("GamePlay", "wait 1", "hit gameover", "wait 5");
        Assert.True(Shown("TimeFailed"));
        Assert.Equal("01:59", Text("Timer"));
    }

    [Fact]
    public void FinishingShowsFireworksThenTheBonusAndUnlocksTheNextLevel()
    {
        PlayerPrefs.SetInt("coins", 500);
        Play("GamePlay", "hit FinishPoint");
        Assert.False(Shown("MainCamera"));
        Assert.True(Shown("FinishCamera1"));
        Assert.True(Shown("Fireworks1"));
        Assert.Equal(1, Count("play FireworksSound"));
        // A coroutine wait ends on the frame nearest its time, so these two waits place the result
        // dialog after 3.4 s and by 3.5 s. The bonus is 200, taking 500 coins to 700.
        Player.Do("wait 3.4");
        Assert.False(Shown("LevelComplete"));
        Player.Do("wait 0.1");
        Assert.Equal("200", Text("Bonus"));
        Assert.Equal("700", Text("Total"));
        Assert.Equal(700, PlayerPrefs.GetInt("coins", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevelNumber", 1));
        // 118 s plus 3.5 s runs past level 1's 120 s, so TimeFailed staying hidden shows that
        // finishing stops the clock. The coins grow from 700 to 900.
        Play("GamePlay", "wait 118", "hit FinishPoint", "wait 3.5");
        Assert.False(Shown("TimeFailed"));
        Assert.Equal(900, PlayerPrefs.GetInt("coins", 0));
    }

    [Fact]
    public void ReplayingOrFinishingTheLastLevelUnlocksNothing()
    {
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("LevelNo", 2);
        PlayerPrefs.SetInt("UnlockedLevelNumber", 3);
        // Level 2 with 3 unlocked is a replay: it pays 200 coins but the unlock stays at 3. With
        // sound 0, no fireworks line is printed.
        Play("GamePlay", "hit FinishPoint", "wait 3.5");
        Assert.Equal(0, Count("play FireworksSound"));
        Assert.Equal(200, PlayerPrefs.GetInt("coins", 0));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevelNumber", 1));
        PlayerPrefs.SetInt("LevelNo", 15);
        PlayerPrefs.SetInt("UnlockedLevelNumber", 15);
        // The last level, 15, pays another 200 (400 in all) and the unlock stays at 15.
        Play("GamePlay", "hit FinishPoint", "wait 3.5");
        Assert.Equal(400, PlayerPrefs.GetInt("coins", 0));
        Assert.Equal(15, PlayerPrefs.GetInt("UnlockedLevelNumber", 1));
    }

    [Fact]
    public void OddLevelsAskForARatingAndTheFollowingPromptsOpenAndClose()
    {
        PlayerPrefs.SetInt("LevelNo", 2);
        // Level 2 is even and gets no rating prompt. Level 1 is odd and gets RateUs over
        // LevelComplete.
        Play("GamePlay", "hit FinishPoint", "wait 3.5");
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("RateUs"));
        PlayerPrefs.SetInt("LevelNo", 1);
        Play("GamePlay", "hit FinishPoint", "wait 3.5");
        Assert.True(Shown("LevelComplete"));
        Assert.True(Shown("RateUs"));
        Player.Do("ShowRateUsSecondDialog");
        Assert.False(Shown("RateUs"));
        Assert.True(Shown("RateUs2"));
        Player.Do("HideRateUsSecondDialog");
        Player.Do("ShowRateUsThirdDialog");
        Assert.False(Shown("RateUs2"));
        Assert.True(Shown("RateUs3"));
        Player.Do("HideRateUsThirdDialog");
        Assert.False(Shown("RateUs3"));
    }

    [Fact]
    public void PauseFreezesTheClockAndHoldsBackTheResultUntilResume()
    {
        Play("GamePlay", "wait 1", "OnPause", "wait 5");
        Assert.True(Shown("Pause"));
        Assert.Equal("01:59", Text("Timer"));
        Player.Do("OnResume");
        Player.Do("wait 1");
        Assert.False(Shown("Dialog"));
        Assert.Equal("01:58", Text("Timer"));
        // 1 s before the pause plus 2.5 s after it make the 3.5 s the result needs, so the 5
        // paused seconds must not count.
        Play("GamePlay", "hit FinishPoint", "wait 1", "OnPause", "wait 5");
        Assert.False(Shown("LevelComplete"));
        Player.Do("OnResume");
        Player.Do("wait 2.5");
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("Pause"));
    }

    [Fact]
    public void RestartResetsTheClockNextMovesOnAndWrapsAndHomeOpensTheMenu()
    {
        // One 0.02 s frame is run after the restart, and the clock is expected back at 01:59
        // rather than 5 s lower.
        Play("GamePlay", "wait 5", "hit gameover", "OnRestart", "wait 0.02");
        Assert.False(Shown("TimeFailed"));
        Assert.Equal("01:59", Text("Timer"));
        Player.Do("OnNext");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo", 1));
        Assert.True(Shown("Level2"));
        PlayerPrefs.SetInt("LevelNo", 15);
        Player.Do("OnRestart1");
        // From level 15, OnNext is expected to wrap round to level 1.
        Player.Do("OnNext");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo", 1));
        Assert.True(Shown("Level1"));
        Player.Do("OnHome");
        Assert.True(Shown("MainMenuController"));
    }
}
