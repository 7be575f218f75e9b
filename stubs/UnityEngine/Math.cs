// A stand-in for the Unity engine: the value types and static helpers that the scripts use.
namespace UnityEngine;

/// <summary>
/// A 2D vector; converts to and from Vector3 by dropping or zeroing z.
/// </summary>
public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0f, 0f);
    public static Vector2 down => new Vector2(0f, -1f);
    public float magnitude => (float)System.Math.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;

    public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
    public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    public override bool Equals(object other) => other is Vector2 v && this == v;
    public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
}

/// <summary>
/// A 3D vector.
/// </summary>
public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 right => new Vector3(1f, 0f, 0f);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
}

/// <summary>
/// A unit quaternion for rotations.
/// </summary>
public struct Quaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    /// <summary>
    /// Degrees about z, then x, then y, as Unity applies them.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);

    private static Quaternion Axis(float axisX, float axisY, float axisZ, float degrees)
    {
        double half = degrees * System.Math.PI / 360.0;
        float sine = (float)System.Math.Sin(half);
        return new Quaternion(axisX * sine, axisY * sine, axisZ * sine, (float)System.Math.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 axis = new Vector3(q.x, q.y, q.z);
        Vector3 twice = Cross(axis, v) * 2f;
        return v + twice * q.w + Cross(axis, twice);
    }

    private static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

/// <summary>
/// A rectangle, here the camera's viewport in parts of the window.
/// </summary>
public struct Rect
{
    public float x;
    public float y;
    public float width;
    public float height;
}

/// <summary>
/// A colour with red, green, blue and alpha from 0 to 1.
/// </summary>
public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;

    public static Color red => new Color { r = 1f, a = 1f };
    public static Color white => new Color { r = 1f, g = 1f, b = 1f, a = 1f };
}

public static class Mathf
{
    public static int RoundToInt(float f) => (int)System.Math.Round(f);
}

/// <summary>
/// Random numbers from one generator that InitState seeds.
/// </summary>
public static class Random
{
    private static System.Random generator = new System.Random();

    public static void InitState(int seed)
    {
        generator = new System.Random(seed);
    }

    /// <summary>
    /// From 0 to 1, both included.
    /// </summary>
    public static float value => generator.Next(0x1000001) / (float)0x1000000;

    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
}

/// <summary>
/// Game time, in fixed frames of 0.02 seconds.
/// </summary>
public static class Time
{
    internal static int frameCount;
    public static float deltaTime => 0.02f;
    public static float time => frameCount * deltaTime;
}

/// <summary>
/// Writes the scripts' logs to standard output.
/// </summary>
public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
    public static void LogWarning(object message) => System.Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
}
