// Stand-in for Unity, which cannot run here: objects, GameObjects, components and transforms, with
// only the members that the game's scripts call. Written from those callers; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        /// <summary>
        /// Plain reference equality here, so a destroyed object's Equals(null) gives false, unlike
        /// Unity, whose Equals applies the same null-aware comparison as ==.
        /// </summary>
        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        // Destroy takes effect at the end of the frame.
        public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);

        public static void DestroyImmediate(Object obj) => Host.Remove(obj);

        public static Object FindObjectOfType(Type type) =>
            Host.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static GameObject Instantiate(GameObject original) =>
            Host.Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Host.Instantiate(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;

        // A new GameObject joins the current scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component component = Attach((Component)Activator.CreateInstance(type));
            Host.Awake(component);
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>
        /// Unity's parameterless GetComponentInChildren and GetComponentsInChildren skip inactive
        /// GameObjects, while this one can return a component from an inactive child.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

        // Active or not, this object first, then its children in order.
        public T[] GetComponentsInChildren<T>() where T : Component =>
            Descendants().SelectMany(go => go.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Descendants() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(child => child.gameObject.Descendants()));

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    // Awake, Start, Update and the 2D contact messages are found by name, whatever their access.
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    // Positions add up along the parents; rotation and scale do not move children.
    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 eulerAngles { get; set; }

        /// <summary>
        /// Only the turn about z is kept: the x and y of eulerAngles are ignored when reading, and
        /// an assigned quaternion keeps only its z and w, unlike Unity's full 3D rotation.
        /// </summary>
        public Quaternion rotation
        {
            get
            {
                double half = eulerAngles.z * Math.PI / 360;
                return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half));
            }
            set { eulerAngles = new Vector3(0, 0, (float)(Math.Atan2(value.z, value.w) * 360 / Math.PI)); }
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        /// <summary>
        /// Adds straight to localPosition, while Unity's Translate by default moves along the
        /// object's own rotated axes.
        /// </summary>
        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }
}
