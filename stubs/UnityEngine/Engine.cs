// A stand-in for the Unity engine: the frame loop that the host steps, with the scripts' messages,
// coroutines, destroys, simple 2D physics and contacts, and scene loads.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// The host calls Step once a frame: Start for new scripts, FixedUpdate, physics, Update,
/// coroutines that are due, destroys that are due, a pending scene load, then the clock moves on.
/// </summary>
public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static bool settingUp;
    private static readonly List<(Object target, int frame)> destroys = new();
    private static readonly List<Routine> routines = new();
    private static HashSet<(Collider2D, Collider2D)> contacts = new();

    private class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public int frame;
    }

    /// <summary>
    /// Takes an object out of the scene, as a prefab: it gets no messages or contacts and is not
    /// found. Instantiate's copies of it are scene objects.
    /// </summary>
    public static GameObject MakePrefab(GameObject prefab)
    {
        objects.Remove(prefab);
        foreach (Transform child in prefab.transform.children)
        {
            MakePrefab(child.gameObject);
        }
        return prefab;
    }

    public static void Step()
    {
        StartAll();
        SendToAll("FixedUpdate");
        Simulate();
        SendToAll("Update");
        foreach (Routine routine in routines.ToArray())
        {
            if (routine.owner == null) routines.Remove(routine);
            else if (routine.frame <= Time.frameCount) Advance(routine);
        }
        foreach ((Object target, int frame) destroy in destroys.ToArray())
        {
            if (destroy.frame > Time.frameCount) continue;
            destroys.Remove(destroy);
            DestroyNow(destroy.target);
        }
        SceneManager.LoadPending();
        Input.EndFrame();
        Time.frameCount++;
    }

    private static void SendToAll(string message)
    {
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour.started) Send(behaviour, message);
        }
    }

    /// <summary>
    /// Moves the bodies, then sends the enter message of every pair of circles that have just
    /// begun to overlap: OnTriggerEnter2D when either is a trigger, else OnCollisionEnter2D.
    /// </summary>
    private static void Simulate()
    {
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            if (body.bodyType == RigidbodyType2D.Dynamic) body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
            if (body.bodyType != RigidbodyType2D.Static) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
        }
        CircleCollider2D[] colliders = Object.FindObjectsOfType<CircleCollider2D>();
        HashSet<(Collider2D, Collider2D)> touching = new();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                CircleCollider2D a = colliders[i], b = colliders[j];
                Vector3 offset = a.transform.position - b.transform.position;
                float reach = a.radius + b.radius;
                if (a.gameObject == b.gameObject || offset.x * offset.x + offset.y * offset.y >= reach * reach) continue;
                touching.Add((a, b));
                if (contacts.Contains((a, b)) || contacts.Contains((b, a))) continue;
                Contact(a, b);
                Contact(b, a);
            }
        }
        contacts = touching;
    }

    private static void Contact(Collider2D collider, Collider2D other)
    {
        if (!collider.gameObject.activeInHierarchy) return;
        bool trigger = collider.isTrigger || other.isTrigger;
        object argument = trigger ? other : new Collision2D { gameObject = other.gameObject };
        foreach (Component component in collider.gameObject.components.ToArray())
        {
            if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour != null)
            {
                Send(behaviour, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", argument);
            }
        }
    }

    /// <summary>
    /// Calls the script's method of that name, public or private, if it has one.
    /// </summary>
    internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
    {
        MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        object[] arguments = method?.GetParameters().Length > 0 ? new[] { argument } : null;
        method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    internal static void Awake(MonoBehaviour behaviour)
    {
        if (behaviour.awoken || !behaviour.gameObject.activeInHierarchy) return;
        behaviour.awoken = true;
        Send(behaviour, "Awake");
    }

    internal static void AwakeAll()
    {
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            Awake(behaviour);
        }
    }

    internal static void StartAll()
    {
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (!behaviour.awoken || behaviour.started) continue;
            behaviour.started = true;
            Send(behaviour, "Start");
        }
    }

    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
    {
        Routine routine = new Routine { owner = owner, body = body };
        routines.Add(routine);
        Advance(routine);
    }

    private static void Advance(Routine routine)
    {
        if (!routine.body.MoveNext()) routines.Remove(routine);
        else routine.frame = routine.body.Current is WaitForSeconds wait ? FrameAfter(wait.seconds) : Time.frameCount + 1;
    }

    /// <summary>
    /// The first frame whose time is at least the given seconds from now.
    /// </summary>
    private static int FrameAfter(float seconds)
    {
        return Time.frameCount + (int)System.Math.Ceiling(seconds / Time.deltaTime - 0.001);
    }

    internal static void Destroy(Object target, float delay)
    {
        destroys.Add((target, FrameAfter(delay)));
    }

    /// <summary>
    /// Destroys an object with its children and components; awoken scripts get OnDestroy.
    /// </summary>
    internal static void DestroyNow(Object target)
    {
        if (target == null) return;
        if (target is GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component component in gameObject.components)
            {
                DestroyNow(component);
            }
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            objects.Remove(gameObject);
        }
        else if (target is MonoBehaviour behaviour && behaviour.awoken)
        {
            Send(behaviour, "OnDestroy");
        }
        target.destroyed = true;
    }
}
