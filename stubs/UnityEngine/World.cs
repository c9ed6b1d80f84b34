// Stand-in for the Unity player loop (no Unity class of this name): the one static world of live
// objects and prefabs, with the lifecycle by reflection (Awake, Start, Update, OnTriggerEnter),
// delayed Destroy and scene loading. The host registers prefabs and the scene builder, and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<GameObject, float>> later = new List<KeyValuePair<GameObject, float>>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static string level;

        /// <summary>The host's builder for a scene of the given name.</summary>
        public static Action<string> Build;
        public static bool quit;

        /// <summary>Starts an empty world whose files live under dataPath.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject g in objects.ToArray()) Kill(g);
            objects.Clear();
            later.Clear();
            prefabs.Clear();
            touching.Clear();
            level = null;
            quit = false;
            Application.persistentDataPath = dataPath;
            Application.platform = RuntimePlatform.Android;
            PlayerPrefs.values = null;
            AudioListener.volume = 1;
            Input.Reset();
        }

        /// <summary>Keeps the object out of the scene as the prefab Resources.Load finds under path.</summary>
        public static void Prefab(string path, GameObject prefab)
        {
            Remove(prefab);
            prefabs[path] = prefab;
        }

        /// <summary>Opens the first scene.</summary>
        public static void Start(string name)
        {
            Application.loadedLevelName = name;
            Build(name);
        }

        /// <summary>The live object of that name, active or not.</summary>
        public static GameObject Find(string name) { return objects.Find(g => g.name == name); }

        internal static void LoadLevel(string name) { level = name; }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Input.Next();
            List<MonoBehaviour> scripts = Running();
            foreach (MonoBehaviour s in scripts)
            {
                if (s.started || !Alive(s)) continue;
                s.started = true;
                Call(s, "Start");
            }
            // Only Start and Update run each frame here, unlike Unity's loop, which also sends
            // FixedUpdate, LateUpdate, OnEnable and OnDisable.
            foreach (MonoBehaviour s in scripts)
                if (s.started && Alive(s)) Call(s, "Update");
            Triggers();
            for (int i = later.Count - 1; i >= 0; i--)
            {
                float t = later[i].Value - deltaTime;
                if (t > 0) later[i] = new KeyValuePair<GameObject, float>(later[i].Key, t);
                else { Kill(later[i].Key); later.RemoveAt(i); }
            }
            if (level != null)
            {
                string name = level;
                level = null;
                foreach (GameObject g in objects.ToArray())
                    if (!Root(g).keep) Kill(g);
                Application.loadedLevelName = name;
                Build(name);
            }
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) list.Add((MonoBehaviour)c);
            return list;
        }

        static bool Alive(MonoBehaviour s) { return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy; }

        static GameObject Root(GameObject g)
        {
            Transform t = g.transform;
            while (!ReferenceEquals(t.parent, null)) t = t.parent;
            return t.gameObject;
        }

        // OnTriggerEnter goes to both objects when a character controller's position enters a
        // trigger box of another object.
        static void Triggers()
        {
            List<CharacterController> movers = new List<CharacterController>();
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                    {
                        if (c is CharacterController) movers.Add((CharacterController)c);
                        if (c is BoxCollider && ((BoxCollider)c).isTrigger) boxes.Add((BoxCollider)c);
                    }
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (CharacterController m in movers)
                foreach (BoxCollider b in boxes)
                {
                    // A mover counts as inside only when its position point lies in the box,
                    // unlike Unity, which tests the collider volumes; OnTriggerStay and
                    // OnTriggerExit are never sent here.
                    if (m.gameObject == b.gameObject || !b.Contains(m.transform.position)) continue;
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(m, b);
                    now.Add(pair);
                    if (touching.Contains(pair) || m.destroyed || b.destroyed) continue;
                    foreach (Component c in m.gameObject.components.ToArray()) Call(c, "OnTriggerEnter", b);
                    foreach (Component c in b.gameObject.components.ToArray()) Call(c, "OnTriggerEnter", m);
                }
            touching = now;
        }

        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Call(Component c, string name, params object[] args)
        {
            if (c.destroyed) return;
            string key = c.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
        }

        internal static void Kill(GameObject g)
        {
            if (ReferenceEquals(g, null) || g.destroyed) return;
            // In this stub an object is marked destroyed and becomes null at once, and OnDestroy
            // is not called, unlike Unity, which delays destruction until after the current Update
            // loop and calls OnDestroy.
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
            if (!ReferenceEquals(g.transform.parent, null)) g.transform.parent.children.Remove(g.transform);
            objects.Remove(g);
        }

        static void Remove(GameObject g)
        {
            objects.Remove(g);
            foreach (Transform t in g.transform.children) Remove(t.gameObject);
        }

        // Instantiate: copies the object with its children and components; public fields that
        // point inside the original point into the copy. Awake runs on the copy.
        internal static GameObject Copy(GameObject original, bool awake = true)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(pair.Key);
                        Object target;
                        if (v is Object && map.TryGetValue((Object)v, out target)) v = target;
                        f.SetValue(pair.Value, v);
                    }
            }
            if (awake) Awake(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(original.name);
            g.layer = original.layer;
            g.active = original.active;
            g.transform.parent = parent;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localEulerAngles = original.transform.localEulerAngles;
            g.transform.localScale = original.transform.localScale;
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (Component c in original.components)
                if (!(c is Transform)) map[c] = g.Attach(c.GetType());
            foreach (Transform t in original.transform.children) Clone(t.gameObject, g.transform, map);
            return g;
        }

        internal static void Awake(GameObject g)
        {
            // In this stub Awake runs even on inactive objects, unlike Unity, which waits until
            // the object is made active.
            foreach (Component c in g.components.ToArray()) Call(c, "Awake");
            foreach (Transform t in g.transform.children.ToArray()) Awake(t.gameObject);
        }
    }
}
