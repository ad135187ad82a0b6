// Stand-in for the Unity player that runs the built game: the start (`dotnet run --project src`).
// It loads the scenes that Scenes.cs builds, calls the scripts' lifecycle methods, runs frames
// and coroutines, and turns typed lines into taps, waits, trigger contacts and `show`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    internal const float frameTime = 0.02f;

    class Coroutine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public float wait;
    }

    static List<Coroutine> coroutines = new List<Coroutine>();
    static bool quit;

    static void Main()
    {
        Application.quitting += () => quit = true;
        Launch("MainMenu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    // Starts the game anew at that scene: nothing of an earlier run lives on but the PlayerPrefs.
    public static void Launch(string scene)
    {
        GameObject.roots.Clear();
        coroutines.Clear();
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
    }

    // One typed line: `NAME` or `NAME N` taps a button, `wait S`, `hit TAG` or `show`.
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                for (int i = 0; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / frameTime); i++)
                {
                    Frame();
                }
                break;
            case "hit":
                var trigger = new GameObject(words[1]) { tag = words[1] }.AddComponent<Collider>();
                Send("OnTriggerEnter", trigger);
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                var script = Scripts().FirstOrDefault(s => s.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
                if (script == null)
                {
                    Console.WriteLine("no script in this scene has " + words[0]);
                }
                else
                {
                    Call(script, words[0], words.Skip(1).Select(int.Parse).Cast<object>().ToArray());
                }
                break;
        }
    }

    // Each active object, indented under its parent, with a Text's text, then the PlayerPrefs.
    public static string Show()
    {
        var shown = new StringBuilder();
        void Add(GameObject g, string indent)
        {
            if (!g.activeSelf) return;
            var text = g.GetComponent<Text>();
            shown.AppendLine(indent + g.name + (text == null ? "" : ": " + text.text));
            g.transform.children.ForEach(c => Add(c.gameObject, indent + "  "));
        }
        GameObject.roots.ForEach(g => Add(g, ""));
        foreach (var pref in PlayerPrefs.values)
        {
            shown.AppendLine(pref.Key + " = " + pref.Value);
        }
        return shown.ToString();
    }

    // Drops all but the kept objects, builds the scene, then calls Awake on all its scripts and
    // Start on all, before any frame.
    internal static void Load(string scene)
    {
        Console.WriteLine("scene " + scene);
        GameObject.roots.RemoveAll(g => !g.kept);
        coroutines.RemoveAll(c => !c.owner.gameObject.kept);
        var before = Scripts().ToList();
        Scenes.Build(scene);
        var added = Scripts().Except(before).ToList();
        added.ForEach(s => Call(s, "Awake"));
        added.ForEach(s => Call(s, "Start"));
    }

    // Update on the scripts of active objects, then the coroutines whose wait has run out; a wait
    // ends on the frame nearest its time.
    static void Frame()
    {
        Send("Update");
        foreach (var c in coroutines.ToList())
        {
            if ((c.wait -= Time.deltaTime) < frameTime / 2)
            {
                Resume(c);
            }
        }
    }

    internal static void StartCoroutine(MonoBehaviour owner, string methodName)
    {
        var coroutine = new Coroutine { owner = owner, body = (IEnumerator)Call(owner, methodName) };
        coroutines.Add(coroutine);
        Resume(coroutine);
    }

    static void Resume(Coroutine c)
    {
        if (Call(c.body, "MoveNext") is true)
        {
            c.wait = (c.body.Current as WaitForSeconds)?.seconds ?? 0;
        }
        else
        {
            coroutines.Remove(c);
        }
    }

    static IEnumerable<MonoBehaviour> Scripts() =>
        GameObject.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());

    static void Send(string method, params object[] args) => Scripts().ToList().ForEach(s => Call(s, method, args));

    // Calls a script's method by name, private or public, if it has one. An exception is printed
    // and play goes on, as Unity logs it and goes on.
    static object Call(object target, string method, params object[] args)
    {
        try
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return m?.Invoke(target, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
        }
        catch (Exception e)
        {
            Console.WriteLine((e.InnerException ?? e).ToString());
            return null;
        }
    }
}
