// Stand-in for the Unity engine (UnityEngine.dll), which can't be had outside Unity: only the
// members that the game's scripts call, enough for them to run. Whoever plays the engine's part
// (example/, the tests) sets Time and Input each frame and calls Update.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Loading a scene destroys nothing here, so every object is kept already.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        public string name;

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Makes the component, joins it to this object and calls its Awake, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (awake != null)
            {
                awake.Invoke(component, null);
            }
            return component;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Debug.Log("PlayerPrefs." + key + " = " + value);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float unscaledDeltaTime;
        public static float realtimeSinceStartup;

        public static float deltaTime
        {
            get { return unscaledDeltaTime * timeScale; }
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
        }
    }

    public enum KeyCode
    {
        A, B, C, H, K, L, M, N, O, P, V, X
    }

    public static class Input
    {
        /// <summary>
        /// The key that went down this frame, if any: set by whoever plays the engine's part.
        /// </summary>
        public static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build index of the last scene asked for, -1 before any.
        /// </summary>
        public static int requestedScene = -1;

        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            requestedScene = sceneBuildIndex;
            Debug.Log("LoadSceneAsync(" + sceneBuildIndex + ")");
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Only so that "using UnityEngine.UI;" compiles: the scripts use none of its types.
    /// </summary>
    public class Graphic
    {
    }
}
