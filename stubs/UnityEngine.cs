// Stands in for the Unity engine: a plain replacement with only the members that the game's scripts
// and the start program call. Engine.Frame is the engine's loop; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public enum KeyCode { Escape }
    public enum Space { World }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<IEnumerator> routines = new List<IEnumerator>();
        internal static KeyCode? keyUp;
        public static bool Running = true;

        /// <summary>Empties the scene, as loading a new one does.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            Time.timeScale = 1;
            Running = true;
        }

        /// <summary>Runs one frame of the given time; released is the key let go before it.</summary>
        public static void Frame(float seconds, KeyCode? released = null)
        {
            Time.deltaTime = seconds * Time.timeScale;
            keyUp = released;
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in live) b.Call("Update");
            foreach (var r in routines.ToList())
                if (!(r.Current is WaitForSeconds w && (w.left -= Time.deltaTime) > 0) && !r.MoveNext())
                    routines.Remove(r);
            keyUp = null;
        }
    }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // In this stub a GameObject leaves the scene at once and any other Object is ignored,
            // unlike Unity, which destroys either kind after the current frame's Update.
            Engine.objects.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Unity finds Awake, Start and Update by name, private ones included.
        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.routines.Add(routine);
        }
    }

    public class WaitForSeconds
    {
        internal float left;
        public WaitForSeconds(float seconds) { left = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.keyUp == key;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 up => new Vector3 { y = 1 };
        public static Vector3 operator *(Vector3 v, float f) => new Vector3 { x = v.x * f, y = v.y * f, z = v.z * f };
        public static Vector3 operator -(Vector3 v) => v * -1;
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public class Transform
    {
        public Quaternion rotation = new Quaternion { w = 1 };

        /// <summary>Turns about the world axis of eulers by its length in degrees.</summary>
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var axis = new N.Vector3(eulers.x, eulers.y, eulers.z);
            float degrees = axis.Length();
            if (degrees == 0) return;
            // The stub turns once about the combined eulers axis. For eulers along one axis this
            // matches Unity, but with several nonzero parts Unity applies them as Euler angles in
            // z, x, y order.
            var turn = N.Quaternion.CreateFromAxisAngle(axis / degrees, degrees * MathF.PI / 180);
            var r = N.Quaternion.Concatenate(new N.Quaternion(rotation.x, rotation.y, rotation.z, rotation.w), turn);
            rotation = new Quaternion { x = r.X, y = r.Y, z = r.Z, w = r.W };
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip) =>
            Console.WriteLine($"{gameObject.name} plays {clip.name}{(mute ? " (muted)" : "")}");
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine($"OpenURL {url}");

        public static void Quit()
        {
            Console.WriteLine("Application.Quit: the game quits");
            Engine.Running = false;
        }
    }

    /// <summary>Kept in memory; Save writes them beside the program, where the next start reads them.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() => File.WriteAllLines(file, values.Select(p => $"{p.Key}={p.Value}"));
    }
}
