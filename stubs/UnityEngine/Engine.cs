// Stand-in for Unity, not the engine: the frame loop that the host (example/) runs, input, time and the app.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    internal const float FrameTime = 1f / 60f;
    // In build order.
    public static readonly List<(string name, Action build)> scenes = new();
    internal static readonly List<GameObject> objects = new();
    static readonly HashSet<Component> awoken = new(), started = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();
    static float time;

    // One frame of 1/60 s with these keys held and this mouse movement.
    public static void Frame(IEnumerable<KeyCode> keys, float mouseX, float mouseY)
    {
        SceneManager.Load();
        Input.before = Input.held;
        Input.held = new(keys);
        Input.mouse = new(mouseX, mouseY, 0);
        time += Time.deltaTime;
        Triggers();
        var live = Live();
        Send(live.Where(awoken.Add), "Awake");
        Send(live.Where(started.Add), "Start");
        Send(live, "Update");
        routines.RemoveAll(r => r.owner == null);
        foreach (var r in routines.Where(r => time >= r.at).ToList())
        {
            routines.Remove(r);
            Run(r.owner, r.routine);
        }
        objects.Where(o => o.Up(g => g.doomed)).ToList().ForEach(Remove);
    }

    internal static List<Component> Live() => objects.Where(o => !o.doomed && o.activeInHierarchy).SelectMany(o => o.components).ToList();

    internal static void Build(Action build)
    {
        objects.Where(o => !o.Up(g => g.kept)).ToList().ForEach(Remove);
        build();
        Send(Live().Where(awoken.Add), "Awake");
    }

    static void Remove(GameObject obj)
    {
        objects.Remove(obj);
        obj.destroyed = true;
        obj.components.ForEach(c => c.destroyed = true);
        Send(obj.components, "OnDestroy");
    }

    // A message method may be private and may take the arguments or nothing.
    static void Send(IEnumerable<Component> components, string message, params object[] args)
    {
        foreach (var component in components.ToList())
        {
            var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : args);
        }
    }

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // Current is cast, so every yield must be a WaitForSeconds; Unity also accepts null to
            // wait one frame.
            routines.Add((owner, routine, time + ((WaitForSeconds)routine.Current).seconds));
        }
    }

    static void Triggers()
    {
        var colliders = Live().OfType<Collider>().ToList();
        var now = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Where(b => (a.isTrigger || b.isTrigger) && a.Overlaps(b)).Select(b => (a, b))).ToHashSet();
        Touch(now.Except(touching), "OnTriggerEnter");
        Touch(touching.Except(now).Where(p => p.Item1 != null && p.Item2 != null), "OnTriggerExit");
        touching = now;
    }

    static void Touch(IEnumerable<(Collider a, Collider b)> pairs, string message)
    {
        foreach (var (a, b) in pairs.ToList())
        {
            Send(a.gameObject.components, message, b);
            Send(b.gameObject.components, message, a);
        }
    }
}

public static class Time
{
    public static float timeScale = 1f;
    /// <summary>
    /// Always 1/60 s times timeScale here; Unity's varies with the real frame time.
    /// </summary>
    public static float deltaTime => Engine.FrameTime * timeScale;
}

public enum KeyCode { W, A, S, D, Space, LeftControl, Escape, Mouse0, UpArrow, DownArrow, LeftArrow, RightArrow }

public static class Input
{
    internal static HashSet<KeyCode> held = new(), before = new();
    internal static Vector3 mouse;

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    /// <summary>
    /// Any name but "Jump" means Mouse0 here; Unity maps buttons through its Input Manager.
    /// </summary>
    public static bool GetButtonDown(string buttonName) => GetKeyDown(buttonName == "Jump" ? KeyCode.Space : KeyCode.Mouse0);
    /// <summary>
    /// No smoothing here; Unity's GetAxis eases key axes toward their target.
    /// </summary>
    public static float GetAxis(string axisName) => GetAxisRaw(axisName);

    public static float GetAxisRaw(string axisName) => axisName switch
    {
        "Horizontal" => Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow),
        "Vertical" => Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow),
        "Mouse X" => mouse.x,
        _ => mouse.y
    };

    static float Held(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}
