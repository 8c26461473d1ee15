// Stands in for the Unity engine: Input, KeyCode, Touch and Cursor, read from the stand-in-only InputState that tests set.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Tab = 9, Return = 13, Escape = 27, Space = 32, Slash = 47,
        A = 97, D = 100, E = 101, I = 105, L = 108, O = 111, P = 112, Q = 113, S = 115, W = 119, Y = 121,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => StandIn.InputState.MousePosition;
        public static int touchCount => StandIn.InputState.Touches.Count;
        public static Touch GetTouch(int index) => StandIn.InputState.Touches[index];
        public static bool GetKey(KeyCode key) => StandIn.InputState.KeysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => StandIn.InputState.KeysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => StandIn.InputState.KeysUp.Contains(key);
        public static bool GetMouseButton(int button) => StandIn.InputState.MouseHeld.Contains(button);
        public static bool GetMouseButtonDown(int button) => StandIn.InputState.MouseDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => StandIn.InputState.MouseUp.Contains(button);
        // Axes hold what the state was given; "Mouse ScrollWheel" falls back to the frame's scroll delta.
        public static float GetAxis(string axisName)
        {
            // An axis never set gives 0 here; Unity throws an ArgumentException for an axis name
            // not set up in the Input Manager.
            if (StandIn.InputState.Axes.TryGetValue(axisName, out float v)) return v;
            return axisName == "Mouse ScrollWheel" ? StandIn.InputState.ScrollDelta.y : 0f;
        }
    }

    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        /// <summary>
        /// Ignored here; Unity changes the cursor image.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>Stand-in-only input that tests set; Input reads it. EndFrame (called by the player loop at the end of
    /// each tick) clears what only lasts one frame: keys and buttons pressed/released and the scroll delta.</summary>
    public static class InputState
    {
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>(), KeysDown = new HashSet<KeyCode>(), KeysUp = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseHeld = new HashSet<int>(), MouseDown = new HashSet<int>(), MouseUp = new HashSet<int>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static Vector3 MousePosition;
        public static Vector2 ScrollDelta;

        public static void PressKey(KeyCode key) { if (KeysHeld.Add(key)) KeysDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { if (KeysHeld.Remove(key)) KeysUp.Add(key); }
        public static void PressMouse(int button) { if (MouseHeld.Add(button)) MouseDown.Add(button); }
        public static void ReleaseMouse(int button) { if (MouseHeld.Remove(button)) MouseUp.Add(button); }
        public static void SetAxis(string name, float value) => Axes[name] = value;

        public static void EndFrame()
        {
            KeysDown.Clear(); KeysUp.Clear(); MouseDown.Clear(); MouseUp.Clear();
            ScrollDelta = Vector2.zero;
        }

        public static void Reset()
        {
            EndFrame(); KeysHeld.Clear(); MouseHeld.Clear(); Axes.Clear(); Touches.Clear();
            MousePosition = Vector3.zero;
        }
    }
}
