// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// Only a GameObject can be cloned here, because the cast throws for any other Object;
        /// Unity also clones components and assets.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone((GameObject)original, go => { go.transform.position = position; go.transform.rotation = rotation; });
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>
        /// Only whole GameObjects can be destroyed here, because the cast throws for a component;
        /// Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool active = true, inScene = true, destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value) Engine.Disable(this);
            active = value;
            if (value && activeInHierarchy && inScene) Engine.Wake(this);
        }

        /// <summary>Calls the named method on every behaviour of the object, as Unity does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList()) Engine.Send(b, methodName, value);
        }

        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoke, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (awoke && gameObject.activeInHierarchy && gameObject.inScene) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine { public IEnumerator e; public float wait; public int frame; }
        internal List<Routine> routines = new List<Routine>();

        public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }

        public void StartCoroutine(string methodName, object value)
        {
            var m = Engine.Method(GetType(), methodName);
            var r = new Routine { e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) };
            if (Engine.Resume(r)) routines.Add(r);
        }

        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform p;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return p; } set { SetParent(value); } }

        /// <summary>Keeps the world position and rotation, as Unity's SetParent does.</summary>
        public void SetParent(Transform t)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Attach(t);
            position = pos;
            rotation = rot;
        }

        internal void Attach(Transform t)
        {
            if (p != null) p.children.Remove(this);
            p = t;
            if (t != null) t.children.Add(this);
        }

        public Transform root { get { return p == null ? this : p.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Matches direct children by exact name only; Unity's Transform.Find also follows
        /// slash-separated paths into grandchildren.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

        public Vector3 position
        {
            // The parent's localScale is ignored when positions are combined; Unity scales a
            // child's offset by its parents' scale.
            get { return p == null ? localPosition : p.position + p.rotation * localPosition; }
            set { localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position); }
        }

        public Quaternion rotation
        {
            get { return p == null ? localRotation : p.rotation * localRotation; }
            set { localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        /// <summary>
        /// The setter is the only accessor, so reading eulerAngles does not compile here, unlike
        /// Unity.
        /// </summary>
        public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
    }
}
