// Stands in for Unity's engine API: objects, components, transforms and the engine's loop, with
// only the members that the game's scripts call. Unity itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine keeps; Destroy takes a component off its object, or an object
    /// out of the level.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool m_destroyed;

        public static void Destroy(Object a_object)
        {
            a_object.m_destroyed = true;
            Component component = a_object as Component;
            if (component != null)
            {
                component.gameObject.m_components.Remove(component);
            }
            else
            {
                Engine.m_objects.Remove((GameObject)a_object);
            }
        }
    }

    /// <summary>
    /// An object of the loaded level; a new one joins the level being built.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> m_components = new List<Component>();
        private bool m_active = true;

        public GameObject(string a_name)
        {
            name = a_name;
            transform = AddComponent<Transform>();
            Engine.m_objects.Add(this);
        }

        public bool activeSelf
        {
            get { return m_active; }
        }

        // An inactive parent hides its children.
        internal bool activeInHierarchy
        {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Rigidbody2D rigidbody2D
        {
            get { return GetComponent<Rigidbody2D>(); }
        }

        public void SetActive(bool a_value)
        {
            m_active = a_value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in m_components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T added = new T();
            added.gameObject = this;
            m_components.Add(added);
            return added;
        }

        public bool CompareTag(string a_tag)
        {
            return tag == a_tag;
        }

        internal List<MonoBehaviour> Scripts()
        {
            return m_components.FindAll(a_part => a_part is MonoBehaviour).ConvertAll(a_part => (MonoBehaviour)a_part);
        }

        public static GameObject Find(string a_name)
        {
            return Engine.m_objects.Find(a_object => a_object.activeInHierarchy && a_object.name == a_name);
        }

        public static GameObject FindGameObjectWithTag(string a_tag)
        {
            return Engine.m_objects.Find(a_object => a_object.activeInHierarchy && a_object.tag == a_tag);
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Rigidbody2D rigidbody2D
        {
            get { return GetComponent<Rigidbody2D>(); }
        }

        public Collider2D collider2D
        {
            get { return GetComponent<Collider2D>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string a_tag)
        {
            return gameObject.CompareTag(a_tag);
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: the loop finds its messages (Awake, Start, Update, OnTrigger...2D) by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
    }

    /// <summary>
    /// Position, scale and rotation; a child's position is kept relative to its parent's.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
        public Quaternion rotation;
        private List<Transform> m_children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // Keeps the local position, so the child now moves with the parent.
        public void SetParent(Transform a_parent)
        {
            parent = a_parent;
            a_parent.m_children.Add(this);
        }

        public Transform GetChild(int a_index)
        {
            return m_children[a_index];
        }
    }

    /// <summary>
    /// The engine's loop: loads a level from the builders it is given, then runs frames of Time.deltaTime.
    /// </summary>
    public static class Engine
    {
        public static float m_time;
        public static bool m_quit;
        internal static int m_nextLevel;
        internal static List<GameObject> m_objects = new List<GameObject>();
        private static Action[] m_levels;

        // Starts the game over at level 0.
        public static void Start(params Action[] a_levels)
        {
            m_levels = a_levels;
            m_time = 0.0f;
            m_quit = false;
            Input.Hold(0.0f, 0.0f);
            Load(0);
        }

        // A level asked for in the frame before is loaded first.
        public static void Frame()
        {
            if (m_nextLevel >= 0)
            {
                Load(m_nextLevel);
            }
            m_time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.m_started)
                {
                    script.m_started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in Scripts())
            {
                Send(script, "Update");
            }
            Physics2D.Step();
            Input.EndFrame();
        }

        // Drops the previous level's objects, builds the new ones, then wakes every script.
        private static void Load(int a_level)
        {
            Console.WriteLine("Loading level " + a_level);
            m_objects.Clear();
            m_nextLevel = -1;
            Application.loadedLevel = a_level;
            m_levels[a_level]();
            Physics2D.m_touching.Clear();
            foreach (MonoBehaviour script in Scripts())
            {
                Send(script, "Awake");
            }
        }

        // The enabled scripts of the active objects, in the order they were made.
        internal static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject found in m_objects.ToArray())
            {
                scripts.AddRange(found.Scripts().FindAll(Live));
            }
            return scripts;
        }

        private static bool Live(MonoBehaviour a_script)
        {
            return !a_script.m_destroyed && a_script.enabled && a_script.gameObject.activeInHierarchy;
        }

        // Calls the message, public or private, on a script that is still live, if it has it.
        internal static void Send(MonoBehaviour a_script, string a_message, params object[] a_arguments)
        {
            if (!Live(a_script))
            {
                return;
            }
            MethodInfo method = a_script.GetType().GetMethod(a_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(a_script, a_arguments);
            }
        }
    }
}
