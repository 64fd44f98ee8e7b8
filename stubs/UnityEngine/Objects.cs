// Plain stand-in for the Unity engine, not the engine: objects, components, the transform hierarchy,
// messages found by name, coroutines, Invoke, scene loading and the frame loop that the host steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o)
        {
            Object other = o as Object;
            return ReferenceEquals(o, null) ? destroyed : !ReferenceEquals(other, null) && this == other;
        }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object o) { Engine.Destroy(o); }

        public static void Destroy(Object o, float t) { Engine.delayedDestroy.Add((o, Time.time + t)); }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool prefab;
        private readonly Transform ownTransform;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.go = this;
            components.Add(ownTransform);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (ownTransform.parentTransform == null || ownTransform.parentTransform.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool before = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, before);
        }

        public void SetActiveRecursively(bool value)
        {
            bool before = activeInHierarchy;
            SetActiveTree(this, value);
            Engine.ActiveChanged(this, before);
        }

        private static void SetActiveTree(GameObject go, bool value)
        {
            go.activeSelf = value;
            foreach (Transform child in go.transform.children) SetActiveTree(child.go, value);
        }

        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, false);
            return found.ToArray();
        }

        /// <summary>Components of the object and its children, depth first; inactive ones only if asked.</summary>
        internal static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.go, found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                T found = t.go.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Compares the whole argument with each active object's name, so a path such as "A/B"
        /// matches only an object named exactly that; Unity treats a slash in the argument as a
        /// hierarchy path.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awakened && go.activeInHierarchy)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal object waitingFor;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == (object)this && c.methodName == methodName) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, methodName = methodName, time = Time.time + time });
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Quaternion localRotation
        {
            get { return localRot; }
            set
            {
                float length = Mathf.Sqrt(Quaternion.Dot(value, value));
                // A zero quaternion (new Quaternion()) reads as no rotation, as the engine does.
                localRot = length < 1e-6f ? Quaternion.identity : new Quaternion(value.x / length, value.y / length, value.z / length, value.w / length);
            }
        }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.localToWorldMatrix.MultiplyPoint3x4(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
        }

        private static float Divide(float a, float b) { return b == 0 ? a : a / b; }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
                if (t == other) return true;
            return false;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => c.go.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
                return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 TransformPoint(Vector3 point) { return localToWorldMatrix.MultiplyPoint3x4(point); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public void Rotate(float x, float y, float z) { localRotation = localRot * Quaternion.Euler(x, y, z); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRot * Quaternion.AngleAxis(angle, axis); }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(direction);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Always 0.02 in every message; in Unity the value outside FixedUpdate changes from frame
        /// to frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output(Text(message)); }
        public static void LogWarning(object message) { Engine.Output("Warning: " + Text(message)); }
        public static void LogError(object message) { Engine.Output("Error: " + Text(message)); }
        public static void LogException(Exception exception) { Engine.Output("Exception: " + exception); }

        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host registers what a Resources folder would hold.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is dropped, and AddComponent never reads this attribute, so no
        /// component is added for it; Unity adds the required component when the script is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    /// <summary>
    /// The frame loop and the scene registry; the host registers scene builders, loads the first one
    /// and steps frames.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        /// <summary>Where Debug lines go; the console unless a caller redirects them.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static bool QuitRequested { get; set; }
        private static int frameCount;
        public static string LoadedScene { get; private set; }

        internal struct PendingInvoke
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<(Object target, float time)> delayedDestroy = new List<(Object, float)>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool loading;
        private static string pendingLevel;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        internal static void RequestLoad(string name) { pendingLevel = name; }

        /// <summary>
        /// Destroys everything, builds the scene with messages held back, then sends Awake and
        /// OnEnable to every active component in creation order.
        /// </summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded.");
                return;
            }
            // Old objects are only flagged destroyed, and no OnDisable or OnDestroy reaches their
            // scripts; Unity sends both when a scene is unloaded.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            Physics.Reset();
            // Reseeds the random generator with 0 on every load, so each scene starts from the
            // same sequence; Unity does not reseed on a scene load.
            Random.InitState(0);
            LoadedScene = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (Component c in components.ToArray()) Wake(c);
        }

        /// <summary>Takes an object out of the scene: it gets no messages and Find no longer sees it.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Component c in go.components) components.Remove(c);
            foreach (Transform child in go.transform.children) MakePrefab(child.go);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>One frame of 0.02 s, in the engine's order.</summary>
        public static void Step()
        {
            // Each frame runs exactly one FixedUpdate round and one physics step; Unity runs as
            // many fixed steps as elapsed time calls for, which can be none or several per frame.
            frameCount++;
            Time.time = frameCount * FrameTime;

            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awakened && mb.isEnabled && Alive(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Send(mb, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Send(mb, "Update");

            RunCoroutines(false);
            foreach (PendingInvoke invoke in invokes.ToArray())
            {
                if (invoke.time > Time.time + 1e-4f) continue;
                invokes.Remove(invoke);
                MethodInfo method = FindMethod(invoke.owner.GetType(), invoke.methodName, 0);
                if (method != null && !invoke.owner.destroyed) Call(invoke.owner, method, null);
            }

            GUI.BeginFrame();
            foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Send(mb, "OnGUI");
            GUI.EndFrame();

            RunCoroutines(true);

            foreach (var delayed in delayedDestroy.ToArray())
                if (delayed.time <= Time.time + 1e-4f && delayedDestroy.Remove(delayed)) Destroy(delayed.target);
            // an OnDestroy may destroy more, which goes in the same frame
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }

            Input.EndFrame();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) yield return mb;
        }

        private static bool Alive(Component c) { return !c.destroyed && c.go.activeInHierarchy; }

        private static bool Runs(MonoBehaviour mb) { return mb.started && mb.isEnabled && Alive(mb); }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (!loading && !go.prefab) Wake(c);
            return c;
        }

        private static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (!go.prefab) components.Add(c);
        }

        /// <summary>Awake the first time the component's object is active, then OnEnable if enabled.</summary>
        private static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awakened || !Alive(mb)) return;
            mb.awakened = true;
            Send(mb, "Awake");
            if (mb.isEnabled && Alive(mb)) Send(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool nowActive = go.activeInHierarchy;
            if (nowActive == wasActive || go.prefab) return;
            foreach (MonoBehaviour mb in ScriptsInTree(go))
            {
                if (nowActive)
                {
                    if (!mb.awakened) Wake(mb);
                    else if (mb.isEnabled && Alive(mb)) Send(mb, "OnEnable");
                }
                else if (mb.awakened)
                {
                    StopAll(mb);
                    if (mb.isEnabled) Send(mb, "OnDisable");
                }
            }
        }

        private static List<MonoBehaviour> ScriptsInTree(GameObject go)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            GameObject.Collect(go, found, true);
            return found;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls the message by name if the script declares it; an exception is logged and the frame goes on.</summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), message, args.Length);
            if (method != null) Call(target, method, args.Length == 0 ? null : args);
        }

        /// <summary>Sends a message to every script on the object, enabled or not.</summary>
        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, message, args);
        }

        private static object Call(MonoBehaviour target, MethodInfo method, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
        private static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            // Only WaitForSeconds and WaitForEndOfFrame change when the coroutine resumes; any
            // other yielded value, a Coroutine included, resumes it on the next frame, whereas
            // Unity waits for a yielded Coroutine to finish.
            c.waitingFor = c.routine.Current;
            c.resumeFrame = frameCount + 1;
            WaitForSeconds wait = c.waitingFor as WaitForSeconds;
            c.resumeTime = wait == null ? 0 : Time.time + wait.seconds;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) continue;
                bool waitsForEnd = c.waitingFor is WaitForEndOfFrame;
                if (waitsForEnd != endOfFrame) continue;
                if (!waitsForEnd && c.resumeFrame > frameCount) continue;
                if (c.waitingFor is WaitForSeconds && c.resumeTime > Time.time + 1e-4f) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        private static void StopAll(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)mb) c.done = true;
            invokes.RemoveAll(i => i.owner == (object)mb);
        }

        internal static void Destroy(Object o)
        {
            if (!o || pendingDestroy.Contains(o)) return;
            pendingDestroy.Add(o);
        }

        private static void DestroyNow(Object o)
        {
            if (!o) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            // A Transform passed here is removed like any other component, which leaves its object
            // without one; Unity refuses to destroy a Transform and logs an error.
            Component component = (Component)o;
            MonoBehaviour mb = component as MonoBehaviour;
            if (mb != null)
            {
                StopAll(mb);
                if (mb.awakened && mb.isEnabled && Alive(mb)) Send(mb, "OnDisable");
                if (mb.awakened) Send(mb, "OnDestroy");
            }
            component.destroyed = true;
            component.go.components.Remove(component);
            components.Remove(component);
        }

        /// <summary>
        /// Copies the object with its children and components (their fields, with references into the
        /// copy re-pointed) and its active state, wakes what is active and returns the copy of what it
        /// was given.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            // Any Object that is neither a GameObject nor a Component comes back as the same
            // instance with no copy made; Unity returns a new clone.
            if (!(original is GameObject) && !(original is Component))
                return original;
            GameObject source = original as GameObject ?? ((Component)original).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (!loading)
                foreach (MonoBehaviour mb in ScriptsInTree(copy)) Wake(mb);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.go, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            Behaviour behaviour = source as Behaviour;
            if (behaviour != null) ((Behaviour)target).isEnabled = behaviour.isEnabled;
            // Copies every instance field declared below the engine base classes, public or
            // private, serialized or not; Unity's Instantiate copies only serialized fields, so
            // non-serialized fields keep their defaults there.
            for (Type t = source.GetType(); t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, Remap(f.GetValue(source), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
