// Stand-in for the Unity engine: only what src/, the example and the tests call, with a frame loop of its own (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine;

public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class Object
{
    internal bool destroyed;

    public static implicit operator bool(Object o)
    {
        return o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
    }

    /// <summary>
    /// Marks the object destroyed at once, so it tests false in the same frame; Unity delays
    /// destruction until after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj) { obj.destroyed = true; }

    /// <summary>
    /// Casts to Component, so passing a GameObject throws here, while Unity also accepts a
    /// GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) { ((Component)target).gameObject.kept = true; }
}

public class GameObject : Object
{
    public readonly string name;
    internal bool kept;

    public GameObject(string name) { this.name = name; }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
        return component;
    }

    /// <summary>
    /// Only logs; unlike in Unity, the object's behaviours keep getting Update and their
    /// coroutines.
    /// </summary>
    public void SetActive(bool value) { Debug.Log(name + (value ? " shown" : " hidden")); }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class MonoBehaviour : Component
{
    internal bool started;
    readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>(); // each coroutine and the game time it wakes at

    public void StartCoroutine(IEnumerator routine) { Engine.Safe(() => Resume(routine)); }

    void Resume(IEnumerator routine)
    {
        routines.Remove(routine);
        if (routine.MoveNext()) routines[routine] = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Engine.Step);
    }

    internal void RunRoutines()
    {
        foreach (KeyValuePair<IEnumerator, float> routine in new List<KeyValuePair<IEnumerator, float>>(routines))
            if (this && routine.Value <= Engine.time + Engine.Step / 2) StartCoroutine(routine.Key);
    }

    public void Invoke(string methodName, float time) { StartCoroutine(Delay(methodName, time)); }

    IEnumerator Delay(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Engine.Send(this, methodName);
    }

    public static void print(object message) { Debug.Log(message); }
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, string> prefs = new Dictionary<string, string>(); // in memory only

    public static string GetString(string key) { return prefs.TryGetValue(key, out string value) ? value : ""; }
    public static void SetString(string key, string value) { prefs[key] = value; }
    public static void DeleteAll() { prefs.Clear(); }
}

public class AsyncOperation
{
    internal int scene, steps;
    public float progress { get; internal set; }
    public bool allowSceneActivation;
}

public static class Engine
{
    public const float Step = 0.1f;
    public static string[] buildScenes = new string[0];
    public static Action SceneLoaded;
    internal static float time;
    static int frame;
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

    public static void Run(float seconds)
    {
        for (int n = (int)Math.Round(seconds / Step); n > 0; n--) Frame();
    }

    public static void Frame()
    {
        time = ++frame * Step;
        foreach (AsyncOperation load in loads.ToArray())
            if (load.progress < 0.9f) load.progress = Math.Min(++load.steps / 10f, 0.9f); // holds at 0.9 until activation is allowed
            else if (load.allowSceneActivation) { loads.Remove(load); load.progress = 1; LoadScene(load.scene); }
        behaviours.RemoveAll(b => !b);
        MonoBehaviour[] all = behaviours.ToArray();
        // Awake runs on the first frame after AddComponent, not inside AddComponent as in Unity.
        foreach (MonoBehaviour b in all) if (!b.started) Send(b, "Awake");
        foreach (MonoBehaviour b in all) if (!b.started) { b.started = true; Send(b, "Start"); }
        foreach (MonoBehaviour b in all) Send(b, "Update");
        foreach (MonoBehaviour b in all) b.RunRoutines();
    }

    static void LoadScene(int index)
    {
        // Only objects that carry a MonoBehaviour are destroyed, while Unity destroys every object
        // of the old scene that is not kept.
        foreach (MonoBehaviour b in behaviours) if (!b.gameObject.kept) Object.Destroy(b.gameObject);
        string name = Path.GetFileNameWithoutExtension(buildScenes[index]);
        Debug.Log("Loaded scene " + name);
        SceneLoaded?.Invoke();
    }

    public static void Reset()
    {
        behaviours.Clear();
        loads.Clear();
    }

    internal static void Send(MonoBehaviour b, string method)
    {
        MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (b && m != null) Safe(() => m.Invoke(b, null));
    }

    public static void Safe(Action action) // prints what a script throws and goes on, as Unity's player does
    {
        try { action(); }
        catch (Exception e) { Debug.LogError(e is TargetInvocationException ? e.InnerException : e); }
    }
}
