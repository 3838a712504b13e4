// Stand-in for the Unity engine (UnityEngine): objects, components and scripts, only as far as the
// game's scripts use them. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            if (a is null) return b is null || b.destroyed;
            if (b is null) return a.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// The argument is cast to GameObject, so passing a component throws here, unlike Unity,
        /// which destroys just that component. DestroyImmediate, DontDestroyOnLoad and Instantiate
        /// below cast the same way.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy((GameObject)obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.Kill((GameObject)obj); }
        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var woken = new List<MonoBehaviour>();
            GameObject copy = Copy((GameObject)original, null, woken);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            woken.ForEach(Engine.Awaken);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, List<MonoBehaviour> woken) {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.parentT = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is MonoBehaviour b) {
                    b.awoken = b.started = false;
                    woken.Add(b);
                }
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, woken);
            return copy;
        }

        public static Object[] FindObjectsOfType(Type type) {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .Where(type.IsInstanceOfType).ToArray();
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        internal bool active = true, kept, asset;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy {
            get { return active && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here, unlike Unity, where activating or deactivating an object
        /// also sends OnEnable or OnDisable to its scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.Awaken(b);
            return c;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// Components on inactive children are included here, unlike Unity, whose
        /// GetComponentsInChildren leaves out inactive objects unless asked to include them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component {
            return transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }
    }

    public class Transform : Component {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position {
            // World position is the parent's position plus the local offset, unlike Unity, where
            // the parent's rotation and scale also apply.
            get { return parentT is null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT is null ? value : value - parentT.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent {
            get { return parentT; }
            set {
                Vector3 p = position;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public void Rotate(Vector3 axis, float angle) { rotation = Quaternion.Euler(rotation.euler + axis * angle); }

        internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.SelectMany(c => c.Tree())); }
    }

    public class Behaviour : Component {
        bool on = true;

        public bool enabled {
            get { return on; }
            set {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour b && b.awoken && !destroyed) Engine.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) {
            var method = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            Engine.Start(this, methodName, (IEnumerator)method.Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine) { Engine.Start(this, null, routine); }

        public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }

        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) { }
    }
}
