// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. Plain C#, run frame by frame by Host; written from the game's calls, not from Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = string.Empty;

        public Object()
        {
            if (!(this is GameObject) && !(this is Component))
            {
                Host.assets.Add(this);
            }
        }

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object equals null and is false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool x = Dead(a), y = Dead(b);
            return x || y ? x && y : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static void Destroy(Object o)
        {
            if (Dead(o)) return;
            var go = o as GameObject;
            if (go != null) go.dying = true;
            Host.destroyQueue.Add(o);
        }

        public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.keep = true;
        }

        public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, position, rotation);
        }

        public static Object FindObjectOfType(Type type) { return Host.FindAll(type).FirstOrDefault(); }

        public static Object[] FindObjectsOfType(Type type) { return Host.TypedArray(type, Host.FindAll(type)); }

        public static T[] FindObjectsOfType<T>() where T : Object { return Host.FindAll(typeof(T)).Cast<T>().ToArray(); }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_ = true, keep, prefab, dying;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            prefab = Host.buildingPrefab;
            if (!prefab) Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active_; } }

        public bool activeInHierarchy
        {
            get { return active_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value) { Host.ChangeActive(this, () => active_ = value); }

        public void SetActiveRecursively(bool value)
        {
            Host.ChangeActive(this, () => { foreach (var g in Host.Tree(this)) g.active_ = value; });
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>() where T : Component { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Host.Tree(this).Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
    }

    /// <summary>
    /// The body is empty, so there is no enabled property and a behaviour can't be switched off on
    /// its own, unlike Unity's Behaviour, whose enabled flag does that.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
        }

        public void Invoke(string methodName, float time) { Host.invokes.Add(Tuple.Create(this, methodName, Time.time + time)); }
    }

    public class Transform : Component
    {
        private Vector3 localPosition;
        private Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parents' localScale is not applied to the offset, unlike Unity: a parent at the
            // origin with scale 2 and a child at local (1, 0, 0) gives a world position of (1, 0,
            // 0) here but (2, 0, 0) in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Only world position and rotation are restored; localScale is left as it is, so
            // lossyScale changes with the new parent's scale, unlike Unity, which also keeps the
            // world scale when parent is set.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Host.ChangeActive(gameObject, () =>
                {
                    if (parentTransform != null) parentTransform.children.Remove(this);
                    parentTransform = value;
                    if (value != null) value.children.Add(this);
                });
                position = p;
                rotation = r;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(forward);
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        internal void CopyLocal(Transform from)
        {
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            localScale = from.localScale;
        }
    }
}
