using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and drives them through the host's calls; the engine is one per process,
/// so the game's static state (events, on-screen texts, the open dialog) is cleared before each test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> log = new List<string>();

    protected SceneTest()
    {
        foreach (FieldInfo f in typeof(EventDispatcher).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        typeof(GameGui).GetField("dialog", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        GameGui.strings.Clear();
        GameGui.stringTimes.Clear();
        for (KeyCode key = KeyCode.None; key <= KeyCode.F12; key++) Input.SetKey(key, false);
        Input.mousePosition = Vector3.zero;
        Engine.Output = log.Add;
        Scenes.Register();
    }

    public void Dispose() { Engine.Output = Console.WriteLine; }

    protected void LoadMain() { Host.Load("main"); }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    protected static Player Player { get { return Get<Player>("Player"); } }

    protected static string Screen { get { return string.Join("\n", GUI.Drawn); } }

    protected bool Logged(string line) { return log.Contains(line); }

    /// <summary>Runs frames until the condition holds or the time is up; says whether it held.</summary>
    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.02f) Host.Wait(0.02f);
        return condition();
    }

    /// <summary>Points at the object, which must show, and right-clicks it.</summary>
    protected static void Pick(string name)
    {
        Assert.True(Host.Point(name), "nothing shows " + name);
        Host.Press(KeyCode.Mouse1);
    }
}
