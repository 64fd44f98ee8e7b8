// Plain stand-in for the Unity engine, not the engine: the immediate-mode GUI records what is drawn
// and clicks the buttons the host names; Input answers from the host's key and axis table; Screen and
// Application.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Input.GetAxis answers "Horizontal" only from the D and A keys and "Vertical" only from W and
    /// S, as -1, 0 or 1 at once, with no smoothing. Unity's default input settings also map the
    /// arrow keys and joysticks and ease the value toward its target.
    /// </summary>
    public enum KeyCode { None, A, D, E, F, H, J, Q, R, S, W, Space, LeftShift, Escape, Mouse0, Mouse1, F1, F2, F3, F4, F5, F6, F12 }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>The host presses or releases a key (or mouse button) before the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        /// <summary>The host holds an axis such as "Mouse X" at a value.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static float GetAxis(string name)
        {
            if (name == "Horizontal") return Pressed(KeyCode.D) - Pressed(KeyCode.A);
            if (name == "Vertical") return Pressed(KeyCode.W) - Pressed(KeyCode.S);
            float value;
            // A name the host never set gives 0 here, whereas Unity throws an ArgumentException
            // for an axis that is not set up.
            return axes.TryGetValue(name, out value) ? value : 0;
        }

        /// <summary>
        /// This is the same value as GetAxis, while Unity's GetAxisRaw skips the smoothing that
        /// GetAxis applies.
        /// </summary>
        public static float GetAxisRaw(string name) { return GetAxis(name); }

        private static float Pressed(KeyCode key) { return held.Contains(key) ? 1 : 0; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1024 by 768, unlike Unity, which reports the actual window or
        /// screen size.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static bool showCursor { get; set; } = true;
    }

    public static class Application
    {
        public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Data"); } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static void Quit() { Engine.QuitRequested = true; }

        /// <summary>Nothing is rendered, so the shot is a blank image of the screen's size.</summary>
        public static void CaptureScreenshot(string path)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
    }

    public class GUISkin : Object
    {
        private readonly GUIStyle boxStyle = new GUIStyle();
        private readonly GUIStyle buttonStyle = new GUIStyle();
        private readonly GUIStyle labelStyle = new GUIStyle();

        public GUIStyle box { get { return boxStyle; } }
        public GUIStyle button { get { return buttonStyle; } }
        public GUIStyle label { get { return labelStyle; } }
    }

    public sealed class GUILayoutOption { }

    /// <summary>The GUI event being handled; OnGUI runs once a frame here, as the repaint.</summary>
    public sealed class Event
    {
        public static Event current { get; } = new Event();
        /// <summary>
        /// The type is always Repaint here. Unity calls OnGUI several times a frame, with Layout
        /// and input events besides Repaint.
        /// </summary>
        public EventType type { get { return EventType.Repaint; } }
    }

    public enum EventType { Repaint }

    public static class GUI
    {
        private static readonly GUISkin defaultSkin = new GUISkin();
        private static GUISkin currentSkin = defaultSkin;
        private static List<string> drawing = new List<string>();
        private static string pendingClick;

        /// <summary>What OnGUI drew in the last frame, in order: labels as text, buttons as [text].</summary>
        public static IReadOnlyList<string> Drawn { get; private set; } = new List<string>();

        /// <summary>The host asks to click the button with exactly this text in the next frame.</summary>
        public static void Click(string text) { pendingClick = text; }

        public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }

        internal static void BeginFrame() { drawing = new List<string>(); }

        internal static void EndFrame()
        {
            Drawn = drawing;
            pendingClick = null;
        }

        internal static void Record(string text)
        {
            if (!string.IsNullOrEmpty(text)) drawing.Add(text);
        }

        internal static bool Button(string text)
        {
            Record("[" + text + "]");
            if (pendingClick == null || pendingClick != text) return false;
            pendingClick = null;
            return true;
        }

        public static void Label(Rect position, string text) { Record(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Record(text); }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GUI.Record(text); }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record(text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(text); }
        public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float height) { return new GUILayoutOption(); }
    }
}
