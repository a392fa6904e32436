// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ and
// example/ call, with one scene and the engine's frames (Engine.Frame).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject { name = original.name, tag = original.tag };
            copy.transform.position = position;
            foreach (var c in original.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.started = false;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Destroy removes the object or component at once here, whereas Unity defers
            // destruction until the end of the current frame.
            if (obj is GameObject o) Engine.scene.Remove(o);
            if (obj is Component c) c.gameObject.components.Remove(c);
        }

        /// <summary>
        /// This stub tests only for null, unlike Unity, whose conversion also gives false for an
        /// object that has been destroyed.
        /// </summary>
        public static implicit operator bool(Object obj) => obj is not null;
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject()
        {
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// This stub looks only at the object itself, unlike Unity, which also searches the
        /// object's children.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component => GetComponent<T>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static KeyCode? pressed;
        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The stand-in's own scene and frames, as the editor runs them; not a Unity member.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();

        public static void Clear() => scene.Clear();

        /// <summary>
        /// One frame: Start once on each behaviour before its first Update, then Update on each
        /// enabled behaviour of each active object, with Input answering for <paramref name="key"/>.
        /// </summary>
        public static void Frame(KeyCode? key = null)
        {
            Input.pressed = key;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started))
                Call(b, "Update");
            Input.pressed = null;
        }

        static List<MonoBehaviour> Behaviours() =>
            scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Call(MonoBehaviour b, string method)
        {
            try
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEditor
{
    public static class EditorUtility
    {
        /// <summary>Asks for the path on the console; empty when nothing is typed, as a cancelled panel.</summary>
        public static string OpenFilePanel(string title, string directory, string extension)
        {
            Console.Write(title + " (." + extension + "): ");
            return Console.ReadLine() ?? "";
        }
    }
}
