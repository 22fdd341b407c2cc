// Stand-in for Unity, not the engine: objects, components and the scene graph.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public class Object
{
    internal bool destroyed;
    public string name;

    // Takes effect at the end of the frame, children included.
    public static void Destroy(Object obj) => ((GameObject)obj).doomed = true;
    /// <summary>
    /// Casts to GameObject as Destroy does, so a component throws here, where Unity accepts one.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().OfType<T>().ToArray();

    // A destroyed object equals null, as Unity's overloaded == makes it.
    public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    static bool Alive(Object obj) => (object)obj != null && !obj.destroyed;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new();
    internal bool kept, doomed;
    public bool active { get; private set; } = true;
    internal bool activeInHierarchy => !Up(o => !o.active);

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    internal bool Up(Func<GameObject, bool> test) => test(this) || transform.parent is Transform parent && parent.gameObject.Up(test);

    public T AddComponent<T>() where T : Component, new()
    {
        // Awake waits for the next frame or scene build here; Unity calls it inside AddComponent
        // on an active object.
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Sends no OnEnable or OnDisable, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => active = value;
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = new(0, 0, 0, 1);

    public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public Vector3 forward => rotation * new Vector3(0, 0, 1);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}
