// Stand-in for Unity's engine (UnityEngine), a host program that can't run here: only the members
// that src/ and the start call. Engine plays the part of Unity's player loop, which the start drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // The keys held during this frame.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
        public static int frameCount;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        /// <summary>
        /// Unlike Unity, which builds the path from the company and product names, this is always a
        /// folder named Game under the local application data folder.
        /// </summary>
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game")).FullName;
        public static string loadedLevelName, levelToLoad;
        public static bool quit;
        // The scene loads before the next frame, not during the call.
        public static void LoadLevel(string name) => levelToLoad = name;
        public static void Quit() => quit = true;
    }

    public class Object
    {
        public string name;

        // A copy of the object, with its tag and components, at that position in the loaded scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, which clones the whole hierarchy, this copy skips the original's
            // Transform and children and takes shallow member-wise copies of the other components,
            // so reference fields stay shared with the original.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            foreach (var component in original.components.Skip(1))
                copy.Add((Component)component.MemberwiseClone());
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public List<Component> components = new List<Component>();
        public Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Transform parent;
        List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent)
        {
            this.parent = parent;
            // Unlike Unity, this never removes the transform from a previous parent's children,
            // and a null parent throws here where Unity detaches the object.
            parent.children.Add(this);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class AudioSource : Behaviour
    {
        // No sound device here: it records that it played.
        public bool played;
        public void Play() => played = true;
    }

    // Unity's player loop: loads the scenes that the start builds, sends the messages by name and
    // delivers the 2D physics contacts.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        // Builds the objects of the named scene; set by the start.
        public static Action<string> build;
        // What meets what on the next frame: a body and the collider it touches.
        public static List<(GameObject body, Collider2D other)> contacts = new List<(GameObject, Collider2D)>();
        static HashSet<Behaviour> started = new HashSet<Behaviour>();

        static List<Behaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();

        static void Send(Behaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);

        public static void Load(string scene)
        {
            Live().ForEach(b => Send(b, "OnDisable"));
            objects.Clear();
            contacts.Clear();
            started.Clear();
            Application.levelToLoad = null;
            Application.loadedLevelName = scene;
            build(scene);
            objects.SelectMany(o => o.components.OfType<Behaviour>()).ToList().ForEach(b => Send(b, "Awake"));
        }

        public static void Frame(float seconds)
        {
            if (Application.levelToLoad != null)
                Load(Application.levelToLoad);
            Time.deltaTime = seconds * Time.timeScale;
            Time.frameCount++;
            Live().Where(started.Add).ToList().ForEach(b => Send(b, "Start"));
            // Only the body's behaviours get the message here, while Unity also tells the other
            // collider's object.
            foreach (var (body, other) in contacts.ToList())
                foreach (var b in body.components.OfType<Behaviour>())
                    Send(b, other.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", other.isTrigger ? (object)other : new Collision2D { collider = other });
            contacts.Clear();
            Live().ForEach(b => Send(b, "Update"));
            Live().ForEach(b => Send(b, "LateUpdate"));
        }
    }
}
