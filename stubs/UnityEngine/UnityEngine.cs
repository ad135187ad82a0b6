// Stand-in for the Unity engine, which is not rebuilt: only the members that src/ calls, plus
// what the Player (the start) needs to build scenes and drive them. It draws and plays nothing;
// AudioSource prints `play NAME` and `stop NAME`, Application prints `url URL` and `quit`.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A kept object is not dropped when the next scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName) => Player.StartCoroutine(this, methodName);
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent = p;
            p.children.Add(this);
        }
    }

    public class GameObject : Object
    {
        // The open scene's root objects and the kept ones, in the order they were made.
        internal static List<GameObject> roots = new List<GameObject>();
        internal bool kept;
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // This object and all below it.
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        // Every object of the open scene and the kept ones.
        internal static IEnumerable<GameObject> All() => roots.SelectMany(g => g.Tree());

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Only an active object is found, as in Unity.
        public static GameObject Find(string name) => All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Collider : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Console.WriteLine("play " + gameObject.name);
            isPlaying = true;
        }

        public void Stop()
        {
            Console.WriteLine("stop " + gameObject.name);
            isPlaying = false;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;

        // Every frame of the stand-in lasts 0.02 s, scaled like Unity's.
        public static float deltaTime => Player.frameTime * timeScale;
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    // Saved values live for the run.
    public static class PlayerPrefs
    {
        internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? (int)value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine("url " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component { }

    public class ScrollRect : Component { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Player.Load(sceneName);
    }
}
