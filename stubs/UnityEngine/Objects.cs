// Stand-in for the Unity engine: objects, components, transforms, Instantiate, Destroy and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool dead => destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && dead;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = Engine.copy(source, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.wake(copy);
            return (T)map[original];
        }

        public static void Destroy(Object o) => Engine.destroyLater(o);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;

        /// <summary>
        /// Any string can be stored here, unlike Unity, which raises an error when a tag that is
        /// not defined in its tag list is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.register(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.dead) return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            Engine.wake(c);
            return c;
        }

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value) Engine.disable(this);
            active = value;
            if (value) Engine.wake(this);
        }

        /// <summary>
        /// A tag that no object has gives null here, and an empty array in the next method, with no
        /// check that the tag is defined, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string t) => Engine.objects.FirstOrDefault(g => g.tag == t);

        public static GameObject[] FindGameObjectsWithTag(string t) => Engine.objects.Where(g => g.tag == t).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;

        internal override bool dead => destroyed || owner is null || owner.destroyed;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public bool CompareTag(string t) => owner.tag == t;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this only stores the flag, unlike Unity, where enabling or disabling a behaviour
        /// calls its OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.startCoroutine(this, routine);

        public static void print(object message) => Engine.log.WriteLine("[log] " + message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Keeps the world position and rotation, as Unity's parent does
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent is null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale, local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, so reading it makes no copy, unlike Unity, whose material property gives
        /// the renderer its own instance when the material is shared.
        /// </summary>
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        // The host puts a prefab under its path
        public static void add(string path, GameObject prefab) => assets[path] = prefab;

        public static Object Load(string path, Type type)
        {
            if (!assets.TryGetValue(path, out GameObject prefab)) return null;
            return type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
        }
    }
}
