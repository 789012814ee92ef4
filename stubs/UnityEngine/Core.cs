// Stand-in for the Unity engine: objects, components, the scripts' life cycle and the frame loop.
// It renders nothing and simulates no physics; the start runs the frames and hands in input and physics events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o, float t = 0f)
        {
            if (o) Engine.doomed.Add((o, Engine.time + t));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here; Unity also accepts a component and clones its
            // whole object.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) Engine.Activation(copy, true);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activation(this, value);
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>
        /// Inactive children are searched too, unlike Unity's form without arguments, which skips
        /// inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // While a scene is being built, or on an object outside the scene, Enable skips the
            // call, so Awake waits; Unity's AddComponent runs Awake at once on any active object.
            if (c is Behaviour b && activeInHierarchy) Engine.Enable(b, true);
            return c;
        }

        /// <summary>
        /// A tag that was never defined gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>Calls the named method on every script of this object, with the argument if the method takes one.</summary>
        public void SendMessage(string method, object value = null)
        {
            // A method no script has is skipped in silence; Unity's default SendMessage reports an
            // error when nothing receives it.
            foreach (var c in components.ToList()) Engine.Send(c, method, value);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name + (parent == null ? "(Clone)" : "")) { tag = tag };
            copy.activeSelf = activeSelf;
            copy.transform.parent = parent;
            foreach (var c in components.Skip(1))
            {
                // Fields are copied shallowly, so a reference to another object in the copied
                // hierarchy still points at the original, where Unity points it at the matching
                // copy.
                var clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            var t = copy.transform;
            (t.localPosition, t.localRotation, t.localScale) = (transform.localPosition, transform.localRotation, transform.localScale);
            foreach (Transform child in transform) child.gameObject.Copy(t);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public AudioSource audio => gameObject.audio;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Clone()
        {
            var c = (Component)MemberwiseClone();
            c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awake, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject.activeInHierarchy) Engine.Enable(this, value);
            }
        }

        internal override Component Clone()
        {
            var b = (Behaviour)base.Clone();
            b.awake = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void Invoke(string method, float time) => Engine.calls.Add(new Engine.Call { owner = this, method = method, at = Engine.time + time });
        public void InvokeRepeating(string method, float time, float repeatRate) =>
            Engine.calls.Add(new Engine.Call { owner = this, method = method, at = Engine.time + time, every = repeatRate });
        public void CancelInvoke(string method) => Engine.calls.RemoveAll(c => c.owner == this && c.method == method);
    }

    public sealed class Transform : Component, IEnumerable
    {
        Transform up;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Keeps localPosition, rotation and scale, so the world pose moves with the new parent;
        /// Unity's parent setter keeps the world pose instead.
        /// </summary>
        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent scale is not applied, unlike Unity's position.
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    /// <summary>
    /// The engine's loop: scenes, frames of 0.02 s, messages to scripts, coroutines, Invoke and Destroy.
    /// The start and the tests drive it.
    /// </summary>
    public static class Engine
    {
        public const float frame = 0.02f;
        public static bool quit;
        internal static double time, clock;
        internal static int frames, loadedLevel;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object o, double at)> doomed = new List<(Object, double)>();
        internal static readonly List<Call> calls = new List<Call>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int? nextLevel;
        static bool building;

        internal class Call { public MonoBehaviour owner; public string method; public double at, every; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; }

        /// <summary>The live objects of the running scene, parents before their children.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static void Load(int level) => nextLevel = level;

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>Takes an object and its children out of the scene, as a prefab that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        public static void Frame()
        {
            frames++;
            clock += frame;
            time += frame * Time.timeScale;
            foreach (var load in loads.ToList())
            {
                if (load.progress >= 1) { loads.Remove(load); Load(load.level); }
                else load.progress += 0.25f;
            }
            Time.deltaTime = frame;
            foreach (var b in Live<Behaviour>()) if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
            // Exactly one FixedUpdate per frame of 0.02 s; Unity can run none or several per
            // frame.
            if (Time.timeScale > 0) foreach (var b in Live<Behaviour>()) if (Runs(b)) Send(b, "FixedUpdate");
            Time.deltaTime = frame * Time.timeScale;
            foreach (var b in Live<Behaviour>()) if (Runs(b)) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frames && !(r.body.Current is YieldInstruction y && !y.done)) Step(r);
            }
            foreach (var call in calls.Where(c => c.at <= time + 1e-6).ToList())
            {
                if (call.every > 0) call.at += call.every; else calls.Remove(call);
                if (call.owner) Send(call.owner, call.method); else calls.Remove(call);
            }
            foreach (var b in Live<Behaviour>()) if (Runs(b)) Send(b, "LateUpdate");
            foreach (var d in doomed.Where(d => d.at <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                Kill(d.o);
            }
            if (nextLevel is int level)
            {
                nextLevel = null;
                foreach (var go in Objects) if (go.transform.parent == null) Kill(go);
                routines.Clear();
                calls.Clear();
                doomed.Clear();
                loadedLevel = level;
                Console.WriteLine("scene: " + scenes[level].name);
                building = true;
                scenes[level].build();
                building = false;
                foreach (var go in Objects) if (go.transform.parent == null && go.activeSelf) Activation(go, true);
            }
        }

        /// <summary>The enabled components of type T on active objects of the scene.</summary>
        internal static List<T> Live<T>() where T : Behaviour =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).Where(b => b.enabled).ToList();

        static bool Runs(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Enable(Behaviour b, bool on)
        {
            if (building || !objects.Contains(b.gameObject)) return;
            if (on && !b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            if (b.enabled) Send(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void Activation(GameObject go, bool on)
        {
            foreach (var b in go.GetComponents<Behaviour>()) Enable(b, on);
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Activation(child.gameObject, on);
        }

        static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) Kill(child.gameObject);
                if (go.activeInHierarchy) Activation(go, false);
                go.transform.parent = null;
                objects.Remove(go);
                foreach (var c in go.components) c.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Enable(b, false);
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frames;
            try
            {
                if (r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Report(e);
            }
            routines.Remove(r);
        }

        /// <summary>Calls a script's method by name, as Unity sends its messages; an IEnumerator result runs as a coroutine.</summary>
        internal static void Send(Component c, string name, object value = null)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            var p = m.GetParameters();
            // A string argument is converted to the parameter's type with invariant culture, so
            // "2.5" reaches a float parameter; Unity's SendMessage does no such conversion.
            if (p.Length == 1 && value is string s && p[0].ParameterType != typeof(string))
                value = Convert.ChangeType(s, p[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            try
            {
                if (m.Invoke(c, p.Length == 0 ? null : new[] { value }) is IEnumerator routine) StartRoutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        /// <summary>Prints a script's exception and goes on, as Unity does.</summary>
        public static void Report(Exception e) => Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
    }
}
