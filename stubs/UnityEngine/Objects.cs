// A plain stand-in for the Unity engine, not Unity: objects, components and the frame loop that the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool alive => true;
        public static implicit operator bool(Object obj) => obj is not null && obj.alive;

        /// <summary>
        /// This stub only destroys GameObjects, because the cast throws for any other Object. In
        /// Unity, Destroy also removes a component on its own.
        /// </summary>
        public static void Destroy(Object obj, float seconds) =>
            Engine.Later(obj, seconds, () => Engine.Remove((GameObject)obj));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        internal override bool alive => !destroyed;
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Unlike Unity, this only sets the flag and calls no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        // Host side: adds a component, as a loaded scene holds it.
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake as soon as a component is added. Here Awake and OnEnable wait for
            // the next frame.
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        internal override bool alive => gameObject;
        internal virtual bool running => true;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal override bool running => on;

        public bool enabled
        {
            get => on;
            // Unlike Unity, switching a behaviour off calls no OnDisable here.
            set
            {
                bool wake = value && !on && awoken && gameObject.activeInHierarchy;
                on = value;
                if (wake) Engine.Call(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float seconds) =>
            Engine.Later(this, seconds, () => Engine.Call(this, methodName));

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        // Host side: places the object under a parent, as a loaded scene does.
        public Transform parent;

        public Vector3 eulerAngles
        {
            get => new Vector3(0, rotation.yaw, 0);
            // Only y is kept, unlike Unity. x and z are dropped and always read back as zero.
            set => rotation = new Quaternion(value.y);
        }

        public Transform root => parent == null ? this : parent.root;
    }

    // Host side: the scene, and the frames the engine runs over it.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<(double due, Object owner, Action act)> timers = new List<(double, Object, Action)>();
        static double now;

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Clear()
        {
            objects.Clear();
            components.Clear();
            timers.Clear();
            GUI.drawn.Clear();
            Application.hasQuit = false;
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            GUI.drawn.Clear();
            foreach (var c in Live().Where(c => !c.awoken))
            {
                c.awoken = true;
                Call(c, "Awake");
                if (c.running) Call(c, "OnEnable");
            }
            foreach (var c in Live().Where(c => c.running && !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            Each("Update");
            var due = timers.Where(t => t.due <= now + 1e-6).ToList();
            timers.RemoveAll(due.Contains);
            foreach (var t in due)
                if (t.owner) t.act();
            foreach (var agent in Live().OfType<NavMeshAgent>()) agent.Move(Time.deltaTime);
            Each("OnGUI");
            Input.down.Clear();
        }

        static List<Component> Live() => components.Where(c => c.gameObject.activeInHierarchy).ToList();

        static void Each(string method)
        {
            foreach (var c in Live())
                if (c.running && c.started) Call(c, method);
        }

        internal static void Call(Component c, string method) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static void Later(Object owner, float seconds, Action act) => timers.Add((now + seconds, owner, act));

        internal static void Step(Object owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                Later(owner, routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => Step(owner, routine));
        }

        internal static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            objects.Remove(obj);
            components.RemoveAll(c => c.gameObject == obj);
        }
    }
}
