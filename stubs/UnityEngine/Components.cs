// Stand-in for the Unity engine (UnityEngine.dll): built-in components (camera, rendering, physics, navigation, animation, audio, particles).
using System.Collections.Generic;
using NonSerialized = System.NonSerializedAttribute;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main { get { foreach (var c in Engine.comps) if (c is Camera k && k.enabled && k.Live && k.CompareTag("MainCamera")) return k; return null; } }
        public float fieldOfView { get; set; } = 60;
        float F => Screen.height / 2f / System.MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            // This is always a perspective projection over the whole screen; Unity also handles
            // orthographic cameras and maps onto the camera's viewport rect.
            return new Vector3(Screen.width / 2f + l.x * F / l.z, Screen.height / 2f + l.y * F / l.z, l.z);
        }
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position, transform.rotation * new Vector3((position.x - Screen.width / 2f) / F, (position.y - Screen.height / 2f) / F, 1));
    }

    public class Renderer : Component
    {
        internal Material[] mats = { new Material() };
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Returns the shared material; Unity's material getter gives this renderer its own copy on
        /// first access.
        /// </summary>
        public Material material => mats[0];
        public Material[] materials => mats;
        public bool isVisible
        {
            get
            {
                // Only the pivot is checked against each enabled camera's screen; Unity tests the
                // renderer's bounds and also counts the Scene view and shadow casting.
                if (enabled && Live)
                    foreach (var c in Engine.comps)
                        if (c is Camera k && k.enabled && k.Live)
                        {
                            var p = k.WorldToScreenPoint(transform.position);
                            if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return true;
                        }
                return false;
            }
        }
    }
    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5;
    }
    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }
    }
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal Rigidbody Body => go.GetComponentInParent<Rigidbody>();
    }
    public sealed class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }
    // Not an overlap or raycast collider: it only drives its Rigidbody (see Rigidbody.Step).
    public sealed class WheelCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float motorTorque { get; set; }
        /// <summary>
        /// Grounded only while the wheel's centre is at most radius + 0.05 above y = 0; Unity's
        /// wheel is grounded when its suspension ray touches any collider.
        /// </summary>
        public bool isGrounded => transform.position.y <= radius + 0.05f;
        // The forward speed at the wheel (body speed plus turning) in turns per minute.
        public float rpm
        {
            get
            {
                var b = Body;
                if (b is null) return 0;
                var (f, r) = Physics.Axes(b.transform);
                float v = Vector3.Dot(b.velocity, f) - b.yaw * Vector3.Dot(transform.position - b.transform.position, r);
                return v / (2 * Mathf.PI * radius) * 60;
            }
        }
    }
    public class Collision
    {
        internal Collider c;
        internal Rigidbody b;
        internal ContactPoint[] k;
        public Rigidbody rigidbody => b;
        public Collider collider => c;
        public Transform transform => b is null ? c.transform : b.transform;
        public GameObject gameObject => b is null ? c.gameObject : b.gameObject;
        public ContactPoint[] contacts => k;
    }

    public sealed class Rigidbody : Component
    {
        // Rolling friction of grounded wheeled bodies (1/s), turn damping (1/s); inertia is mass * 1 m².
        const float Roll = 1.5f, Spin = 8;
        [field: NonSerialized] public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        [NonSerialized] internal Vector3 force, from;
        [NonSerialized] internal float yaw;   // turn rate, rad/s
        public void AddForce(Vector3 force) => this.force += force;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Acceleration and VelocityChange are treated as Force here; Unity ignores mass for
            // both and applies VelocityChange at once.
            if (mode == ForceMode.Impulse) velocity += force / mass; else this.force += force;
        }

        internal void Step(float h)
        {
            var t = transform;
            from = t.position;
            var f = force;
            force = Vector3.zero;
            if (isKinematic) return;
            var cf = go.GetComponent<ConstantForce>();
            if (!(cf is null) && cf.enabled) f += cf.force + t.rotation * cf.relativeForce;
            var v = velocity + f * (h / mass);
            if (useGravity) v.y -= 9.81f * h;
            // Grounded wheels push along the body's forward; unequal sides turn it.
            var (fw, rt) = Physics.Axes(t);
            bool grounded = false;
            float push = 0, turn = 0;
            foreach (var w in go.GetComponentsInChildren<WheelCollider>())
                if (w.enabled && w.isGrounded)
                {
                    float p = w.motorTorque / w.radius;
                    grounded = true;
                    push += p;
                    turn -= Vector3.Dot(w.transform.position - t.position, rt) * p;
                }
            if (grounded)
            {
                float vf = Vector3.Dot(v, fw) + push / mass * h;
                // Sideways velocity is dropped entirely, which Unity's tyre friction does not do.
                v = fw * (vf - vf * Roll * h) + new Vector3(0, v.y, 0);
                yaw += turn / mass * h;
                yaw -= yaw * Spin * h;
            }
            var pos = from + v * h;
            // A floor at y = 0 stops bodies with gravity; in Unity only colliders stop a falling
            // body.
            if (useGravity && pos.y < 0) { pos.y = 0; if (v.y < 0) v.y = 0; }
            velocity = v;
            t.position = pos;
            if (yaw != 0) t.rotation = Quaternion.Norm(Quaternion.Euler(0, yaw * h * Mathf.Rad2Deg, 0) * t.rotation);
        }
    }
    public sealed class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
        public Vector3 relativeForce { get; set; }
    }

    public sealed class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(), touching = new HashSet<(Collider, Collider)>();
        const float Miss = float.PositiveInfinity;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo, Miss);
        // The nearest solid collider; colliders that contain the origin are skipped.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            float best = Miss;
            foreach (var c in Engine.comps)
                if (c is Collider k && Solid(k) && !k.isTrigger && k.enabled && k.Live)
                {
                    if (Cast(k, ray.origin, Vector3.zero, 0) == 0) continue;
                    float t = Cast(k, ray.origin, ray.direction, distance);
                    if (t < best) { best = t; hitInfo.collider = k; }
                }
            if (best == Miss) return false;
            hitInfo.point = ray.origin + ray.direction * best;
            return true;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }

        internal static void Reset() { ignored.Clear(); triggers.Clear(); touching.Clear(); }

        internal static (Vector3, Vector3) Axes(Transform t)
        {
            var f = t.forward;
            f = new Vector3(f.x, 0, f.z).normalized;
            if (f.sqrMagnitude == 0) f = Vector3.forward;
            return (f, new Vector3(f.z, 0, -f.x));
        }

        static bool Solid(Collider c) => c is SphereCollider || c is BoxCollider;
        /// <summary>
        /// Rotation and scale are ignored, so boxes stay axis-aligned and unscaled; Unity orients
        /// and scales colliders with their transform.
        /// </summary>
        static Vector3 Ext(Collider c) => c is SphereCollider s ? Vector3.one * s.radius : ((BoxCollider)c).size * 0.5f;
        static Vector3 Moved(Rigidbody b) => b is null ? Vector3.zero : b.transform.position - b.from;

        // First t in [0, tmax] at which s + d t touches the collider (0 when s is inside), or Miss.
        static float Cast(Collider c, Vector3 s, Vector3 d, float tmax) =>
            c is SphereCollider b ? Ball(s, d, c.transform.position, b.radius, tmax) : Box(s, d, c.transform.position, Ext(c), tmax);

        static float Ball(Vector3 s, Vector3 d, Vector3 c, float r, float tmax)
        {
            var m = s - c;
            float k = Vector3.Dot(m, m) - r * r, a = Vector3.Dot(d, d), b = Vector3.Dot(m, d);
            if (k <= 0) return 0;
            if (a < 1e-12f || b * b - a * k < 0) return Miss;
            float t = (-b - System.MathF.Sqrt(b * b - a * k)) / a;
            return t >= 0 && t <= tmax ? t : Miss;
        }

        static float Box(Vector3 s, Vector3 d, Vector3 c, Vector3 h, float tmax)
        {
            float t0 = 0, t1 = tmax;
            return Slab(s.x, d.x, c.x - h.x, c.x + h.x, ref t0, ref t1) && Slab(s.y, d.y, c.y - h.y, c.y + h.y, ref t0, ref t1)
                && Slab(s.z, d.z, c.z - h.z, c.z + h.z, ref t0, ref t1) ? t0 : Miss;
        }

        static bool Slab(float s, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (System.Math.Abs(d) < 1e-9f) return s >= lo && s <= hi;
            float a = (lo - s) / d, b = (hi - s) / d;
            if (a > b) (a, b) = (b, a);
            if (a > t0) t0 = a;
            if (b < t1) t1 = b;
            return t0 <= t1;
        }

        // Whether a touches b this step, testing a's path relative to b (so fast bodies don't tunnel).
        static bool Touch(Collider a, Rigidbody ra, Collider b, Rigidbody rb, out float t, out Vector3 p, out Vector3 n)
        {
            Vector3 cb = b.transform.position, d = Moved(ra) - Moved(rb), s = a.transform.position - d, e = Ext(b);
            // Only sphere–sphere pairs are exact; a sphere against a box is tested as its bounding
            // cube.
            t = a is SphereCollider x && b is SphereCollider y ? Ball(s, d, cb, x.radius + y.radius, 1) : Box(s, d, cb, Ext(a) + e, 1);
            p = n = default;
            if (t > 1) return false;
            var pa = s + d * t;
            if (b is SphereCollider z) { n = (pa - cb).normalized; p = cb + n * z.radius; }
            else
            {
                p = new Vector3(System.Math.Clamp(pa.x, cb.x - e.x, cb.x + e.x), System.Math.Clamp(pa.y, cb.y - e.y, cb.y + e.y), System.Math.Clamp(pa.z, cb.z - e.z, cb.z + e.z));
                n = (pa - p).normalized;
            }
            if (n.sqrMagnitude == 0) n = (pa - cb).normalized;
            if (n.sqrMagnitude == 0) n = Vector3.up;
            return true;
        }

        static void Tell(Collider c, Rigidbody b, string msg, object arg)
        {
            Engine.Send(c.go, msg, arg, false);
            if (!(b is null) && !ReferenceEquals(b.go, c.go)) Engine.Send(b.go, msg, arg, false);
        }

        // One fixed step: integrate bodies, then trigger and collision messages.
        internal static void Step()
        {
            var bodies = new List<Rigidbody>();
            var cols = new List<Collider>();
            foreach (var c in Engine.comps)
                if (c is Rigidbody r && r.Live) bodies.Add(r);
                else if (c is Collider k && Solid(k) && k.enabled && k.Live) cols.Add(k);
            foreach (var r in bodies) r.Step(Engine.FixedStep);

            var rbs = cols.ConvertAll(k => k.Body);
            // Broad phase: centre, bounding radius and motion of each collider.
            var pos = cols.ConvertAll(k => k.transform.position);
            var rad = cols.ConvertAll(k => Ext(k).magnitude);
            var mov = rbs.ConvertAll(Moved);
            var nt = new HashSet<(Collider, Collider)>();
            var hits = new List<(Collider a, Collider b, Rigidbody ra, Rigidbody rb, float t, Vector3 p, Vector3 n)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = rbs[i], rb = rbs[j];
                    if (ra is null && rb is null || ReferenceEquals(ra, rb)
                        || (pos[i] - pos[j]).magnitude > rad[i] + rad[j] + (mov[i] - mov[j]).magnitude + 1e-3f
                        || ignored.Contains((a, b)) || !Touch(a, ra, b, rb, out float t, out Vector3 p, out Vector3 n)) continue;
                    if (a.isTrigger || b.isTrigger) nt.Add((a, b));
                    else if (ra?.isKinematic == false || rb?.isKinematic == false) hits.Add((a, b, ra, rb, t, p, n));
                }

            foreach (var (a, b) in nt) Both(a, b, triggers.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var (a, b) in triggers) if (!nt.Contains((a, b)) && cols.Contains(a) && cols.Contains(b)) Both(a, b, "OnTriggerExit");
            triggers = nt;

            // A new contact counts only if it is the first one each body crosses this step.
            var nc = new HashSet<(Collider, Collider)>();
            var first = new Dictionary<Rigidbody, float>();
            foreach (var h in hits)
                if (!touching.Contains((h.a, h.b))) { First(first, h.ra, h.t); First(first, h.rb, h.t); }
                else nc.Add((h.a, h.b));
            foreach (var h in hits)
                if (!touching.Contains((h.a, h.b)) && IsFirst(first, h.ra, h.t) && IsFirst(first, h.rb, h.t))
                {
                    nc.Add((h.a, h.b));
                    // Only OnCollisionEnter is sent and bodies are not pushed apart; Unity
                    // resolves the contact and also sends OnCollisionStay and OnCollisionExit.
                    Tell(h.a, h.ra, "OnCollisionEnter", new Collision { c = h.b, b = h.rb, k = new[] { new ContactPoint { point = h.p, normal = h.n } } });
                    Tell(h.b, h.rb, "OnCollisionEnter", new Collision { c = h.a, b = h.ra, k = new[] { new ContactPoint { point = h.p, normal = -h.n } } });
                }
            touching = nc;
        }

        static void Both(Collider a, Collider b, string msg) { Tell(a, a.Body, msg, b); Tell(b, b.Body, msg, a); }
        static void First(Dictionary<Rigidbody, float> m, Rigidbody b, float t) { if (!(b is null) && (!m.TryGetValue(b, out var o) || t < o)) m[b] = t; }
        static bool IsFirst(Dictionary<Rigidbody, float> m, Rigidbody b, float t) => b is null || t <= m[b] + 1e-4f;
    }

    public sealed class NavMeshAgent : Behaviour
    {
        [NonSerialized] Vector3? dest;
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8;
        public float angularSpeed { get; set; } = 120;
        public float stoppingDistance { get; set; }
        public float remainingDistance => dest is Vector3 d ? Flat(d - transform.position).magnitude : 0;
        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);
        public bool SetDestination(Vector3 target)
        {
            if (!enabled || !Live) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            dest = target;
            return true;
        }
        // Walks straight toward the destination on the plane, facing the way it goes.
        internal void Move(float dt)
        {
            // Goes straight at full speed and faces its heading at once: acceleration and
            // angularSpeed are never read and nothing steers round obstacles, unlike Unity's
            // path-following agent.
            if (!enabled || !Live || dest == null) return;
            var p = transform.position;
            var d = Flat(dest.Value - p);
            float m = d.magnitude;
            if (m <= stoppingDistance || m < 1e-4f) return;
            transform.position = p + d * (System.Math.Min(speed * dt, m) / m);
            transform.rotation = Quaternion.LookRotation(d);
        }
    }
    public sealed class NavMesh
    {
        // The ground plane y = 0 is walkable everywhere.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // areaMask is ignored and any point within maxDistance of y = 0 is accepted; Unity
            // searches the baked NavMesh.
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return System.Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }
    public sealed class NavMeshPath { }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Values are only stored: no state machine runs, so a trigger set here is never consumed
        /// as in Unity.
        /// </summary>
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0;
        public int GetInteger(string name) => values.TryGetValue(name, out var v) && v is int i ? i : 0;
        /// <summary>Host: the parameters set so far (nothing is animated).</summary>
        public IEnumerable<KeyValuePair<string, object>> Parameters => values;
    }
    public sealed class Animation : Behaviour { }

    public sealed class AudioClip : Object { }
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        [field: NonSerialized] public bool isPlaying { get; private set; }
        /// <summary>How many times Play and PlayOneShot were called (nothing is heard).</summary>
        [field: NonSerialized] public int PlayCount { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop; Unity's turns false once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; PlayCount++; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => PlayCount++;
    }
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }

    public sealed class ParticleSystem : Component
    {
        [field: NonSerialized] public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop; Unity's turns false when a non-looping system finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
    // Legacy particle system (removed from Unity in 2018).
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }
    public sealed class ParticleAnimator : Component
    {
        /// <summary>
        /// Only stored: nothing destroys the object, as Unity's legacy animator did once no
        /// particles were left.
        /// </summary>
        public bool autodestruct { get; set; }
    }
}
