/*
 * Stands in for Unity's object model: Object (destroyed objects equal null), GameObject, Component,
 * Behaviour, MonoBehaviour, Transform with its parent and children, RectTransform, WaitForSeconds,
 * Coroutine and the Inspector attributes. The work behind them is done by Engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the bare name, unlike Unity, whose ToString adds the object's type in parentheses
        /// after it.
        /// </summary>
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, position, rotation);

        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent);

        public static void Destroy(Object obj, float t = 0) => Engine.DestroyLater(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeField = true, inScene, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.Attach(this, new Transform());
            inScene = true;
            Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeField;
        public bool activeInHierarchy => activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeField != value)
            {
                activeField = value;
                Engine.ActiveChanged(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component, new() => (T)Engine.Attach(this, new T());
        public bool CompareTag(string value) => tag == value;
        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default;
            }
            T own = GetComponent<T>();
            return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public static GameObject Find(string name) => Engine.Find(name, false);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string value) => gameObject.tag == value;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so turning it on or off calls no OnEnable or OnDisable, unlike
        /// Unity's enabled property, which does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentField; set => SetParent(value); }
        public Transform root => parentField == null ? this : parentField.root;
        public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);

        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
            set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentField == null ? localRotation : parentField.rotation * localRotation;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>
        /// Only position and rotation are restored after the move and localScale is left as it was,
        /// unlike Unity, whose SetParent with worldPositionStays also adjusts localScale to keep
        /// the world scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Engine.Reparent(this, p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.gameObject.name == part);
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Rect rect;
        public Vector2 sizeDelta;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are dropped, unlike Unity's RangeAttribute, which keeps them in its min and
        /// max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
