// The host's part: starts the game at its main menu, reads one command a line from standard input,
// steps the engine stand-in's frames and prints what the GUI drew when it changes and each log line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Host.Start();
        Console.WriteLine(Host.Screen());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string error = Host.Run(line);
            if (error != null) Console.WriteLine(error);
            if (Host.Quit) break;
            string screen = Host.Screen();
            if (screen != null) Console.WriteLine(screen);
        }
        return 0;
    }
}

/// <summary>The commands of DESIGN.md, callable by the tests as the example calls them.</summary>
public static class Host
{
    private static string printed;

    public static bool Quit { get; private set; }

    public static void Start()
    {
        Scenes.Register();
        Load("menu");
    }

    /// <summary>Loads a scene as the first load does and runs its first frame.</summary>
    public static void Load(string scene)
    {
        Quit = false;
        Engine.QuitRequested = false;
        printed = null;
        Engine.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>What the GUI drew, when it differs from what was printed last; else null.</summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder("--- screen ---");
        foreach (string item in GUI.Drawn) text.Append('\n').Append(item);
        string now = text.ToString();
        if (now == printed) return null;
        printed = now;
        return now;
    }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Step();
        Input.SetKey(key, false);
        Engine.Step();
    }

    /// <summary>Holds the keys together (the command joins them with '+', e.g. LeftShift+W).</summary>
    public static void Hold(float seconds, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys) Input.SetKey(key, true);
        Engine.Run(seconds);
        foreach (KeyCode key in keys) Input.SetKey(key, false);
        Engine.Step();
    }

    /// <summary>Holds keys and axes together, e.g. "Mouse1", "Mouse X=1" for hold Mouse1+Mouse X=1 0.2.</summary>
    private static void HoldAll(string[] parts, float seconds)
    {
        List<string> axes = new List<string>();
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string part in parts)
        {
            string[] axis = part.Split('=');
            if (axis.Length == 2)
            {
                Input.SetAxis(axis[0], Number(axis[1]));
                axes.Add(axis[0]);
            }
            else
                keys.Add(Key(part));
        }
        Hold(seconds, keys.ToArray());
        foreach (string axis in axes) Input.SetAxis(axis, 0);
    }

    public static void Click(string text)
    {
        GUI.Click(text);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>
    /// Puts the mouse over the object named NAME where the game's own pick under the mouse
    /// (InteractiveChecker.RaycastMouse) finds it or one of its children.
    /// </summary>
    public static bool Point(string name)
    {
        InteractiveChecker checker = UnityEngine.Object.FindObjectOfType<InteractiveChecker>();
        if (checker == null) return false;
        Vector3 before = Input.mousePosition;
        Transform[] transforms = UnityEngine.Object.FindObjectsOfType<Transform>();
        foreach (Camera camera in Camera.allCameras)
            foreach (Transform t in transforms)
            {
                if (t.name != name) continue;
                Vector3 p = camera.WorldToScreenPoint(t.position);
                if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > UnityEngine.Screen.width || p.y > UnityEngine.Screen.height) continue;
                Input.mousePosition = new Vector3(p.x, p.y, 0);
                if (!Picks(checker, t)) continue;
                Engine.Step();
                return true;
            }
        Input.mousePosition = before;
        return false;
    }

    private static readonly MethodInfo raycastMouse = typeof(InteractiveChecker).GetMethod("RaycastMouse", BindingFlags.Instance | BindingFlags.NonPublic);

    private static bool Picks(InteractiveChecker checker, Transform target)
    {
        object[] args = { null };
        return (bool)raycastMouse.Invoke(checker, args) && ((RaycastHit)args[0]).collider.transform.IsChildOf(target);
    }

    public static void Axis(string name, float value, float seconds)
    {
        Input.SetAxis(name, value);
        Engine.Run(seconds);
        Input.SetAxis(name, 0);
    }

    public static bool Move(string name, Vector3 position)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) return false;
        go.transform.position = position;
        return true;
    }

    /// <summary>The object's pose and, per component, its public and serialized simple values.</summary>
    public static string Look(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) return null;
        Transform t = go.transform;
        StringBuilder text = new StringBuilder();
        text.AppendFormat("{0}: position {1} rotation {2} scale {3} parent {4} active {5}", go.name, t.position, t.eulerAngles, t.localScale,
            t.parent == null ? "none" : t.parent.name, go.activeInHierarchy);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            text.Append("\n  ").Append(c.GetType().Name).Append(':');
            for (Type type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Simple(f.FieldType))
                        text.Append(' ').Append(f.Name).Append('=').Append(Format(f.GetValue(c)));
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (p.GetIndexParameters().Length == 0 && p.CanRead && Simple(p.PropertyType))
                        text.Append(' ').Append(p.Name).Append('=').Append(Format(p.GetValue(c)));
            }
            if (c is Renderer renderer) text.Append(" shader=").Append(renderer.sharedMaterial?.shader?.name ?? "none");
            Mesh mesh = c is SkinnedMeshRenderer skinned ? skinned.sharedMesh : c is MeshFilter filter ? filter.mesh : null;
            if (mesh != null) text.Append(" mesh=").Append(mesh.name);
        }
        return text.ToString();
    }

    private static bool Simple(Type type)
    {
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector3) || type == typeof(Vector2);
    }

    private static string Format(object value)
    {
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs one command line; returns a message for a command it can't run, else null.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(Number(words[1]));
                    return null;
                case "press":
                    Press(Key(words[1]));
                    return null;
                case "hold":
                    HoldAll(rest.Substring(0, rest.LastIndexOf(' ')).Split('+'), Number(words[words.Length - 1]));
                    return null;
                case "click":
                    Click(rest);
                    return null;
                case "point":
                    return Point(rest) ? null : "nothing shows " + rest;
                case "axis":
                    Axis(string.Join(" ", words, 1, words.Length - 3), Number(words[words.Length - 2]), Number(words[words.Length - 1]));
                    return null;
                case "move":
                    return Move(words[1], new Vector3(Number(words[2]), Number(words[3]), Number(words[4]))) ? null : "no object " + words[1];
                case "look":
                    return Look(rest) ?? "no object " + rest;
                case "quit":
                    Quit = true;
                    return null;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return "bad command: " + line;
        }
        return "unknown command: " + words[0];
    }

    private static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    private static KeyCode Key(string word) { return (KeyCode)Enum.Parse(typeof(KeyCode), word); }
}
