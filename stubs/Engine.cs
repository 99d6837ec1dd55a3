// Stand-in for the Unity engine, which no registry serves: its objects, scripts' lifecycle,
// coroutines and frame loop as plain code, for the host and the tests. No physics, no renderer.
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

        internal bool destroyed;

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static GameObject Instantiate(GameObject original)
        {
            var copy = original.Copy(null);
            copy.transform.position = original.transform.position;
            Engine.Refresh(copy);
            return copy;
        }

        public static void Destroy(Object o)
        {
            Engine.pendingDestroy.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            (o as GameObject ?? ((Component) o).gameObject).kept = true;
        }

        // Shallow copy of a component's fields, for Instantiate.
        internal Object Clone()
        {
            return (Object) MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        public readonly Transform transform;

        internal readonly List<Component> components = new List<Component>();

        internal bool kept;

        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object first, then its descendants depth first; a descendant counts only when it and
        /// every object between it and this one are active themselves.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found)
        {
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children.Where(c => c.gameObject.activeSelf))
            {
                child.gameObject.Collect(found);
            }
        }

        public static GameObject Find(string name)
        {
            // Only names are matched: a name containing "/" is compared whole, whereas Unity reads
            // it as a path.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        public void SendMessage(string method, object value)
        {
            // A message that no script answers is dropped silently here; Unity's SendMessage logs
            // an error by default when there is no receiver.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Send(method, value);
            }
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.Attach(parent);
            copy.transform.local = transform.local;
            copy.transform.angle = transform.angle;
            foreach (var component in components)
            {
                // The clone's fields still point at whatever the original's fields pointed at,
                // including objects inside the copied hierarchy; Unity's Instantiate redirects
                // those references to the copies.
                var clone = (Component) component.Clone();
                if (clone is MonoBehaviour script)
                {
                    script.awoken = script.started = script.live = false;
                }

                copy.Attach(clone);
            }

            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }

            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        internal Vector3 local;

        // Turn about z in degrees; held as the world angle, since only 2D turns are used.
        internal float angle;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Only the parent's position is added. The parent's turn and scale do not move the
            // child here, as they do in Unity.
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => new Quaternion { angle = angle };
            set => angle = value.angle;
        }

        public Vector3 up => new Vector3(-(float) Math.Sin(angle * Math.PI / 180), (float) Math.Cos(angle * Math.PI / 180), 0);

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            // This finds only direct children by exact name; Unity's Transform.Find also takes
            // paths such as "a/b".
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void Rotate(Vector3 euler)
        {
            angle += euler.z;
        }

        public void SetParent(Transform parent)
        {
            var world = position;
            Attach(parent);
            position = world;
            Engine.Refresh(gameObject);
        }

        internal void Attach(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        private bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken, started, live;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }

        // Calls a script's message method (Awake, Update, OnCollisionEnter2D...) when it has one.
        internal void Send(string method, object value = null)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var found))
            {
                methods[key] = found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }

            var arguments = found?.GetParameters().Length == 0 ? null : new[] { value };
            found?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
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
    /// The frame loop and the loaded world, driven by the host: it registers the code that builds
    /// each scene and runs the frames.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static readonly List<GameObject> objects = new List<GameObject>();

        internal static readonly List<Object> pendingDestroy = new List<Object>();

        internal static string pendingScene;

        private static readonly List<Routine> routines = new List<Routine>();

        private static bool loading;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        /// <summary>
        /// One frame: Starts, Updates, coroutines, bodies moved by their velocity, the frame's
        /// Destroys, a pending scene load, and the Starts of what that brought.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            StartNew();
            // No FixedUpdate or LateUpdate is sent during the frame, unlike in Unity.
            foreach (var script in Scripts().Where(s => s.started))
            {
                if (script.live)
                {
                    script.Send("Update");
                }
            }

            foreach (var routine in routines.ToList().Where(routines.Contains))
            {
                Step(routine);
            }

            foreach (var go in objects.Where(o => o.activeInHierarchy))
            {
                var body = go.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    // Bodies move only by their velocity, with no gravity and no collisions;
                    // Unity's Rigidbody2D falls under gravity by default and collides.
                    go.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
                }
            }

            foreach (var o in pendingDestroy.ToList())
            {
                Remove(o);
            }

            pendingDestroy.Clear();
            Input.EndFrame();
            if (pendingScene != null)
            {
                Load();
            }

            StartNew();
        }

        /// <summary>
        /// An empty world and empty PlayerPrefs, as at the first start.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList())
            {
                Remove(go);
            }

            pendingDestroy.Clear();
            pendingScene = null;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            Input.Lift();
            Input.EndFrame();
            PlayerPrefs.DeleteAll();
        }

        private static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void StartNew()
        {
            foreach (var script in Scripts().Where(s => !s.started))
            {
                if (script.live)
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
        }

        private static void Load()
        {
            var name = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(o => !o.kept && o.transform.parent == null).ToList())
            {
                Remove(go);
            }

            // Scripts wake only once the whole scene is built, so their fields and children are set.
            loading = true;
            scenes[name]();
            loading = false;
            foreach (var go in objects.ToList())
            {
                Refresh(go);
            }
        }

        /// <summary>
        /// Brings the scripts of an object and its children in line with whether they are active:
        /// Awake once, then OnEnable or OnDisable on each change.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (loading)
            {
                return;
            }

            foreach (var script in go.components.OfType<MonoBehaviour>().ToList())
            {
                var active = go.activeInHierarchy;
                if (active && !script.awoken)
                {
                    script.awoken = true;
                    script.Send("Awake");
                }

                var live = active && script.enabled && !script.destroyed;
                if (live != script.live)
                {
                    script.live = live;
                    // Coroutines end whenever the script's live state changes, including when only
                    // the script is disabled; Unity stops them when the object is deactivated, but
                    // not when the script alone is disabled.
                    routines.RemoveAll(r => r.owner == script);
                    script.Send(live ? "OnEnable" : "OnDisable");
                }
            }

            foreach (var child in go.transform.children.ToList())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        // null waits a frame; WaitForSeconds waits in scaled time.
        private static void Step(Routine routine)
        {
            routine.wait -= Time.deltaTime;
            if (routine.wait > 0)
            {
                return;
            }

            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }

            routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
        }

        private static void Remove(Object o)
        {
            if (o.destroyed)
            {
                return;
            }

            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    Remove(child.gameObject);
                }

                foreach (var component in go.components.ToList())
                {
                    Remove(component);
                }

                go.transform.Attach(null);
                objects.Remove(go);
            }
            else if (o is Component component)
            {
                component.gameObject.components.Remove(component);
                routines.RemoveAll(r => r.owner == component);
                if (component is MonoBehaviour script)
                {
                    // Destroying a script sends neither OnDisable nor OnDestroy, both of which
                    // Unity calls on an active script that is destroyed.
                    script.live = false;
                }
            }
        }
    }
}
