// Stand-in for Unity, not the engine: colliders, physics, animator, sound (blank clips) and camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new() { value = value };
}

// An axis-aligned box.
public class Collider : Component
{
    public Vector3 size;
    public bool isTrigger;
    internal Vector3 min => transform.position - size * 0.5f;
    internal Vector3 max => transform.position + size * 0.5f;

    internal bool Overlaps(Collider o) => min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;

    internal bool Under(Vector3 p) => p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z && p.y >= max.y;
}

public static class Physics
{
    public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Engine.Live().OfType<Collider>().Any(c => (layerMask >> c.gameObject.layer & 1) == 1
        && Outside(position.x, c.min.x, c.max.x) + Outside(position.y, c.min.y, c.max.y) + Outside(position.z, c.min.z, c.max.z) <= radius * radius);

    // The square of how far v lies outside min..max.
    static float Outside(float v, float min, float max) => MathF.Pow(v - Math.Clamp(v, min, max), 2);

    internal static IEnumerable<Collider> Solid() => Engine.Live().OfType<Collider>().Where(c => !c.isTrigger);
}

// Height 2: its foot is 1 below its centre.
public class CharacterController : Component
{
    /// <summary>
    /// Only lifts the body onto the top of solid boxes below it; Unity's Move also stops at walls
    /// and returns collision flags.
    /// </summary>
    public void Move(Vector3 motion)
    {
        float foot = transform.position.y - 1;
        var p = transform.position + motion;
        foreach (var ground in Physics.Solid().Where(c => c.Under(new(p.x, foot, p.z)) && p.y - 1 < c.max.y))
        {
            p.y = ground.max.y + 1;
        }
        transform.position = p;
    }
}

public class Animator : Component
{
    readonly Dictionary<int, bool> bools = new();
    /// <summary>
    /// Uses .NET string hashing, which can change between runs, unlike Unity's fixed hash.
    /// </summary>
    public static int StringToHash(string name) => name.GetHashCode();
    public void SetBool(int id, bool value) => bools[id] = value;
    public bool GetBool(int id) => bools.TryGetValue(id, out var value) && value;
}

public class AudioClip : Object
{
    public readonly float length;

    public AudioClip(string name, float length)
    {
        this.name = name;
        this.length = length;
    }
}

// Plays for clip.length seconds of unscaled time.
public class AudioSource : Component
{
    public AudioClip clip;
    /// <summary>
    /// Has no effect here; Unity restarts a looping clip.
    /// </summary>
    public bool loop;
    float left;
    public bool isPlaying => left > 0;
    public void Play() => left = clip.length;
    public void Stop() => left = 0;
    void Update() => left -= Engine.FrameTime;
}

public class Camera : Component
{
    public float fieldOfView = 60;
}
