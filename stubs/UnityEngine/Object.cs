// A stand-in for the Unity engine: objects, components and transforms, as the scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // Equals stays by reference; only == follows Unity's null rule.

namespace UnityEngine;

/// <summary>
/// Base of everything the engine owns. A destroyed object compares equal to null, as in Unity.
/// </summary>
public class Object
{
    public string name;
    internal bool destroyed;

    public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object obj) => !IsNull(obj);
    private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

    public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
    public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

    public static void DontDestroyOnLoad(Object obj)
    {
        (obj as GameObject ?? ((Component)obj).gameObject).persistent = true;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Instantiate(original, position, rotation, null);

    /// <summary>
    /// Copies the object with its components and children. References that lead into the
    /// original's hierarchy are pointed at their copies.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        Dictionary<Object, Object> copies = new();
        GameObject copy = Copy(original, copies);
        foreach (Object obj in copies.Values)
        {
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(obj) is Object value && copies.TryGetValue(value, out Object replacement)) field.SetValue(obj, replacement);
            }
        }
        copy.name = original.name + "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.parent = parent;
        Engine.AwakeAll();
        return copy;
    }

    private static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
    {
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.components = new List<Component>();
        copies[original] = copy;
        Engine.objects.Add(copy);
        foreach (Component component in original.components)
        {
            Component componentCopy = (Component)component.MemberwiseClone();
            componentCopy.gameObject = copy;
            copy.components.Add(componentCopy);
            copies[component] = componentCopy;
        }
        copy.transform.children = new List<Transform>();
        foreach (Transform child in original.transform.children)
        {
            copy.transform.children.Add(Copy(child.gameObject, copies).transform);
        }
        return copy;
    }

    /// <summary>
    /// The components of type T on active objects of the scene.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        List<T> found = new();
        foreach (GameObject gameObject in Engine.objects)
        {
            if (!gameObject.activeInHierarchy) continue;
            foreach (Component component in gameObject.components)
            {
                if (component is T match && !component.destroyed) found.Add(match);
            }
        }
        return found.ToArray();
    }
}

/// <summary>
/// An object of the scene: a name, a tag, an active flag and its components, the first of
/// which is its Transform.
/// </summary>
public class GameObject : Object
{
    public string tag = "Untagged";
    internal List<Component> components = new();
    internal bool persistent;
    private bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        components.Add(new Transform { gameObject = this });
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        active = value;
    }

    /// <summary>
    /// A MonoBehaviour gets Awake at once, except while a scene is set up.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (component is MonoBehaviour behaviour && !Engine.settingUp) Engine.Awake(behaviour);
        return component;
    }

    public T GetComponent<T>()
    {
        foreach (Component component in components)
        {
            if (component is T match) return match;
        }
        return default;
    }

    public bool CompareTag(string tag) => this.tag == tag;

    public static GameObject Find(string name)
    {
        foreach (GameObject gameObject in Engine.objects)
        {
            if (gameObject.name == name && gameObject.activeInHierarchy) return gameObject;
        }
        return null;
    }
}

/// <summary>
/// A part of a GameObject.
/// </summary>
public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

/// <summary>
/// Base of the scripts. The engine finds their messages (Awake, Start, Update and so on) by name.
/// </summary>
public class MonoBehaviour : Component
{
    internal bool awoken;
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        StartCoroutine(Repeat(methodName, time, repeatRate));
    }

    private IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Engine.Send(this, methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }
}

/// <summary>
/// A coroutine that yields this waits for the given seconds of game time.
/// </summary>
public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

/// <summary>
/// Position and rotation under a parent. position and rotation are world values; parent scale is
/// not applied.
/// </summary>
public class Transform : Component
{
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
    private Quaternion localRotation = Quaternion.identity;
    private Transform parentTransform;
    internal List<Transform> children = new();

    public Vector3 position
    {
        get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
        set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
    }

    public Quaternion rotation
    {
        get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
        set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }

    /// <summary>
    /// Setting the parent keeps the world position and rotation.
    /// </summary>
    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }
    }

    public Vector3 right => rotation * Vector3.right;

    public void Translate(Vector3 translation)
    {
        position += rotation * translation;
    }
}
