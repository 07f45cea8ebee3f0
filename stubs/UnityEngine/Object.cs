// Stand-in for the Unity 4 engine (UnityEngine.Object, GameObject and the components the scripts
// use): a small object model run by Engine.Frame, not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;

        // Unity's null rule: a destroyed object equals null and is false as a bool.
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>
        /// Destroys at once, running OnDisable and OnDestroy inside this call, unlike Unity, which
        /// destroys the object after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject go = obj as GameObject;
            if (go != null) go.DestroyNow();
            else if (obj != null) ((Component)obj).DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        /// <summary>
        /// Copies only the original's own object, with a member-by-member copy of each component,
        /// so list and other reference fields stay shared and children are not copied, unlike
        /// Unity, which clones the whole hierarchy and its serialized data.
        /// </summary>
        public static Object Instantiate(Object original) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components) {
                if (!(c is Transform)) copy.Add(c.Clone());
            }
            return original is GameObject ? (Object)copy : copy.GetComponent(original.GetType());
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name) {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public T AddComponent<T>() where T : Component {
            return (T)Add((Component)Activator.CreateInstance(typeof(T), true));
        }

        // Adds what [RequireComponent] names first, then runs Awake and OnEnable at once.
        internal Component Add(Component c) {
            foreach (RequireComponent r in c.GetType().GetCustomAttributes(typeof(RequireComponent), true)) {
                if (GetComponent(r.type) == null) Add((Component)Activator.CreateInstance(r.type, true));
            }
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null) {
                Engine.behaviours.Add(b);
                b.Call("Awake", null);
                if (b.enabled) b.Call("OnEnable", null);
            }
            return c;
        }

        internal Component GetComponent(Type type) {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component {
            return (T)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>() where T : Component {
            List<T> found = new List<T>();
            foreach (Component c in components) {
                if (c is T) found.Add((T)c);
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : Component {
            List<T> found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children) {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        /// <summary>
        /// A message that no component handles is ignored here, unlike Unity, whose default
        /// SendMessage logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string method, object value = null) {
            foreach (Component c in components.ToArray()) {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed) b.Call(method, value);
            }
        }

        internal void DestroyNow() {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) c.DestroyNow();
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }

        internal virtual Component Clone() {
            return (Component)MemberwiseClone();
        }

        internal virtual void DestroyNow() {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component {
        private bool isEnabled = true;

        public bool enabled {
            get { return isEnabled; }
            set {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null) b.Call(value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            return Engine.Run(this, routine);
        }

        public void StopAllCoroutines() {
            foreach (Coroutine c in Engine.coroutines) {
                if (c.owner == this) c.done = true;
            }
        }

        // Calls the named method, private or public, with the value when it takes one parameter;
        // a method that returns an IEnumerator runs as a coroutine.
        internal void Call(string method, object value) {
            MethodInfo m = Find(GetType(), method);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
            if (routine != null) StartCoroutine(routine);
        }

        private static MethodInfo Find(Type type, string name) {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                found = Array.Find(t.GetMethods(flags), m => m.Name == name && m.GetParameters().Length < 2);
            }
            return methods[key] = found;
        }

        internal override Component Clone() {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }

        internal override void DestroyNow() {
            if (destroyed) return;
            if (enabled) Call("OnDisable", null);
            Call("OnDestroy", null);
            StopAllCoroutines();
            Engine.behaviours.Remove(this);
            base.DestroyNow();
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        /// <summary>
        /// A plain field not tied to the parent: moving a parent leaves its children where they
        /// are, unlike Unity, where position is the world position derived from the hierarchy.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent {
            get { return parentTransform; }
            set {
                if ((object)parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
    }

    public class Collider : Component {
        public bool enabled = true;
    }

    public class Camera : Behaviour { }

    public class LightProbes : Object { }

    public static class LightmapSettings {
        public static LightProbes lightProbes;
    }

    public class TextAsset : Object {
        public string text { get; internal set; }
    }
}
