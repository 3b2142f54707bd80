// A plain stand-in for the Unity engine: what the scripts in src/ call, and what a host needs to
// play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }
    internal virtual bool alive => !destroyed;

    public static implicit operator bool(Object obj) => obj != null && obj.alive;

    public static void Destroy(Object obj)
    {
        // Marks the object at once, unlike Unity, which destroys it at the end of the frame; only
        // a GameObject leaves the live list.
        obj.destroyed = true;
        GameObject.live.Remove(obj as GameObject);
    }

    // Copies the object's own components, not its children.
    public static T Instantiate<T>(T original) where T : Object
    {
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
        // The Transform is skipped, so the copy starts at the origin, unlike Unity, which gives a
        // clone the original's position and rotation.
        foreach (Component c in source.components.Skip(1)) copy.components.Add(c.CloneTo(copy));
        return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
    }
}

public sealed class GameObject : Object
{
    internal static readonly List<GameObject> live = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool active = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        live.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    /// <summary>
    /// Inactive children are included, unlike Unity, whose default call skips them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    public bool CompareTag(string tag) => this.tag == tag;

    // Calls the named method, private or not, on every script of the object.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A script without the method is passed over, and no receiver at all raises nothing,
            // unlike Unity, which by default logs an error.
            method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    // Finds a live object by its name or its path, such as "Parent/Child".
    public static GameObject Find(string path) => live.FirstOrDefault(o => Matches(o.transform, path));

    static bool Matches(Transform t, string path)
    {
        int cut = path.LastIndexOf('/');
        return t.name == path.Substring(cut + 1) && (cut < 0 || t.parent != null && Matches(t.parent, path.Substring(0, cut)));
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name => gameObject.name;
    internal override bool alive => !destroyed && gameObject.alive;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

    internal Component CloneTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class MonoBehaviour : Component
{
    // Runs the routine to its end at once.
    public void StartCoroutine(IEnumerator routine)
    {
        // Unity instead runs a routine up to its first yield and resumes it on later frames.
        while (routine.MoveNext()) { }
    }
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }
    public Vector3 localPosition;
    public Quaternion localRotation;

    // Parents' rotation and scale are left out.
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Quaternion rotation { get => localRotation; set => localRotation = value; }

    public void SetParent(Transform parent)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }

    // Turns +z toward the target, world up as up: a turn about y, then a tilt about x.
    public void LookAt(Transform target)
    {
        Vector3 f = target.position - position;
        float yaw = MathF.Atan2(f.x, f.z) / 2, pitch = -MathF.Atan2(f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) / 2;
        rotation = new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch),
            -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        Vector2 d = target - current;
        float length = MathF.Sqrt(d.x * d.x + d.y * d.y);
        if (length <= maxDistanceDelta) return target;
        return new Vector2(current.x + d.x / length * maxDistanceDelta, current.y + d.y / length * maxDistanceDelta);
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
}

public static class Random
{
    static System.Random generator = new System.Random();
    public static void InitState(int seed) => generator = new System.Random(seed);
    /// <summary>
    /// Numbers come from System.Random, so a seed gives another sequence than it would in Unity.
    /// </summary>
    public static int Range(int min, int max) => generator.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// The keyboard or pad: the host sets the axes and the buttons pressed this frame.
public static class Input
{
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    internal static readonly HashSet<string> pressed = new HashSet<string>();
    /// <summary>
    /// An axis never set reads 0, unlike Unity, which throws for an axis not defined in its input
    /// settings.
    /// </summary>
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    public static void SetButtonDown(string buttonName, bool down) => _ = down ? pressed.Add(buttonName) : pressed.Remove(buttonName);
}

// Not Unity's: the host's way to start from an empty scene.
public static class Scene
{
    public static void Clear()
    {
        GameObject.live.Clear();
        Input.axes.Clear();
        Networking.NetworkServer.Shutdown();
        VR.VRSettings.showDeviceView = true;
    }
}

public class Sprite : Object { }
public class AudioClip : Object { }
public class RuntimeAnimatorController : Object { }
public class TextMesh : Component { }
public class Collider : Component { }
public class SpriteRenderer : Component { public Sprite sprite; }

public class ParticleSystem : Component
{
    public int particleCount { get; private set; }
    public void Emit(int count) => particleCount += count;
}

// Records what played in place of sound.
public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying;
    public readonly List<AudioClip> played = new List<AudioClip>();
    public void Play() => PlayOneShot(clip);
    public void PlayOneShot(AudioClip clip) { isPlaying = true; played.Add(clip); }
}

public class Animator : Component
{
    public RuntimeAnimatorController runtimeAnimatorController;
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
}

public class Rigidbody2D : Component
{
    /// <summary>
    /// Moves at once, unlike Unity, which applies the move at the next physics step.
    /// </summary>
    public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
}

// A one-unit box, centred on its object.
public class Collider2D : Component { }
public class Collision2D { public GameObject gameObject; }
public struct RaycastHit2D { public Collider2D collider; }

public static class Physics2D
{
    // Hits the nearest box along the segment; a box that holds the start is hit at once.
    public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
    {
        var hit = new RaycastHit2D();
        float nearest = float.MaxValue;
        foreach (Collider2D box in GameObject.live.SelectMany(o => o.GetComponents<Collider2D>()))
        {
            Vector2 centre = box.transform.position;
            float enter = 0, exit = 1;
            if (Slab(start.x, end.x - start.x, centre.x, 0.5f, ref enter, ref exit)
                && Slab(start.y, end.y - start.y, centre.y, 0.5f, ref enter, ref exit)
                && enter <= exit && enter < nearest)
            {
                nearest = enter;
                hit.collider = box;
            }
        }
        return hit;
    }

    static bool Slab(float start, float delta, float centre, float half, ref float enter, ref float exit)
    {
        if (delta == 0) return Math.Abs(start - centre) <= half;
        float a = (centre - half - start) / delta, b = (centre + half - start) / delta;
        enter = Math.Max(enter, Math.Min(a, b));
        exit = Math.Min(exit, Math.Max(a, b));
        return true;
    }
}
