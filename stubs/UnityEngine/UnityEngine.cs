// Unity stand-in, not Unity: the engine types that the drill's scripts call, each doing its work for real,
// and Engine, the little that the start needs to build a scene, call its scripts' Start and move the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects add themselves to Engine.Objects when built, and Find and GetComponent search that
    /// list. Engine loads a scene by clearing the objects and coroutines, having BuildScene make
    /// the new objects, then calling each MonoBehaviour's Start. Coroutines move only inside
    /// Advance, in frames of 1/64 second.
    /// </summary>
    public class Object
    {
        public string name { get; set; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.Stop(this);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly List<GameObject> children = new List<GameObject>();

        public Transform transform { get; } = new Transform();

        // Unity would take the parent from the scene's hierarchy; the start hands it in.
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            parent?.children.Add(this);
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.Find(found => found.name == name);
        }
    }

    public class Transform
    {
        public Vector3 localPosition { get; set; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        /// <summary>
        /// Values live only in memory, unlike Unity's PlayerPrefs, which are saved between runs. A
        /// later Host.Start or test in the same process still sees them.
        /// </summary>
        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        // No sound device is rebuilt: each Play is kept here for the screen to show.
        public static readonly List<AudioClip> Played = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public void Play()
        {
            Played.Add(clip);
        }
    }

    // Reads Unity's Resources folder, Assets/Resources, copied beside the program: path + .txt for a TextAsset, path + .png for a Sprite.
    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            bool text = type == typeof(TextAsset);
            string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + (text ? ".txt" : ".png"));
            if (!File.Exists(file)) return null;
            string name = Path.GetFileName(path);
            return text ? new TextAsset { name = name, text = File.ReadAllText(file) } : new Sprite { name = name };
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The engine's loop: the loaded scene's objects, its running coroutines, and a clock that moves in frames.
    public static class Engine
    {
        public const double FrameTime = 1.0 / 64;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static Action<string> BuildScene { get; set; }
        public static string SceneName { get; private set; }
        public static double Time { get; private set; }

        sealed class Coroutine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public double ResumeAt;
        }

        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// The load finishes within this call and runs only Start. In Unity, LoadScene completes in
        /// the next frame, and Awake and OnEnable run too.
        /// </summary>
        internal static void Load(string sceneName)
        {
            Objects.Clear();
            coroutines.Clear();
            SceneName = sceneName;
            BuildScene(sceneName);
            foreach (MonoBehaviour script in Objects.SelectMany(found => found.components).OfType<MonoBehaviour>().ToList())
            {
                script.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Coroutine coroutine = new Coroutine { Owner = owner, Body = body };
            coroutines.Add(coroutine);
            Resume(coroutine);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            coroutines.RemoveAll(coroutine => coroutine.Owner == owner);
        }

        static void Resume(Coroutine coroutine)
        {
            if (!coroutine.Body.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            // A WaitForSeconds waits that long; anything else, a frame. A coroutine resumes at most once a frame.
            coroutine.ResumeAt = Time + (coroutine.Body.Current is WaitForSeconds wait ? wait.seconds : FrameTime);
        }

        public static void Advance(double seconds)
        {
            double end = Time + seconds;
            while (Time < end)
            {
                Time += FrameTime;
                foreach (Coroutine coroutine in coroutines.ToList())
                {
                    if (Time >= coroutine.ResumeAt) Resume(coroutine);
                }
            }
        }
    }
}
