// Stand-in for Unity, not the engine: vectors, rotations and numbers.
using System;

namespace UnityEngine;

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 up => new(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x, y = y, z = z, w = w;

    // Degrees; as in Unity, about z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => Axis(new(0, 1, 0), y) * Axis(new(1, 0, 0), x) * Axis(new(0, 0, 1), z);

    static Quaternion Axis(Vector3 axis, float degrees)
    {
        float half = degrees * MathF.PI / 360f, sin = MathF.Sin(half);
        return new(axis.x * sin, axis.y * sin, axis.z * sin, MathF.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var axis = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(axis, v) * 2;
        return v + t * q.w + Vector3.Cross(axis, t);
    }
}

public static class Mathf
{
    /// <summary>
    /// Throws when min exceeds max, as Math.Clamp does; Unity's Mathf.Clamp returns a value
    /// instead.
    /// </summary>
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Sqrt(float f) => MathF.Sqrt(f);
    public static float Round(float f) => MathF.Round(f);
}

public static class Random
{
    static readonly System.Random random = new();

    // The max is left out.
    public static int Range(int min, int max) => random.Next(min, max);
}
