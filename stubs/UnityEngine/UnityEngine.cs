// Stand-in for the Unity engine, which can't run here: only the members that src/, example/ and the tests call.
// No rendering, input or sound; example/ does the engine's part of building scenes and clicking buttons.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Unity removes an object at the end of the frame; this stub removes it at once, and a
            // component passed here is not removed at all.
            GameObject.live.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.live.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag;

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Unity returns only active objects here; this stub also returns inactive ones.
            return live.Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Sprite : Object
    {
    }

    // There is no sound device: Play and Stop only record whether the source plays.
    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    // Kept in a plain file, so that the values stay across runs; UNITY_PLAYERPREFS names another file.
    public static class PlayerPrefs
    {
        static string path
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-playerprefs"); }
        }

        static Dictionary<string, string> Load()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static string Get(string key)
        {
            return Load().GetValueOrDefault(key);
        }

        static void Set(string key, IFormattable value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value.ToString(null, CultureInfo.InvariantCulture);
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get(key);
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }
    }

    public static class Time
    {
        internal static Stopwatch level = Stopwatch.StartNew();

        public static float timeSinceLevelLoad
        {
            // Unity holds this value fixed for the whole frame; this stub reads the clock on every
            // call.
            get { return (float)level.Elapsed.TotalSeconds; }
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    // Quit tells the host to end; it does not end the process.
    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host builds the scene of the build index it is told.
        public static event Action<int> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex)
        {
            // Unity finishes loading after the current frame; this stub clears the objects and
            // raises the event at once.
            GameObject.live.RemoveAll(g => !g.kept);
            Time.level.Restart();
            sceneLoaded?.Invoke(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public struct ColorBlock
    {
        public Color32 normalColor;
    }

    public class Button : Component
    {
        public Image image = new Image();
        public ColorBlock colors = new ColorBlock { normalColor = new Color32(255, 255, 255, 255) };
        public Action onClick;
    }

    public class Text : Component
    {
        public string text;
    }
}
