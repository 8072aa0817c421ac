// Stand-in for the Unity engine (UnityEngine.dll): the members the game scripts call, and Engine, the host side.
using System;
using System.Collections;

namespace UnityEngine
{
    // ------------------------------------------------------------------ attributes
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    // ------------------------------------------------------------------ enums
    public enum Space { World = 0, Self = 1 }
    public enum ForceMode { Force = 0, Impulse = 1 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, A = 97, D = 100, P = 112,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    // ------------------------------------------------------------------ Object hierarchy
    public class Object
    {
        public string name { get => throw null; set => throw null; }
        public override bool Equals(object o) => throw null;
        public override int GetHashCode() => throw null;

        // Unity's "fake null": a destroyed object compares equal to null and converts to false.
        public static implicit operator bool(Object exists) => throw null;
        public static bool operator ==(Object x, Object y) => throw null;
        public static bool operator !=(Object x, Object y) => throw null;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => throw null;
        public static void Destroy(Object obj) => throw null;
        public static void DestroyObject(Object obj) => throw null;
        public static T FindObjectOfType<T>() where T : Object => throw null;
        public static T[] FindObjectsOfType<T>() where T : Object => throw null;
    }

    public class Component : Object
    {
        public Transform transform => throw null;
        public GameObject gameObject => throw null;
        public string tag { get => throw null; set => throw null; }

        // Unity 4 shortcut properties (compile errors in Unity 5+).
        public Rigidbody rigidbody => throw null;
        public Renderer renderer => throw null;
        public Collider collider => throw null;
        public AudioSource audio => throw null;

        public T GetComponent<T>() where T : Component => throw null;
        public T GetComponentInChildren<T>() where T : Component => throw null;
        public T GetComponentInParent<T>() where T : Component => throw null;
        public T[] GetComponentsInChildren<T>() where T : Component => throw null;
        public bool CompareTag(string tag) => throw null;
        public void SendMessage(string methodName) => throw null;
        public void SendMessage(string methodName, SendMessageOptions options) => throw null;
    }

    public class Behaviour : Component
    {
        public bool enabled { get => throw null; set => throw null; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { public WaitForSeconds(float seconds) { } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => throw null;
        public void CancelInvoke(string methodName) => throw null;
        public Coroutine StartCoroutine(IEnumerator routine) => throw null;
        public Coroutine StartCoroutine(string methodName) => throw null;
        public void StopCoroutine(string methodName) => throw null;
        public void StopCoroutine(IEnumerator routine) => throw null;
        public static void print(object message) => throw null;
    }

    public sealed class GameObject : Object
    {
        public GameObject() { }
        public GameObject(string name) { }
        public T AddComponent<T>() where T : Component => throw null;
        public void SendMessage(string methodName) => throw null;
        public void SendMessage(string methodName, object value) => throw null;
        public Transform transform => throw null;
        public GameObject gameObject => throw null;   // a GameObject is "attached to itself"
        public bool activeSelf => throw null;
        public bool activeInHierarchy => throw null;
        public void SetActive(bool value) => throw null;
        public string tag { get => throw null; set => throw null; }
        public bool CompareTag(string tag) => throw null;
        public Renderer renderer => throw null;
        public Collider collider => throw null;

        public T GetComponent<T>() where T : Component => throw null;
        public Component GetComponent(Type type) => throw null;
        public T GetComponentInChildren<T>() where T : Component => throw null;
        public T GetComponentInParent<T>() where T : Component => throw null;

        public static GameObject Find(string name) => throw null;
        public static GameObject FindGameObjectWithTag(string tag) => throw null;
        public static GameObject[] FindGameObjectsWithTag(string tag) => throw null;
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position { get => throw null; set => throw null; }
        public Vector3 localPosition { get => throw null; set => throw null; }
        public Vector3 localEulerAngles { get => throw null; set => throw null; }
        public Vector3 eulerAngles { get => throw null; set => throw null; }
        public Quaternion rotation { get => throw null; set => throw null; }
        public Quaternion localRotation { get => throw null; set => throw null; }
        public Vector3 localScale { get => throw null; set => throw null; }
        public Vector3 right { get => throw null; set => throw null; }
        public Vector3 up { get => throw null; set => throw null; }
        public Vector3 forward { get => throw null; set => throw null; }
        public Transform parent { get => throw null; set => throw null; }
        public Transform root => throw null;

        public void Translate(Vector3 translation) => throw null;
        public void Translate(Vector3 translation, Space relativeTo) => throw null;
        public void Translate(float x, float y, float z, Space relativeTo) => throw null;
        public void Rotate(Vector3 eulerAngles) => throw null;
        public void Rotate(float xAngle, float yAngle, float zAngle) => throw null;
        public void LookAt(Transform target) => throw null;
        public void LookAt(Vector3 worldPosition) => throw null;
        public Vector3 TransformDirection(Vector3 direction) => throw null;
        public void DetachChildren() => throw null;
        public Transform Find(string name) => throw null;
        public Transform FindChild(string name) => throw null;
        public Transform GetChild(int index) => throw null;
        public IEnumerator GetEnumerator() => throw null;
    }

    // ------------------------------------------------------------------ math
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 one => throw null;
        public static Vector2 operator *(Vector2 a, float d) => throw null;
        public static implicit operator Vector3(Vector2 v) => throw null;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => throw null;
        public static Vector3 one => throw null;
        public static Vector3 up => throw null;
        public static Vector3 left => throw null;
        public static Vector3 right => throw null;
        public static Vector3 forward => throw null;
        public float magnitude => throw null;
        public float sqrMagnitude => throw null;
        public Vector3 normalized => throw null;
        public static float Distance(Vector3 a, Vector3 b) => throw null;
        public static float Dot(Vector3 lhs, Vector3 rhs) => throw null;
        public static float Angle(Vector3 from, Vector3 to) => throw null;
        public static Vector3 Lerp(Vector3 from, Vector3 to, float t) => throw null;
        public static Vector3 operator +(Vector3 a, Vector3 b) => throw null;
        public static Vector3 operator -(Vector3 a, Vector3 b) => throw null;
        public static Vector3 operator *(Vector3 a, float d) => throw null;
        public static Vector3 operator /(Vector3 a, float d) => throw null;
        public static bool operator ==(Vector3 lhs, Vector3 rhs) => throw null;
        public static bool operator !=(Vector3 lhs, Vector3 rhs) => throw null;
        public override bool Equals(object other) => throw null;
        public override int GetHashCode() => throw null;
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles { get => throw null; set => throw null; }
        public static Quaternion Euler(Vector3 euler) => throw null;
        public static Quaternion Euler(float x, float y, float z) => throw null;
        public static Quaternion Slerp(Quaternion from, Quaternion to, float t) => throw null;
        public static Quaternion LookRotation(Vector3 forward) => throw null;
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) => throw null;
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) => throw null;
    }

    public struct Color
    {
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
        public Vector3 point { get => throw null; set => throw null; }
        public Collider collider => throw null;
    }

    public struct ContactPoint
    {
        public Vector3 point => throw null;
        public Vector3 normal => throw null;
    }

    public sealed class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Sin(float f) => throw null;
        public static float Cos(float f) => throw null;
        public static float Asin(float f) => throw null;
        public static float Abs(float f) => throw null;
        public static float Round(float f) => throw null;
        public static float Clamp(float value, float min, float max) => throw null;
        public static float DeltaAngle(float current, float target) => throw null;
    }

    public sealed class Random
    {
        public static float Range(float min, float max) => throw null;
        public static int Range(int min, int max) => throw null;
        public static int seed { get => throw null; set => throw null; }
        public static Vector2 insideUnitCircle => throw null;
        public static Vector3 insideUnitSphere => throw null;
    }

    public sealed class Time
    {
        public static float deltaTime => throw null;
        public static float timeSinceLevelLoad => throw null;
        public static float time => throw null;
    }

    public sealed class Debug
    {
        public static void Log(object message) => throw null;
        public static void LogError(object message) => throw null;
        public static void DrawLine(Vector3 start, Vector3 end) => throw null;
    }

    public sealed class Screen
    {
        public static int height => throw null;
    }

    public sealed class Input
    {
        public static bool GetKey(KeyCode key) => throw null;
        public static bool GetKeyDown(KeyCode key) => throw null;
        public static bool GetKeyUp(KeyCode key) => throw null;
        public static bool GetMouseButtonDown(int button) => throw null;
        public static bool GetMouseButton(int button) => throw null;
        public static bool GetMouseButtonUp(int button) => throw null;
        public static Vector3 mousePosition => throw null;
    }

    public sealed class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue) => throw null;
        public static void SetInt(string key, int value) => throw null;
        public static float GetFloat(string key, float defaultValue) => throw null;
        public static void SetFloat(string key, float value) => throw null;
        public static string GetString(string key, string defaultValue) => throw null;
        public static void SetString(string key, string value) => throw null;
        public static void DeleteAll() => throw null;
    }

    public sealed class Application
    {
        public static void LoadLevel(int index) => throw null;
        public static void LoadLevel(string name) => throw null;
        public static void Quit() => throw null;
        public static void OpenURL(string url) => throw null;
    }

    // ------------------------------------------------------------------ components
    public class Camera : Behaviour
    {
        public static Camera main => throw null;
        public float fieldOfView { get => throw null; set => throw null; }
        public Vector3 WorldToScreenPoint(Vector3 position) => throw null;
        public Ray ScreenPointToRay(Vector3 position) => throw null;
    }

    public class Renderer : Component
    {
        public bool enabled { get => throw null; set => throw null; }
        public Material material { get => throw null; set => throw null; }
        public Material[] materials { get => throw null; set => throw null; }
        public bool isVisible => throw null;
    }
    public sealed class TrailRenderer : Renderer
    {
        public float time { get => throw null; set => throw null; }
    }
    public class Material : Object
    {
        public Color color { get => throw null; set => throw null; }
        public Vector2 mainTextureOffset { get => throw null; set => throw null; }
    }
    public sealed class TextMesh : Component
    {
        public string text { get => throw null; set => throw null; }
    }

    public class Collider : Component
    {
        public bool enabled { get => throw null; set => throw null; }
        public bool isTrigger { get => throw null; set => throw null; }
    }
    public sealed class SphereCollider : Collider
    {
        public float radius { get => throw null; set => throw null; }
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get => throw null; set => throw null; }
    }
    public sealed class WheelCollider : Collider
    {
        public float motorTorque { get => throw null; set => throw null; }
        public bool isGrounded => throw null;
        public float rpm => throw null;
    }
    public class Collision
    {
        public Rigidbody rigidbody => throw null;
        public Collider collider => throw null;
        public Transform transform => throw null;
        public GameObject gameObject => throw null;
        public ContactPoint[] contacts => throw null;
    }
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get => throw null; set => throw null; }
        public float mass { get => throw null; set => throw null; }
        public bool isKinematic { get => throw null; set => throw null; }
        public bool useGravity { get => throw null; set => throw null; }
        public void AddForce(Vector3 force) => throw null;
        public void AddForce(Vector3 force, ForceMode mode) => throw null;
    }
    public sealed class ConstantForce : Behaviour
    {
        public Vector3 force { get => throw null; set => throw null; }
        public Vector3 relativeForce { get => throw null; set => throw null; }
    }

    public sealed class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => throw null;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => throw null;
        public static void IgnoreCollision(Collider collider1, Collider collider2) => throw null;
    }

    public sealed class Animator : Behaviour
    {
        public void SetFloat(string name, float value) => throw null;
        public void SetInteger(string name, int value) => throw null;
        public void SetTrigger(string name) => throw null;
    }
    public sealed class Animation : Behaviour, IEnumerable
    {
        public IEnumerator GetEnumerator() => throw null;
    }

    public sealed class AudioClip : Object { }
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get => throw null; set => throw null; }
        public bool isPlaying => throw null;
        public bool loop { get => throw null; set => throw null; }
        public void Play() => throw null;
        public void Stop() => throw null;
        public void PlayOneShot(AudioClip clip) => throw null;
    }
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get => throw null; set => throw null; }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() => throw null;
        public void Stop() => throw null;
    }
    // Legacy particle system (removed from Unity in 2018).
    public class ParticleEmitter : Component
    {
        public bool emit { get => throw null; set => throw null; }
    }
    public sealed class ParticleAnimator : Component
    {
        public bool autodestruct { get => throw null; set => throw null; }
    }

    // ------------------------------------------------------------------ navigation (UnityEngine namespace until 5.4)
    public sealed class NavMeshAgent : Behaviour
    {
        public bool SetDestination(Vector3 target) => throw null;
        public float speed { get => throw null; set => throw null; }
        public float acceleration { get => throw null; set => throw null; }
        public float angularSpeed { get => throw null; set => throw null; }
        public float stoppingDistance { get => throw null; set => throw null; }
        public float remainingDistance => throw null;
    }
    public sealed class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) => throw null;
    }
    public struct NavMeshHit
    {
        public Vector3 position { get => throw null; set => throw null; }
    }
    public sealed class NavMeshPath
    {
        public NavMeshPath() { }
    }


    /// <summary>The host's side: what Unity's player loop does, driven by the host program.</summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        /// <summary>Registers a scene builder; registration order gives the build index.</summary>
        public static void RegisterScene(string name, Action build) => throw null;
        /// <summary>Loads a scene now: clears the scene, runs its builder, then Awake/OnEnable.</summary>
        public static void LoadScene(string name) => throw null;
        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt) => throw null;
        /// <summary>Runs frames of dt seconds until the given time has passed.</summary>
        public static void Run(float seconds, float dt = FixedStep) => throw null;
        /// <summary>Destroys every object and clears time, input, timers and records (scene builders stay).</summary>
        public static void Clear() => throw null;
        /// <summary>Takes an object (and its children) out of the scene: a prefab.</summary>
        public static GameObject Prefab(GameObject go) => throw null;
        public static void SetKey(KeyCode key, bool down) => throw null;
        public static void SetMouse(Vector3 position, bool down) => throw null;
        /// <summary>What Social.localUser.Authenticate answers: false, no sign-in service here.</summary>
        public static bool SignInAnswer;
        public static bool QuitRequested;
        public static System.Collections.Generic.List<string> OpenedURLs = new System.Collections.Generic.List<string>();
        /// <summary>Every line Debug.Log* wrote, and every exception logged from a script message.</summary>
        public static System.Collections.Generic.List<string> Log = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<Exception> Exceptions = new System.Collections.Generic.List<Exception>();
        /// <summary>Where log lines go as they happen (the console by default).</summary>
        public static Action<string> Output = Console.WriteLine;
    }

    // ------------------------------------------------------------------ social
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser => throw null;
        public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback) => throw null;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
    }
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }
    public interface IAchievement
    {
    }
}