// A plain stand-in for the Unity engine, not Unity's code: only the members that the game's scripts
// call, and the few that Play needs to do the engine's part (frames, scenes, contacts). No physics
// simulation, no rendering and no audio output: a sound that starts is written to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Removes the object at once and only takes a GameObject, so passing a component throws an
    /// invalid cast. Unity also destroys single components, and it does so after the current
    /// Update.
    /// </summary>
    public static void Destroy(Object obj)
    {
        var gameObject = (GameObject)obj;
        gameObject.SetActive(false);
        Engine.objects.Remove(gameObject);
    }

    /// <summary>
    /// Marks only this object, so its children are still destroyed on the next load; Unity keeps a
    /// root object's whole hierarchy.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;

    // A copy of the original's object, placed at the position.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        // Only adds a fresh component of the same type to an empty object. Field values, other
        // components and children are not copied and the rotation is ignored, unlike Unity's full
        // clone.
        var source = (Component)(Object)original;
        var copy = new GameObject(source.gameObject.name + "(Clone)");
        copy.transform.position = position;
        Debug.Log("spawned " + copy.name + " at " + position);
        return (T)(Object)copy.AddComponent(source.GetType());
    }

    // The newest match comes first, so a scene's own object wins over an older persistent one.
    public static Object FindObjectOfType(Type type) =>
        Engine.objects.AsEnumerable().Reverse().Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool persistent;
    bool active = true;
    public string tag = "Untagged";
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public GameObject gameObject => this;
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => active = value;

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public static GameObject Find(string name) => Engine.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
}

public class Behaviour : Component
{
    public virtual bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
}

public class CreateAssetMenuAttribute : Attribute { }
public class SerializeFieldAttribute : Attribute { }
public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type type) { } }

// The engine's loop, driven by the host: one call of Frame is one frame.
public static class Engine
{
    public const float frameTime = 1f / 60;
    public static readonly List<GameObject> objects = new List<GameObject>();
    static readonly List<Contact> contacts = new List<Contact>();

    class Contact { public GameObject a, b; public Vector2 velocity; public bool met; }

    static IEnumerable<MonoBehaviour> Behaviours() =>
        objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

    public static void Frame()
    {
        do
        {
            SceneManager.LoadPending();
            foreach (var b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake", null); }
            foreach (var b in Behaviours().Where(b => b.enabled && !b.started)) { b.started = true; Send(b, "Start", null); }
            foreach (var c in contacts.ToList())
            {
                if (Time.timeScale == 0 || !c.a.activeInHierarchy || !c.b.activeInHierarchy) continue;
                if (!c.met) Meet(c, "OnCollisionEnter2D");
                c.met = true;
                Meet(c, "OnCollisionStay2D");
            }
            foreach (var b in Behaviours().Where(b => b.enabled && b.started)) Send(b, "Update", null);
            Input.EndFrame();
        } while (SceneManager.pending != null);
    }

    public static void Touch(GameObject a, GameObject b, float speed)
    {
        if (!contacts.Any(c => c.a == a && c.b == b))
            contacts.Add(new Contact { a = a, b = b, velocity = new Vector2(0, speed) });
    }

    public static void Leave(GameObject a, GameObject b)
    {
        foreach (var c in contacts.Where(c => c.a == a && c.b == b && c.met).ToList()) Meet(c, "OnCollisionExit2D");
        contacts.RemoveAll(c => c.a == a && c.b == b);
    }

    // Both objects hear of the contact, each given the other's collider; a trigger turns the
    // Collision messages into Trigger ones.
    static void Meet(Contact c, string message)
    {
        var colliderA = c.a.GetComponent<Collider2D>();
        var colliderB = c.b.GetComponent<Collider2D>();
        bool trigger = colliderA.isTrigger || colliderB.isTrigger;
        if (trigger) message = message.Replace("Collision", "Trigger");
        foreach (var b in c.a.GetComponents<MonoBehaviour>())
            Send(b, message, trigger ? colliderB : new Collision2D { collider = colliderB, relativeVelocity = c.velocity });
        foreach (var b in c.b.GetComponents<MonoBehaviour>())
            Send(b, message, trigger ? colliderA : new Collision2D { collider = colliderA, relativeVelocity = c.velocity });
    }

    static void Send(MonoBehaviour target, string message, object argument)
    {
        var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try { method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument }); }
        catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion { public static Quaternion identity => new Quaternion(); }

public struct Rect
{
    public float x, y;
    public override string ToString() => $"({x:0.###}, {y:0.###})";
}

public static class Mathf
{
    /// <summary>
    /// Math.Clamp throws when min is above max, whereas Unity's Mathf.Clamp does not.
    /// </summary>
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Screen { public static int width = 1920, height = 1080; }

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime => Engine.frameTime * timeScale;
}

public static class Input
{
    public static Vector3 mousePosition;
    static bool held, down, up;
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
    public static bool GetMouseButton(int button) => button == 0 && held;
    public static bool GetMouseButtonUp(int button) => button == 0 && up;

    // The host's mouse: Down and Up are true only in the frame the button changed.
    public static void SetMouseButton(bool value)
    {
        down = value && !held;
        up = !value && held;
        held = value;
    }

    internal static void EndFrame() => down = up = false;
}

public class Camera : Behaviour
{
    public float orthographicSize = 5;
    /// <summary>
    /// Returns any active camera, newest first, unlike Unity, which takes the first enabled camera
    /// tagged MainCamera.
    /// </summary>
    public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));

    // Orthographic: pixels from the screen's centre, scaled to world units around the camera.
    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        float scale = 2 * orthographicSize / Screen.height;
        return new Vector3(transform.position.x + (p.x - Screen.width / 2f) * scale, transform.position.y + (p.y - Screen.height / 2f) * scale, p.z);
    }
}

public enum ForceMode2D { Force, Impulse }

public class Rigidbody2D : Component
{
    public float mass = 1;
    public Vector2 velocity;
    /// <summary>
    /// Both modes add force/mass to velocity at once, whereas in Unity Force mode is applied over a
    /// physics step rather than as an instant change.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
}

public class FrictionJoint2D : Behaviour { }
public class Collider2D : Behaviour { public bool isTrigger; }
public class Collision2D { public Vector2 relativeVelocity; public Collider2D collider; }
public class Sprite : Object { }
public class AudioClip : Object { }
public class SpriteRenderer : Component { public Sprite sprite; }
public class ParticleSystem : Component { }

public class LineRenderer : Component
{
    Vector3[] points = new Vector3[0];
    public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
    public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
    public Vector3 GetPosition(int index) => points[index];
}

public class Animator : Component
{
    public void SetTrigger(string name) => Debug.Log("animation " + gameObject.name + ": " + name);
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool playOnAwake;
    public bool isPlaying { get; private set; }

    // Switching the source on plays it when playOnAwake is set; switching it off stops it.
    public override bool enabled
    {
        get => base.enabled;
        set
        {
            if (value && !base.enabled && playOnAwake) Play();
            if (!value) isPlaying = false;
            base.enabled = value;
        }
    }

    public void Play()
    {
        isPlaying = true;
        Debug.Log("sound: " + clip?.name);
    }

    public void Stop()
    {
        if (isPlaying) Debug.Log("sound stopped: " + clip?.name);
        isPlaying = false;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Only raises the event and the process goes on, unlike a Unity build, which closes; Program
    /// stops by reading the flag this event sets.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

// Ints kept in a small text file in the working folder, read on first use, written on each change.
public static class PlayerPrefs
{
    /// <summary>
    /// Unity keeps prefs in a platform store and writes them on Save or quit; here every SetInt and
    /// DeleteAll rewrites this file.
    /// </summary>
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, int> values;

    static Dictionary<string, int> Values() => values ??= File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int v) ? v : defaultValue;

    public static void SetInt(string key, int value)
    {
        Values()[key] = value;
        File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }

    public static void DeleteAll()
    {
        Values().Clear();
        File.WriteAllLines(file, new string[0]);
    }
}
