// Stand-in for the Unity player's frame loop: the host builds a scene, then calls Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static string nextScene;
        public static int frame;
        /// <summary>Set by the host: builds the scene that Application.LoadLevel names.</summary>
        public static Action<string> buildScene;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Awake, OnEnable, Start, Update, coroutines, physics, LateUpdate, then destroys and scene loads.</summary>
        public static void Step()
        {
            foreach (GameObject go in objects.ToList()) if (go.activeInHierarchy && go.components.OfType<Behaviour>().Any(b => !b.awoke)) Wake(go, false);
            List<Behaviour> live = Live();
            foreach (Behaviour b in live) if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            foreach (Behaviour b in live) if (Live(b)) Send(b, "Update");
            foreach (MonoBehaviour m in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                foreach (var r in m.routines.ToList())
                {
                    if (r.frame == frame || (r.wait -= Time.deltaTime) > 1e-4f || !m.routines.Contains(r)) continue;
                    try { if (!Resume(r)) m.routines.Remove(r); }
                    catch (Exception e) { m.routines.Remove(r); Report(e); }
                }
            // Physics steps once per frame here, after Update and the coroutines, where Unity runs
            // its fixed physics steps before Update.
            Physics.Simulate();
            foreach (Behaviour b in live) if (Live(b)) Send(b, "LateUpdate");
            foreach (GameObject go in doomed.ToList()) Remove(go);
            doomed.Clear();
            Input.down.Clear();
            frame++;
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                Clear();
                Console.WriteLine("scene " + scene);
                buildScene(scene);
            }
        }

        static List<Behaviour> Live() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList(); }

        static bool Live(Behaviour b) { return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

        /// <summary>Ends the scene: every object is disabled and removed.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) Remove(go);
            objects.Clear();
            doomed.Clear();
        }

        /// <summary>Takes an object out of the scene, as an asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in Tree(go)) { o.inScene = false; objects.Remove(o); }
            return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go) { return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject))); }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Disable(go);
            foreach (GameObject o in Tree(go)) { o.destroyed = true; objects.Remove(o); }
            go.transform.Attach(null);
        }

        /// <summary>Awake on first activation, then OnEnable, for the object and its active children.</summary>
        internal static void Wake(GameObject go, bool enable = true)
        {
            foreach (GameObject o in Tree(go).Where(o => o.activeInHierarchy))
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
                {
                    if (!b.awoke) { b.awoke = true; Send(b, "Awake"); }
                    else if (!enable) continue;
                    if (b.enabled) Send(b, "OnEnable");
                }
        }

        internal static void Disable(GameObject go)
        {
            foreach (GameObject o in Tree(go).Where(o => o.activeInHierarchy))
                foreach (Behaviour b in o.components.OfType<Behaviour>())
                {
                    if (b.awoke && b.enabled) Send(b, "OnDisable");
                    if (b is MonoBehaviour m) m.routines.Clear();
                }
        }

        internal static GameObject Clone(GameObject original, Action<GameObject> place)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (!(pair.Key is Component c) || c is Transform) continue;
                // Only public fields are copied, and a public field holding a plain object keeps
                // pointing at the same instance. Unity's Instantiate also copies private fields
                // marked SerializeField and gives serializable class fields their own copy.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    f.SetValue(pair.Value, Remap(f.GetValue(c), map));
                if (c is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
            }
            if (place != null) place(copy);
            if (copy.active) Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.Attach(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object found)) return found;
            if (value is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list)
            {
                var n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) n.Add(Remap(item, map));
                return n;
            }
            return value;
        }

        /// <summary>Finds a message by name on the behaviour's own type first, private ones too.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message; an exception in it is printed and the frame goes on.</summary>
        internal static void Send(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null || b.gameObject.destroyed) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }

        internal static bool Resume(MonoBehaviour.Routine r)
        {
            if (!r.e.MoveNext()) return false;
            r.wait = r.e.Current is WaitForSeconds w ? w.seconds : 0;
            r.frame = frame;
            return true;
        }
    }
}
