// Stand-in for Unity's object model: Object (with Unity's null rules), GameObject, Component,
// Behaviour, MonoBehaviour and Transform. Only the members the game's scripts call; World runs them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // A destroyed object compares equal to null and is false, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool x = a, y = b;
            return x || y ? ReferenceEquals(a, b) : true;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject can be passed in this stub, since a component fails the cast, unlike
        /// Unity, which copies the component's object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) { return World.Copy((GameObject)original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = World.Copy((GameObject)original, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            World.Awake(copy);
            return copy;
        }
        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject is destroyed in this stub; a component becomes null here, which
            // Kill ignores, unlike Unity, which removes that component.
            GameObject g = obj as GameObject;
            if (t > 0) World.later.Add(new KeyValuePair<GameObject, float>(g, t));
            else World.Kill(g);
        }
        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in World.objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }
        public static void DontDestroyOnLoad(Object target)
        {
            // In this stub a child's root object is kept, unlike Unity, where DontDestroyOnLoad
            // works only on root objects and their components.
            Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
            while (!ReferenceEquals(t.parent, null)) t = t.parent;
            t.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        public int layer;
        internal bool active = true, keep;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            World.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value) { active = value; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            World.Call(c, "Awake");
            return c;
        }
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the method, public or private, on each component that has it, as Unity does.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new object[] { Convert.ChangeType(value, ps[0].ParameterType) };
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in World.objects)
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;
        Vector3 m_angles;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 keep = position;
                if (!ReferenceEquals(m_parent, null)) m_parent.children.Remove(this);
                m_parent = value;
                if (!ReferenceEquals(value, null)) value.children.Add(this);
                position = keep;
            }
        }
        // Plain: a child's position is its parent's position plus its own, with no rotation or scale.
        public Vector3 position
        {
            get { return ReferenceEquals(m_parent, null) ? localPosition : m_parent.position + localPosition; }
            set { localPosition = ReferenceEquals(m_parent, null) ? value : value - m_parent.position; }
        }
        public Vector3 localEulerAngles
        {
            get { return m_angles; }
            set { m_angles = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
        }
        public Quaternion localRotation
        {
            get { return Quaternion.Euler(m_angles); }
            set { localEulerAngles = value.eulerAngles; }
        }
        /// <summary>
        /// World rotation is just the local rotation in this stub, whatever the parents, unlike
        /// Unity, which combines the parents' rotations.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.Find(c => c.name == name); }
        /// <summary>
        /// Only a direct child's name matches in this stub, unlike Unity's Find, which also takes a
        /// path of names joined by slashes.
        /// </summary>
        public Transform Find(string name) { return FindChild(name); }

        static float wrap(float a)
        {
            a %= 360;
            return a < 0 ? a + 360 : a;
        }
    }
}
