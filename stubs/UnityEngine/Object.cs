// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour), written from how the scripts call it. Engine.cs runs the frame loop over these.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

    /// <summary>
    /// Imitates Unity's object model, where a destroyed object compares equal to null and each
    /// GameObject keeps a component list with its Transform first. Engine does the awakening, the
    /// end-of-frame destruction and the coroutines.
    /// </summary>
    public enum HideFlags { None, HideAndDontSave }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public class Object {
        internal bool destroyed;
        string objectName = "";
        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Destroyed at the end of the frame, as the engine does.</summary>
        public static void Destroy(Object o) { if (!IsNull(o)) Engine.destroyQueue.Add(o); }
        public static void DestroyObject(Object o) { Destroy(o); }

        public static void DontDestroyOnLoad(Object o) {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.active) {
                    Component c = go.GetComponent(type);
                    if (c != null) return c;
                }
            return null;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool isActive = true;
        public int layer;
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only exact names are matched here: a name containing '/' is compared as plain text,
        /// unlike Unity, which reads it as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) {
            foreach (GameObject go in Engine.objects)
                if (go.active && go.name == name) return go;
            return null;
        }

        /// <summary>Adds what [RequireComponent] asks first, and runs Awake at once.</summary>
        public Component AddComponent(Type type) {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Engine.Send((MonoBehaviour)c, "Awake");
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        /// <summary>Components of this object and its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>() where T : class {
            List<T> found = new List<T>();
            Collect(transform, found, true);
            return found.ToArray();
        }
        public T GetComponentInChildren<T>() where T : class {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }
        static void Collect<T>(Transform t, List<T> found, bool root) where T : class {
            if (!t.gameObject.active && !root) return;
            foreach (Component c in t.gameObject.components)
                if (c is T && !c.destroyed) found.Add(c as T);
            foreach (Transform child in t.children.ToArray()) Collect(child, found, false);
        }

        /// <summary>Turning an object off stops its coroutines, as the engine does.</summary>
        public bool active {
            get { return isActive; }
            set {
                isActive = value;
                if (!value) Engine.StopCoroutines(this);
            }
        }
        public void SetActiveRecursively(bool state) {
            active = state;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public Animation animation { get { return gameObject.animation; } }
        public Light light { get { return gameObject.light; } }
        public Collider collider { get { return gameObject.collider; } }
        public Camera camera { get { return gameObject.camera; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

        /// <summary>Calls the method on every script of this object and of each parent.</summary>
        public void SendMessageUpwards(string method, SendMessageOptions options) {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                received |= Engine.SendToObject(t.gameObject, method);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field here: changing it calls nothing, unlike Unity, which calls OnEnable or
        /// OnDisable when a behaviour is switched on or off.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string method) {
            return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), method, 0).Invoke(this, null));
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable {
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        /// <summary>Reparenting keeps the world position and rotation.</summary>
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public int childCount { get { return children.Count; } }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 lossyScale { get { return parent == null ? ls : Vector3.Scale(parent.lossyScale, ls); } }
        public Vector3 position {
            get { return parent == null ? lp : parent.TransformPoint(lp); }
            set { lp = parent == null ? value : parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return parent == null ? lr : parent.rotation * lr; }
            set { lr = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }

        public Vector3 forward {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
        public void LookAt(Vector3 point, Vector3 worldUp) { rotation = Quaternion.LookRotation(point - position, worldUp); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
    }
}
