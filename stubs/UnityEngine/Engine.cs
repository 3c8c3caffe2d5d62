// Stand-in for the Unity engine: objects, components, the player loop, coroutines and scene loading.
// It draws nothing; the host's part (example/) builds the scenes and calls PlayerLoop.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (!value)
                PlayerLoop.StopCoroutines(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                PlayerLoop.Behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Run(new PlayerLoop.Coroutine { owner = this, routine = routine });
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(c => c.owner == this);
        }

        /// <summary>
        /// Only Start and Update are ever called through this, so Awake, OnEnable, OnDisable,
        /// LateUpdate, FixedUpdate and OnDestroy never run in this stub, unlike Unity, which calls
        /// them.
        /// </summary>
        internal void Call(string name)
        {
            if (!methods.TryGetValue((GetType(), name), out MethodInfo method))
                methods[(GetType(), name)] = method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, null);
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

    /// <summary>
    /// The host's side of the engine: the current scene's objects and one frame of the player loop.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wait;
            public int frame;
            public bool stopped;
        }

        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static KeyCode? key;
        internal static bool click;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount;

        /// <summary>
        /// Runs one frame: Start of the behaviours shown since the last one, the host's UI events,
        /// Update, the coroutines that are due, a pending scene load, and Start of what was shown
        /// in this frame.
        /// </summary>
        public static void Frame(float length, KeyCode? key = null, bool click = false, Action events = null)
        {
            frameCount++;
            Time.deltaTime = length * Time.timeScale;
            PlayerLoop.key = key;
            PlayerLoop.click = click;
            StartShown();
            events?.Invoke();
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                    behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.frame < frameCount && !coroutine.stopped && (coroutine.wait -= Time.deltaTime) <= 0)
                    Run(coroutine);
            }
            coroutines.RemoveAll(c => c.stopped);
            PlayerLoop.key = null;
            PlayerLoop.click = false;
            SceneManagement.SceneManager.LoadPending();
            StartShown();
        }

        /// <summary>Start of the behaviours whose objects are active in the hierarchy for the first time.</summary>
        static void StartShown()
        {
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
        }

        internal static void Run(Coroutine coroutine)
        {
            if (!coroutines.Contains(coroutine))
                coroutines.Add(coroutine);
            if (coroutine.routine.MoveNext())
            {
                coroutine.frame = frameCount;
                // Any yielded value other than WaitForSeconds, a nested IEnumerator included,
                // waits just one frame in this stub; Unity runs a yielded IEnumerator as a nested
                // routine and waits for it to finish.
                coroutine.wait = coroutine.routine.Current is WaitForSeconds w ? w.seconds : 0;
            }
            else
                coroutine.stopped = true;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => match(c)))
                coroutine.stopped = true;
        }

        internal static void Clear()
        {
            coroutines.Clear();
            Objects.Clear();
            Behaviours.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int? pending;

        public static int buildIndex { get; private set; }

        /// <summary>For the host: the code that builds the scene with this build index.</summary>
        public static void Register(int buildIndex, Action builder)
        {
            builders[buildIndex] = builder;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            buildIndex = pending.Value;
            pending = null;
            PlayerLoop.Clear();
            // A build index that was never registered throws KeyNotFoundException here, while
            // Unity logs an error and loads nothing.
            builders[buildIndex]();
        }
    }
}
