// Stand-in for the Unity engine (UnityEngine.dll): the object model (Object, GameObject, Component, Transform, MonoBehaviour).
using System.Collections;
using System.Collections.Generic;
using Type = System.Type;

namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)] public sealed class SerializeField : System.Attribute { }
    [System.AttributeUsage(System.AttributeTargets.Field)] public sealed class HideInInspector : System.Attribute { }

    public enum Space { World = 0, Self = 1 }
    public enum ForceMode { Force = 0, Impulse = 1 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, A = 97, D = 100, P = 112,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    public class Object
    {
        string n;
        internal bool dead;
        public string name
        {
            get => this is Component c ? c.go.name : n;
            set { if (this is Component c) c.go.name = value; else n = value; }
        }
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        // Unity's "fake null": a destroyed object compares equal to null and converts to false.
        public static implicit operator bool(Object exists) => !(exists is null) && !exists.dead;
        public static bool operator ==(Object x, Object y) =>
            x is null ? y is null || y.dead : y is null ? x.dead : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DestroyObject(Object obj) => Engine.Destroy(obj);
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Engine.comps) if (c is T t && c.Live) return t;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var l = new List<T>();
            foreach (var c in Engine.comps) if (c is T t && c.Live) l.Add(t);
            return l.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool Live => !dead && go.Live;
        public Transform transform => go.transform;
        public GameObject gameObject => go;
        public string tag { get => go.tag; set => go.tag = value; }

        // Unity 4 shortcut properties.
        public Rigidbody rigidbody => go.GetComponent<Rigidbody>();
        public Renderer renderer => go.GetComponent<Renderer>();
        public Collider collider => go.GetComponent<Collider>();
        public AudioSource audio => go.GetComponent<AudioSource>();

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : Component => go.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
        public bool CompareTag(string tag) => go.CompareTag(tag);
        public void SendMessage(string methodName) => Engine.Send(go, methodName, null, true);
        public void SendMessage(string methodName, SendMessageOptions options) => Engine.Send(go, methodName, null, options == SendMessageOptions.RequireReceiver);
    }

    public class Behaviour : Component
    {
        bool en = true;
        public bool enabled
        {
            get => en;
            set { if (en == value) return; en = value; if (this is MonoBehaviour m) Engine.Refresh(m); }
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float t; public WaitForSeconds(float seconds) { t = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        // awoken: Awake ran; on: OnEnable ran (enabled and active) and OnDisable is due; started: Start ran.
        [System.NonSerialized] internal bool awoken, on, started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Inv { m = this, name = methodName, due = Engine.now + time });
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.m == this && i.name == methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.StartCo(this, null, methodName);
        public void StopCoroutine(string methodName) { foreach (var c in Engine.cos) if (c.m == this && c.name == methodName) c.dead = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.cos) if (c.m == this && c.it == routine) c.dead = true; }
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, prefab;
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            var t = new Transform { go = this };
            comps.Add(t);
            Engine.comps.Add(t);
        }
        public T AddComponent<T>() where T : Component
        {
            var c = (T)System.Activator.CreateInstance(typeof(T), true);
            Engine.Attach(this, c);
            return c;
        }
        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, true);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.Send(this, methodName, value, options == SendMessageOptions.RequireReceiver);
        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;   // a GameObject is "attached to itself"
        public bool activeSelf => self;
        public bool activeInHierarchy => Live;
        // In the scene and active with all its ancestors; prefabs never are.
        internal bool Live => !dead && !prefab && self && (transform.p is null || transform.p.go.Live);
        internal bool Up => self && (transform.p is null || transform.p.go.Up);
        public void SetActive(bool value) { if (self == value) return; self = value; Engine.RefreshTree(this); }
        /// <summary>
        /// Any string can be set as a tag in this stub, while Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) => this.tag == tag;
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in comps) if (c is T t) return t;
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component { var a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : null; }
        // Self and descendants that are active, depth first; disabled components included.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var l = new List<T>();
            if (Up) Collect(this, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> l)
        {
            foreach (var c in g.comps) if (c is T t) l.Add(t);
            foreach (var k in g.transform.kids) if (k.go.self) Collect(k.go, l);
        }
        public T GetComponentInParent<T>() where T : Component
        {
            // This stub also searches parents on inactive GameObjects, while Unity's
            // GetComponentInParent without includeInactive returns components only from active
            // ones.
            for (var t = transform; !(t is null); t = t.p) { var c = t.go.GetComponent<T>(); if (!(c is null)) return c; }
            return null;
        }

        /// <summary>
        /// Only a whole name matches in this stub, while Unity's GameObject.Find also takes a path
        /// of names separated by "/".
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(g => g.Live && g.name == name);
        /// <summary>
        /// An undefined tag just finds nothing here and gives null, while Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.Live && g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.Live && g.tag == tag).ToArray();
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();

        Vector3 Lossy => p is null ? ls : Vector3.Scale(p.Lossy, ls);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

        public Vector3 position
        {
            get => p is null ? lp : p.position + p.rotation * Vector3.Scale(p.Lossy, lp);
            set => lp = p is null ? value : Div(Quaternion.Inverse(p.rotation) * (value - p.position), p.Lossy);
        }
        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Quaternion rotation
        {
            get => p is null ? lr : p.rotation * lr;
            set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value;
        }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => p;
            set
            {
                if (ReferenceEquals(p, value)) return;
                Vector3 wp = position, wl = Lossy;
                var wr = rotation;
                p?.kids.Remove(this);
                p = value;
                p?.kids.Add(this);
                position = wp; rotation = wr; ls = p is null ? wl : Div(wl, p.Lossy);
                Engine.RefreshTree(go);
            }
        }
        public Transform root { get { var t = this; while (!(t.p is null)) t = t.p; return t; } }
        public int childCount => kids.Count;

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 eulerAngles) => lr = Quaternion.Norm(lr * Quaternion.Euler(eulerAngles));
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void DetachChildren() { foreach (var k in kids.ToArray()) k.parent = null; }
        // A direct child by name.
        public Transform Find(string name) => kids.Find(k => k.go.name == name);
        public Transform FindChild(string name) => Find(name);
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
    }
}
