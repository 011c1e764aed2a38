// Stand-in for the Unity engine: objects, components and the scene hierarchy. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // The engine's null: a destroyed object equals null and is false as a bool.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (bool)b && ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            Engine.destroys.Add(o);
        }

        /// <summary>
        /// Clones a GameObject, or a component's GameObject, with its components and children
        /// under parent, and returns the clone's matching object.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.Copy(parent);
            copy.Wake();
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool activeSelf = true;
        public RectTransform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Wake();
            }
            else if (was && !activeInHierarchy)
            {
                Engine.Prune();
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null)
                {
                    AddComponent(r.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                c.Wake();
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c));

        // Awake and OnEnable for every component of the active hierarchy under this object.
        internal void Wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                c.Wake();
            }
            foreach (Transform t in transform.children.ToArray())
            {
                t.gameObject.Wake();
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = (GameObject)Clone();
            copy.name = name + "(Clone)";
            copy.components = new List<Component>();
            foreach (Component c in components)
            {
                Component k = (Component)c.Clone();
                k.gameObject = copy;
                k.awoken = k.started = false;
                copy.components.Add(k);
            }
            copy.transform = (RectTransform)copy.components[0];
            copy.transform.children = new List<Transform>();
            copy.transform.SetParent(parent);
            Engine.objects.Add(copy);
            foreach (Transform t in transform.children)
            {
                t.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual bool isActiveAndEnabled => gameObject.activeInHierarchy;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            if (isActiveAndEnabled)
            {
                Engine.Send(this, "OnEnable");
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal override bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal int frame;
        internal float since;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs to the first yield at once; does not start on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Transform parent { get; internal set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Stand-in: the local values are kept.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public Quaternion localRotation
        {
            get => Quaternion.Euler(localEulerAngles);
            set => localEulerAngles = value.eulerAngles;
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }

        Vector3 ToParent(Vector3 p) => localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);

        Vector3 ToWorld(Vector3 p) => parent == null ? p : parent.ToWorld(parent.ToParent(p));

        Vector3 FromParent(Vector3 p)
        {
            Vector3 v = localRotation.Inverse(p - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        Vector3 FromWorld(Vector3 p) => parent == null ? p : parent.FromParent(parent.FromWorld(p));

        public Vector3 position
        {
            get => ToWorld(localPosition);
            set => localPosition = FromWorld(value);
        }
    }

    public class RectTransform : Transform
    {
        Vector2 size;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// A change is sent to the object's UI behaviours as OnRectTransformDimensionsChange.
        /// </summary>
        public Vector2 sizeDelta
        {
            get => size;
            set
            {
                if (size == value)
                {
                    return;
                }
                size = value;
                foreach (Component c in gameObject.components.ToArray())
                {
                    if (c is EventSystems.UIBehaviour)
                    {
                        Engine.Send(c, "OnRectTransformDimensionsChange");
                    }
                }
            }
        }
    }
}
