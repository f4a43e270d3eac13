// Stand-in for Unity's engine, which no registry serves: what src/ calls, a scene and a frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The host's side.
public static class Engine
{
    public static float time;
    public static List<GameObject> objects = new();
    public static List<Object> destroyed = new();
    static List<(float at, IEnumerator routine)> routines = new();
    static HashSet<GameObject> started = new();

    public static void Load()
    {
        time = 0;
        objects.Clear();
        routines.Clear();
        started.Clear();
    }

    public static void Step(float dt)
    {
        time += dt;
        foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
        {
            foreach (Rigidbody body in o.components.OfType<Rigidbody>())
            {
                // Velocity here changes position only, with no gravity and no use of
                // angularVelocity, unlike Unity, where a Rigidbody falls under gravity by default.
                o.transform.position += body.velocity * dt;
            }
            if (started.Add(o))
            {
                o.SendMessage("Start");
            }
            o.SendMessage("Update");
        }
        foreach (var wait in routines.Where(r => r.at <= time).ToList())
        {
            routines.Remove(wait);
            Run(wait.routine);
        }
        // Only GameObjects leave the scene here, so Destroy on a component does nothing in this
        // stub, unlike Unity, which removes the component.
        objects.RemoveAll(destroyed.Contains);
        destroyed.Clear();
    }

    // A WaitForSeconds holds the routine that long; else it goes on after the updates.
    public static void Run(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }
    }
}

public class Object
{
    public string name;

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        GameObject copy = new(source.name + "(Clone)") { tag = source.tag };
        copy.transform = new() { position = position, rotation = rotation };
        foreach (Component part in source.components)
        {
            Component clone = (Component)part.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        copy.SendMessage("Awake");
        return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
    }

    public static void Destroy(Object obj) => Engine.destroyed.Add(obj);
}

public class GameObject : Object
{
    public string tag;
    public Transform transform = new();
    public List<Component> components = new();
    public bool activeInHierarchy = true;

    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        foreach (Type type in types)
        {
            Component part = (Component)Activator.CreateInstance(type);
            part.gameObject = this;
            components.Add(part);
        }
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeInHierarchy = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string message, object value = null)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
}

public class Transform
{
    /// <summary>
    /// Position is a field here, so its parts can be set in place, as Example does with z; Unity's
    /// position property does not allow that.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation = new(0, 0, 0, 1);

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 up => rotation * new Vector3(0, 1, 0);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x, y = y, z = z, w = w;

    // v + 2w(u x v) + 2u x (u x v), u the vector part
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new(q.x, q.y, q.z);
        Vector3 t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

// Forces act over one fixed step of 0.02 s on a mass of 1.
public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;

    public void AddForce(Vector3 force) => velocity += force * 0.02f;

    public void AddTorque(Vector3 torque) => angularVelocity += torque * 0.02f;

    public void AddExplosionForce(float force, Vector3 at, float radius)
    {
        Vector3 away = transform.position + at * -1;
        if (away.magnitude <= radius)
        {
            // The full force is applied whatever the distance inside the radius, unlike Unity,
            // where explosion force falls off with distance.
            AddForce(away * (force / away.magnitude));
        }
    }
}

public class ParticleSystem : Component
{
    /// <summary>
    /// Does nothing in this stub, unlike Unity, where Play starts the system emitting.
    /// </summary>
    public void Play()
    {
    }
}

public class Collision
{
}

public class Collider : Component
{
}

public class Material : Object
{
}

public static class RenderSettings
{
    public static Material skybox;
}

public class LineRenderer : Component
{
    public int positionCount = 2;
    public Vector3[] positions = [];

    public void SetPositions(Vector3[] points) => positions = points.Take(positionCount).ToArray();
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
