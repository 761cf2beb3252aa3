// Stand-in for the Unity engine's input, cursor, time, log and attributes. The host sets the held
// keys, named buttons, named axes and the mouse position before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only five key codes exist here, unlike Unity's full enum; GetMouseButtonDown reads Mouse0 +
    /// button from the held keys.
    /// </summary>
    public enum KeyCode { None = 0, Tab = 9, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        static readonly HashSet<string> lastButtons = new HashSet<string>();

        /// <summary>Nothing is held and the mouse is at the screen's centre.</summary>
        static Input() => Clear();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName) && !lastButtons.Contains(buttonName);

        internal static void EndFrame()
        {
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            lastButtons.Clear();
            lastButtons.UnionWith(buttons);
        }

        internal static void Clear()
        {
            keys.Clear();
            buttons.Clear();
            axes.Clear();
            EndFrame();
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Fixed here: never the editor, always playing.
        /// </summary>
        public static bool isEditor => false;
        public static bool isPlaying => true;
    }

    public class SerializeField : System.Attribute { }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
