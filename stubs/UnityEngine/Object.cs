// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with Unity's rules for finding, copying and destroying objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead => destroyed;

        // As in Unity, a destroyed Object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject original is copied here. For a Component, Unity copies its whole
            // GameObject and returns the copy's matching component.
            GameObject copy = Engine.Copy(original as GameObject);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            if (!Engine.building) Engine.Awake(copy);
            return copy as T;
        }

        /// <summary>
        /// The cast throws for a Component here, whereas Unity's Destroy removes just that
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add(((GameObject)obj, Engine.now + t));

        /// <summary>
        /// A Component target also fails the cast here. Unity accepts one and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();
        internal bool keep, prefab;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.building) Engine.Awake(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Adding a RectTransform replaces the Transform, as in Unity.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                components.Insert(0, t);
                transform = t;
            }
            else components.Add(c);
            if (!Engine.building) Engine.Awake(this);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// An unknown tag gives null here, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Dead => destroyed || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;
        public virtual bool enabled { get => isEnabled; set => isEnabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, steps = routine });

        public void Invoke(string methodName, float time) =>
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, due = Engine.now + Math.Max(time, Time.deltaTime) });
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform up;
        internal List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = p;
                localRotation = up is null ? r : Quaternion.Inverse(up.rotation) * r;
            }
        }

        public Quaternion rotation => up is null ? localRotation : up.rotation * localRotation;

        public Vector3 position
        {
            get => up is null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Vector3 right => rotation * Vector3.right;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
