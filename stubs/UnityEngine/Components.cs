// A stand-in for the Unity engine: the built-in components, input, window and attributes that the
// scripts use. There is no renderer and no sound device: sounds and animations print a line.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// An orthographic camera whose rect is the part of the window it draws to.
/// </summary>
public class Camera : Component
{
    public Rect rect = new Rect { width = 1f, height = 1f };
    public float orthographicSize = 5f;
    public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

    /// <summary>
    /// The first active camera tagged MainCamera.
    /// </summary>
    public static Camera main
    {
        get
        {
            foreach (Camera camera in FindObjectsOfType<Camera>())
            {
                if (camera.CompareTag("MainCamera")) return camera;
            }
            return null;
        }
    }
}

/// <summary>
/// The game's window, 1920x1080 at first.
/// </summary>
public static class Screen
{
    public static int width { get; private set; } = 1920;
    public static int height { get; private set; } = 1080;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
    }
}

public enum RigidbodyType2D
{
    Dynamic, Kinematic, Static
}

/// <summary>
/// A body that the physics step moves by its velocity; a Dynamic one also falls by gravityScale.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
    public float gravityScale = 1f;

    public bool isKinematic
    {
        get => bodyType == RigidbodyType2D.Kinematic;
        set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
    }
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

/// <summary>
/// What OnCollisionEnter2D receives: the object hit.
/// </summary>
public class Collision2D
{
    public GameObject gameObject;
}

/// <summary>
/// A sound with a name and a length; here always silent.
/// </summary>
public class AudioClip : Object
{
    public float length { get; private set; }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
    {
        return new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }
}

/// <summary>
/// Plays clips; each clip that starts prints "[audio] name".
/// </summary>
public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1f;
    public bool playOnAwake = true;
    private bool playing;
    private float startTime;

    public bool isPlaying => playing && clip != null && (loop || Time.time < startTime + clip.length);

    public void Play()
    {
        playing = true;
        startTime = Time.time;
        Announce(clip);
    }

    public void Stop()
    {
        playing = false;
    }

    public void PlayOneShot(AudioClip clip) => Announce(clip);

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Announce(clip);

    private static void Announce(AudioClip clip)
    {
        if (clip != null) System.Console.WriteLine("[audio] " + clip.name);
    }
}

/// <summary>
/// Prints each trigger as "[animator] object: trigger".
/// </summary>
public class Animator : Component
{
    public void SetTrigger(string name) => System.Console.WriteLine($"[animator] {gameObject.name}: {name}");
}

public class SpriteRenderer : Component
{
    public Color color = Color.white;
}

public static class Application
{
    public static event System.Action quitting;

    public static void Quit() => quitting?.Invoke();
}

public enum KeyCode
{
    Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W
}

/// <summary>
/// Reads the keys that the host holds in heldKeys for the frame.
/// </summary>
public static class Input
{
    public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
    private static HashSet<KeyCode> previousKeys = new HashSet<KeyCode>();

    /// <summary>
    /// True only in the first frame that the key is held.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => heldKeys.Contains(key) && !previousKeys.Contains(key);

    /// <summary>
    /// Horizontal: right arrow or D 1, left arrow or A -1. Vertical: up arrow or W 1, down
    /// arrow or S -1.
    /// </summary>
    public static float GetAxisRaw(string axisName)
    {
        return axisName == "Horizontal"
            ? Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A)
            : Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
    }

    private static float Axis(KeyCode key, KeyCode otherKey) => heldKeys.Contains(key) || heldKeys.Contains(otherKey) ? 1f : 0f;

    internal static void EndFrame()
    {
        previousKeys = new HashSet<KeyCode>(heldKeys);
    }
}

public class HeaderAttribute : System.Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class SerializeField : System.Attribute
{
}

public class RequireComponent : System.Attribute
{
    public RequireComponent(System.Type requiredComponent)
    {
    }
}
