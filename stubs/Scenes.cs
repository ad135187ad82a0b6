// Stand-in for the game's three Unity scenes, whose files are not written: each load builds in
// code only the objects, children and references that the scripts use.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    public static void Build(string scene)
    {
        if (GameObject.Find("SoundManager") == null)
        {
            var sound = Make("SoundManager").AddComponent<SoundManager>();
            sound.music = Make("Music", sound.gameObject).AddComponent<AudioSource>();
            sound.click = Make("Click", sound.gameObject).AddComponent<AudioSource>();
            sound.fireworks = Make("FireworksSound", sound.gameObject).AddComponent<AudioSource>();
        }
        switch (scene)
        {
            case "MainMenu":
                var menu = Make("MainMenuController").AddComponent<MainMenuController>();
                menu.dialogs = Dialogs("Settings", "Quit");
                menu.coins_text = Text("Coins");
                menu.loading = Make("Loading", null, false);
                menu.cpDlg = Make("CrossPromo", null, false);
                // Both active, so that Start finds them.
                Make("Sound_on");
                Make("Sound_off");
                break;
            case "LevelSelection":
                var list = Make("LevelSelectionController").AddComponent<LevelSelectionController>();
                list.levels = Make("Levels");
                list.levels1 = Make("Levels1", null, false);
                list.Levels = Numbered("Level", 1, 9, list.levels, true).Concat(Numbered("Level", 10, 15, list.levels1, true)).ToArray();
                foreach (var button in list.Levels)
                {
                    Make("Number", button);
                    Make("Lock", button);
                }
                list.coins_text = Text("Coins");
                list.LoadingImg = Make("Loading", null, false);
                break;
            case "GamePlay":
                var controller = Make("GamePlayController");
                var time = controller.AddComponent<TimeScript>();
                var game = controller.AddComponent<GamePlayControllerScript>();
                var ui = controller.AddComponent<Game_Play_UI_Script>();
                game.levels = Numbered("Level", 1, 15, null, false);
                game.finishedPointCameras = Numbered("FinishCamera", 1, 15, null, false);
                game.Fireworks = Numbered("Fireworks", 1, 15, null, false);
                game.endingStand = Make("EndingStand");
                game.mainCamera = Make("MainCamera");
                time.timebar = Text("Timer");
                ui.dialogs = Dialogs("LevelComplete", "TimeFailed", "Pause", "RateUs", "RateUs2", "RateUs3");
                var levelComplete = ui.dialogs.transform.GetChild(0).GetChild(0).gameObject;
                ui.level_complete_bonus = Text("Bonus", levelComplete);
                ui.total_bonus = Text("Total", levelComplete);
                ui.loading = Make("Loading", null, false);
                Make("Bike").AddComponent<PlayerColliderScript>();
                break;
        }
    }

    // An object at the root of the scene, or under parent.
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        made.SetActive(active);
        if (parent == null)
        {
            GameObject.roots.Add(made);
        }
        else
        {
            made.transform.SetParent(parent.transform);
        }
        return made;
    }

    static Text Text(string name, GameObject parent = null) => Make(name, parent).AddComponent<Text>();

    static GameObject[] Numbered(string name, int first, int last, GameObject parent, bool active) =>
        Enumerable.Range(first, last - first + 1).Select(i => Make(name + i, parent, active)).ToArray();

    // `Dialogs` > `Dialog` (hidden) > the named dialogs (hidden), in the order the scripts index them.
    static GameObject Dialogs(params string[] names)
    {
        var dialogs = Make("Dialogs");
        var dialog = Make("Dialog", dialogs, false);
        foreach (var name in names)
        {
            Make(name, dialog, false);
        }
        return dialogs;
    }
}
