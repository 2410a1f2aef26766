// Stand-in for the Unity engine: the members that the game's scripts call, and the engine's frame
// (Engine), which the host drives. It prints what a person would see or hear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }
        /// <summary>
        /// This stub only sets the flag, while Unity's SetActive also runs OnEnable or OnDisable,
        /// and Awake on a first activation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            Call(component, "Awake");
            return component;
        }
        public static GameObject Find(string name)
        {
            return scene.Find(o => o.activeSelf && o.name == name);
        }
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                Call(component, methodName);
        }
        internal static void Call(object target, string methodName)
        {
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null);
        }
    }

    public class MonoBehaviour : Component
    {
        private bool started;
        private readonly List<(string method, float time)> invokes = new List<(string, float)>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add((methodName, time));
        }
        internal void Begin()
        {
            if (!started)
            {
                started = true;
                GameObject.Call(this, "Start");
            }
        }
        internal void Tick()
        {
            GameObject.Call(this, "Update");
            var due = invokes.ToArray();
            invokes.Clear();
            foreach (var (method, time) in due)
            {
                if (time - Time.deltaTime <= 0.0f)
                    GameObject.Call(this, method);
                else
                    invokes.Add((method, time - Time.deltaTime));
            }
        }
    }

    /// <summary>The host's side of the engine: scenes, frames, keys and quit.</summary>
    public static class Engine
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool quit;

        /// <summary>Empties the scene for the one of that build index, as a scene load does.</summary>
        public static void OpenScene(int buildIndex)
        {
            GameObject.scene.Clear();
            SceneManagement.SceneManager.active.buildIndex = buildIndex;
        }
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }
        /// <summary>One frame of that much unscaled time: Start once, Update, then due invokes.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in ActiveBehaviours())
                b.Begin();
            foreach (MonoBehaviour b in ActiveBehaviours())
                b.Tick();
            keysDown.Clear();
        }
        private static MonoBehaviour[] ActiveBehaviours()
        {
            return GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
        }
    }

    public static class Time
    {
        public static float timeScale = 1.0f;
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public enum SystemLanguage { English, Korean, Spanish }

    public static class Application
    {
        public static string persistentDataPath
        {
            // In this stub the save folder is the working directory, while Unity gives a
            // per-application data folder.
            get { return Directory.GetCurrentDirectory(); }
        }
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Here any language but Korean or Spanish gives English, while Unity reports the
                // device's own language, such as French.
                switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.English;
                }
            }
        }
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
        public static void Quit()
        {
            // Unity shuts the player down, while this stub only prints and sets Engine.quit, which
            // ends the host's command loop.
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1.0f;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name + " at volume " + volume);
        }
    }

    /// <summary>Public fields declared by the object's own class, as JSON.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var values = new Dictionary<string, object>();
            foreach (FieldInfo field in Fields(obj))
                values[field.Name] = field.GetValue(obj);
            return JsonSerializer.Serialize(values);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            foreach (FieldInfo field in Fields(objectToOverwrite))
                if (root.TryGetProperty(field.Name, out JsonElement value))
                    field.SetValue(objectToOverwrite, value.Deserialize(field.FieldType));
        }
        private static FieldInfo[] Fields(object obj)
        {
            // Only public fields declared by the object's own class are used here, while Unity's
            // JsonUtility also takes inherited fields and private ones marked SerializeField.
            return obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;

        /// <summary>
        /// Empty in this stub, while Unity resizes the image to its sprite's size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }
        /// <summary>Records and prints the load; the host builds the scene's objects.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            active.buildIndex = sceneBuildIndex;
            Console.WriteLine("scene " + sceneBuildIndex + " loaded");
        }
    }
}
