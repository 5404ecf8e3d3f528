// Stands in for Unity: its objects, components and coroutines, with only what the scripts and the
// example call. Engine.cs keeps the live objects and sends them their messages.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Components of live objects only, in the order the objects came in.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(gameObject);
        }

        /// <summary>
        /// Keeps the object, or the object a component sits on, through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        /// <summary>
        /// The messages that go once to each component (Awake, Start) and have gone to this one.
        /// </summary>
        internal HashSet<string> received = new HashSet<string>();

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position in world units. A parent is only recorded: nothing here moves a parent.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine up to its first yield at once; Engine resumes it from there.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        /// <summary>
        /// Scaled time at which a WaitForSeconds is over.
        /// </summary>
        internal double resumeAt;

        /// <summary>
        /// Runs to the next yield; false once the routine has ended.
        /// </summary>
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            if (routine.Current is WaitForSeconds wait)
            {
                resumeAt = Time.time + wait.seconds;
            }
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}
