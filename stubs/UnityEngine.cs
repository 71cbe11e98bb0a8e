// Stand-in for the Unity engine: what the scripts call, and Engine.Run, the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;
    public override string ToString() => name;
    public static bool operator ==(Object a, Object b) => a?.destroyed != false ? b?.destroyed != false : (object)a == b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static T FindObjectOfType<T>() => Engine.Live().OfType<T>().FirstOrDefault();

    public static void Destroy(Object o)
    {
        o.destroyed = true;
        // Takes effect at once, unlike Unity, which destroys objects at the end of the frame.
        if (o is GameObject g && Engine.scene.Remove(g)) g.components.ForEach(c => c.destroyed = true);
    }
}

public class GameObject : Object
{
    public readonly Transform transform = new();
    internal readonly List<Component> components = new();
    public bool activeSelf = true;
    public GameObject(string name) { this.name = name; transform.gameObject = this; Engine.scene.Add(this); }
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// Searches only this object's own components, unlike Unity, which also searches its children.
    /// </summary>
    public T GetComponentInChildren<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;
    public Vector3 localPosition { get => position; set => position = value; }
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Rigidbody : MonoBehaviour
{
    public bool isKinematic;
    public Vector3 velocity, angularVelocity;
    /// <summary>
    /// Adds the force straight to velocity whatever the mode, and Update applies no gravity, unlike
    /// Unity, where mass and gravity take part.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;

    void Update()
    {
        if (isKinematic) return;
        transform.position += velocity * Time.deltaTime;
        transform.eulerAngles += angularVelocity * Time.deltaTime;
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => default;
    public Vector3 normalized => this * (1 / MathF.Sqrt(x * x + y * y + z * z));
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Color { public float r, g, b, a; }
public enum ForceMode { Impulse }
public class SerializeField : Attribute { }
public class ScriptableObject : Object { }
public class Texture2D : Object { }
public class Collider : Component { }
public struct Ray { }
public struct RaycastHit { public Collider collider; }
public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
public static class Time { public static float time, deltaTime = 1 / 60f; }
public static class Input { public static Vector3 mousePosition; public static bool GetButtonDown(string button) => false; }
public class Camera { public static Camera main = new(); public Ray ScreenPointToRay(Vector3 position) => default; }
/// <summary>
/// Always reports no hit, unlike Unity, which casts against colliders.
/// </summary>
public static class Physics { public static bool Raycast(Ray ray, out RaycastHit hit) => (hit = default).collider != null; }
public static class Application { public static void Quit() => Console.WriteLine("Application quit"); }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); public static void LogWarning(object message) => Log(message); }

public static class Random
{
    static readonly System.Random random = new();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static Vector3 insideUnitSphere => new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1)) * 0.57f;
}

public static class Engine
{
    internal static readonly List<GameObject> scene = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new();
    static int frame;
    internal static IEnumerable<Component> Live() => scene.ToArray().SelectMany(g => g.components.ToArray()).Where(c => c != null && c.gameObject.activeSelf);

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime)));
    }

    public static void Run(float seconds)
    {
        for (int end = frame + (int)MathF.Round(seconds * 60); frame < end;)
        {
            Time.time = ++frame / 60f;
            foreach (var behaviour in Live().OfType<MonoBehaviour>())
            {
                if (!behaviour.started) behaviour.Call("Start");
                behaviour.started = true;
                behaviour.Call("Update");
            }
            foreach (var entry in routines.Where(r => r.wake <= Time.time + 0.001f).ToList())
            {
                routines.Remove(entry);
                if (entry.owner != null) Resume(entry.owner, entry.routine);
            }
        }
    }
}
