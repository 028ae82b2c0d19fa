// Stand-in for the engine's object model (Object, GameObject, Component, MonoBehaviour, Transform,
// RectTransform and the attributes), written from what src/ calls of it; Engine runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Num = System.Numerics;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        // a destroyed object compares equal to null and is false

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool isA = a, isB = b;
            return isA && isB ? ReferenceEquals(a, b) : isA == isB;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // static members

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Instantiate(original, null);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Instantiate(original, parent);
        }

        public static void Destroy(Object obj)
        {
            // A component destroyed on its own gets no OnDestroy and stays in its object's list,
            // where GetComponent still returns it. The engine sends OnDestroy and detaches it.
            Engine.destroying.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o).SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        internal GameObject()
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            // Before any scene has loaded, a new object stays out of the scene and its behaviours
            // get no Awake, unlike the engine, where every new object is at once in the active
            // scene.
            if (Engine.sceneLoaded) { Engine.objects.Add(this); }
        }

        public Transform transform => (Transform)components[0];

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(require.type.IsInstanceOfType)) { AddComponent(require.type); }
            }

            if (type == typeof(RectTransform)) { return transform as RectTransform ?? ToRectTransform(); }

            Component component = Attach((Component)Activator.CreateInstance(type, true));
            Engine.Fill(component);
            if (component is MonoBehaviour behaviour && Engine.objects.Contains(this)) { Engine.Awake(behaviour); }
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // a RectTransform takes the place of the Transform, with its links and values

        private RectTransform ToRectTransform()
        {
            Transform old = transform;
            RectTransform rect = new RectTransform();
            foreach (var field in typeof(Transform).GetFields(Engine.AllFields)) { field.SetValue(rect, field.GetValue(old)); }
            components[0] = rect;
            old.parentNode?.children.Insert(old.parentNode.children.IndexOf(old), rect);
            old.parentNode?.children.Remove(old);
            foreach (Transform child in rect.children) { child.parentNode = rect; }
            return rect;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (!(found is null)) { break; }
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool started;

        /// <summary>
        /// Nothing is returned here, so there is no handle to stop or wait on, unlike the engine,
        /// which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentNode;
        internal List<Transform> children = new List<Transform>();
        internal Quaternion localRotation = new Quaternion(Num.Quaternion.Identity);

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentNode;

        // world values through the parent chain

        public Vector3 position
        {
            get => parentNode is null ? localPosition : new Vector3(parentNode.ToWorld(localPosition.n));
            set => localPosition = parentNode is null ? value : new Vector3(parentNode.ToLocal(value.n));
        }

        public Quaternion rotation
        {
            get => parentNode is null ? localRotation : parentNode.rotation * localRotation;
            set => localRotation = parentNode is null ? value : new Quaternion(Num.Quaternion.Inverse(parentNode.rotation.q) * value.q);
        }

        private Num.Vector3 ToWorld(Num.Vector3 point)
        {
            point = localPosition.n + Num.Vector3.Transform(point * localScale.n, localRotation.q);
            return parentNode is null ? point : parentNode.ToWorld(point);
        }

        private Num.Vector3 ToLocal(Num.Vector3 point)
        {
            if (!(parentNode is null)) { point = parentNode.ToLocal(point); }
            return Num.Vector3.Transform(point - localPosition.n, Num.Quaternion.Inverse(localRotation.q)) / localScale.n;
        }

        // the world position and rotation stay when the parent changes

        public void SetParent(Transform parent)
        {
            Vector3 keptPosition = position;
            Quaternion keptRotation = rotation;
            parentNode?.children.Remove(this);
            parentNode = parent;
            parent?.children.Add(this);
            position = keptPosition;
            rotation = keptRotation;
        }

        public void Rotate(float x, float y, float z)
        {
            localRotation = localRotation * new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Num.Quaternion turn = Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.n), angle * Mathf.Deg2Rad);
            position = new Vector3(point.n + Num.Vector3.Transform(position.n - point.n, turn));
            rotation = new Quaternion(turn * rotation.q);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    // kept values; no layout is computed

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 offsetMin;
        public Vector2 offsetMax;
        public Vector2 pivot;
    }

    // attributes

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class CreateAssetMenu : Attribute
    {
        public string fileName;
        public string menuName;
    }
}
