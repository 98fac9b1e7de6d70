// Stand-in for the Unity engine, not Unity's code: objects, components, coroutines and the frame loop that a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public string name;

    internal virtual bool Gone => false;

    // As in Unity, a destroyed object equals null.
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.Gone) && (b is null || b.Gone);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(GameObject obj, float delay = 0f) => Engine.doomed[obj] = Engine.now + delay;
    public static T FindAnyObjectByType<T>() => Engine.Live().SelectMany(o => o.GetComponents<T>()).FirstOrDefault();

    // Fields that point into the prefab point into the clone.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The clone keeps the prefab's name, where Unity appends (Clone) to it.
        var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer };
        var map = new Dictionary<Object, Object> { [original] = clone };
        clone.components.Clear();
        clone.components.AddRange(original.components.Select(c => (Component)(map[c] = (Component)c.MemberwiseClone())));
        foreach (var copy in clone.components)
        {
            copy.gameObject = clone;
            foreach (var field in copy.GetType().GetFields(Members).Where(f => f.GetValue(copy) is Object value && map.ContainsKey(value)))
            {
                field.SetValue(copy, map[(Object)field.GetValue(copy)]);
            }
        }
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    // A script's message, called by name; what it throws is logged and the frame goes on.
    internal static void Send(Component target, string message, params object[] args)
    {
        try
        {
            target.GetType().GetMethod(message, Members)?.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.Log($"{target.GetType().Name}.{message}: {e.InnerException.Message}");
        }
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    internal bool destroyed;
    internal readonly List<Component> components = new List<Component>();

    // A prefab takes no part in the scene.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        AddComponent<Transform>();
        if (!prefab)
        {
            Engine.objects.Add(this);
        }
    }

    internal override bool Gone => destroyed;
    /// <summary>
    /// A destroyed object still gives its transform and components here, where Unity throws
    /// MissingReferenceException.
    /// </summary>
    public Transform transform => (Transform)components[0];
    /// <summary>
    /// Only the flag changes, and no OnEnable or OnDisable is sent, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    /// <summary>
    /// With no tag manager, an unknown tag gives null here, where Unity throws for a tag that isn't
    /// defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);

    public T AddComponent<T>() where T : Component, new()
    {
        // Awake is never sent here, while Unity calls it on AddComponent.
        var component = new T { gameObject = this, name = name };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    internal override bool Gone => gameObject.destroyed;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;

    internal virtual void Tick()
    {
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localScale = new Vector3(1f, 1f);
    public Vector3 up => rotation * Vector3.up;
    public void Translate(Vector3 translation) => position = position + rotation * translation;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Advance(new Engine.Routine(this, routine));
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1f;
}

// The host's side. Frame runs one frame: coroutines, Start, agents, triggers, Update, then what was destroyed goes
// and the scene that LoadScene asked for is built by build.
public static class Engine
{
    internal record Routine(MonoBehaviour owner, IEnumerator body)
    {
        public float wait;
    }

    public static readonly List<GameObject> objects = new List<GameObject>();
    public static Action<int> build;
    internal static readonly List<Routine> routines = new List<Routine>();
    internal static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
    internal static int scene = -1;
    internal static float now;
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    internal static IEnumerable<GameObject> Live() => objects.ToArray().Where(o => o.activeSelf);

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        now += Time.deltaTime;
        // Coroutines resume before Start and Update here; Unity resumes them after Update.
        foreach (var running in routines.ToArray())
        {
            running.wait -= Time.deltaTime;
            if (running.owner.Gone || running.wait < 1e-4f)
            {
                routines.Remove(running);
                Advance(running);
            }
        }
        Broadcast("Start", true);
        Array.ForEach(Live().SelectMany(o => o.components).ToArray(), component => component.Tick());
        Triggers();
        Broadcast("Update", false);
        foreach (var obj in doomed.Keys.Where(o => doomed[o] <= now + 1e-4f).ToArray())
        {
            doomed.Remove(obj);
            obj.destroyed = true;
            objects.Remove(obj);
        }
        Input.down.Clear();
        if (scene >= 0)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            int index = scene;
            scene = -1;
            build(index);
        }
    }

    // A coroutine goes on to its next yield, and waits there while its object lives.
    internal static void Advance(Routine running)
    {
        try
        {
            // Only destruction stops a coroutine here; Unity also stops one when its object is
            // deactivated.
            if (!running.owner.Gone && running.body.MoveNext())
            {
                running.wait = (running.body.Current as WaitForSeconds)?.seconds ?? 0f;
                routines.Add(running);
            }
        }
        catch (Exception e)
        {
            Debug.Log($"{running.owner.GetType().Name}: {e.Message}");
        }
    }

    // Start goes once to each behaviour that has not started, Update to those that have.
    static void Broadcast(string message, bool starting)
    {
        foreach (var behaviour in Live().SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            if (behaviour.enabled && behaviour.started != starting)
            {
                behaviour.started = true;
                Object.Send(behaviour, message);
            }
        }
    }

    // When two colliders start to overlap, OnTriggerEnter2D reaches the scripts of each.
    static void Triggers()
    {
        // Any two overlapping colliders trigger here, without Unity's need for a Rigidbody2D and
        // an isTrigger collider, and no exit or stay message is sent.
        var colliders = Live().SelectMany(o => o.GetComponents<Collider2D>()).ToArray();
        var overlapping = colliders.SelectMany((a, i) => colliders.Skip(i + 1)
            .Where(b => (a.transform.position - b.transform.position).magnitude < a.radius + b.radius).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in overlapping.Except(touching).ToArray())
        {
            Array.ForEach(a.GetComponents<MonoBehaviour>(), script => Object.Send(script, "OnTriggerEnter2D", b));
            Array.ForEach(b.GetComponents<MonoBehaviour>(), script => Object.Send(script, "OnTriggerEnter2D", a));
        }
        touching = overlapping;
    }
}
