// A plain stand-in for the Unity engine, not the engine: only the types and members that the
// game's scripts and the example host call, and Engine.Frame, which runs one frame of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
}

public struct Color
{
    public float r, g, b, a;
    public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    public static Color operator *(Color c, float f) => new Color { r = c.r * f, g = c.g * f, b = c.b * f, a = c.a * f };
}

public class Object
{
    public string name;

    public static T Instantiate<T>(T original) where T : Object
    {
        var source = original as GameObject ?? (original as Component).gameObject;
        // The copy keeps the source's name as it is; Unity appends (Clone) to a clone's name.
        var copy = new GameObject { name = source.name, tag = source.tag, active = source.active };
        copy.transform.position = source.transform.position;
        copy.components = source.components.Select(component => (Component)component.MemberwiseClone()).ToList();
        copy.components.ForEach(component => component.gameObject = copy);
        return copy as T ?? copy.components[source.components.IndexOf(original as Component)] as T;
    }

    /// <summary>
    /// Only a GameObject is removed, and at once: a component passed here is ignored, while Unity
    /// destroys just that component, and only after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);

    public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    internal bool active = true;
    public string tag = "Untagged";
    public Transform transform { get; }
    public bool activeSelf => active;

    public GameObject()
    {
        transform = new Transform { gameObject = this };
        scene.Add(this);
    }

    public void SetActive(bool value) => active = value;
    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components.Last();
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.active && g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component { public Vector3 position { get; set; } }

public class Rigidbody : Component
{
    internal Vector3 force;
    public Vector3 velocity { get; set; }
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
    public void MovePosition(Vector3 position) => this.position = position;
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class Light : Component { public Color color; public float intensity; }

public class Collider : Component { public Vector3 size = new Vector3(1, 1, 1); public bool isTrigger; }

public class Collision { public GameObject gameObject; }

public class MonoBehaviour : Component
{
    public void StartCoroutine(string methodName) => Engine.Resume(this, (IEnumerator)Engine.Call(this, methodName));
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public enum KeyCode { A, D, LeftArrow, RightArrow }
public enum CursorLockMode { None, Locked }
public static class Cursor { public static bool visible = true; public static CursorLockMode lockState; }
public static class RenderSettings { public static Color ambientLight; }

public static class Random
{
    static System.Random random = new();
    public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Input
{
    internal static HashSet<KeyCode> pressed = new();
    // The host presses a key for the coming frame.
    public static void Press(KeyCode key) => pressed.Add(key);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
}

public static class Time
{
    internal static int frames;
    /// <summary>
    /// Fixed here; in Unity deltaTime is the measured length of each frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float time => frames * deltaTime;
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// This only raises quitting; Unity's player also closes the application.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public static class Engine
{
    internal static List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new();
    static HashSet<(Collider, Collider)> contacts = new();
    static HashSet<MonoBehaviour> started = new();

    // Sends a message to a behaviour, as Unity does.
    internal static object Call(MonoBehaviour target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    static bool Overlap(Collider a, Collider b)
    {
        Vector3 d = a.transform.position + b.transform.position * -1, s = (a.size + b.size) * 0.5f;
        return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
    }

    public static void Frame()
    {
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(started.Add)) Call(behaviour, "Start");
        void Send(string message) { foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>()) Call(behaviour, message); }
        Send("FixedUpdate");
        // No gravity is applied here, unlike Unity, where a Rigidbody uses gravity by default.
        foreach (var body in Object.FindObjectsOfType<Rigidbody>())
        {
            body.velocity += body.force * Time.deltaTime;
            body.position += body.velocity * Time.deltaTime;
            body.force = new Vector3();
        }
        var colliders = Object.FindObjectsOfType<Collider>();
        var now = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Where(b => Overlap(a, b)).Select(b => (a, b))).ToHashSet();
        // Enter messages go to any two newly overlapping colliders here; Unity sends them only
        // when one of the pair has a Rigidbody.
        foreach (var (a, b) in now.Except(contacts))
            foreach (var (to, other) in new[] { (a, b), (b, a) })
                foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (a.isTrigger || b.isTrigger) Call(behaviour, "OnTriggerEnter", other);
                    else Call(behaviour, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
        contacts = now;
        Send("Update");
        foreach (var due in coroutines.Where(c => c.due <= Time.time).ToList())
            if (coroutines.Remove(due) && GameObject.scene.Contains(due.owner.gameObject)) Resume(due.owner, due.routine);
        Time.frames++;
        Input.pressed.Clear();
    }
}
