// Stand-in for UnityEngine (the engine host): Input - one finger (touch and mouse button 0) and keys, fed by
// EngineHost.SetTouch / ClearTouch / PressKey; Touch, TouchPhase, KeyCode; Event.current for OnGUI key events.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static bool s_touching;
        static Touch s_touch;
        static Vector2 s_lastPos;
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_held = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static readonly List<KeyCode> s_pressed = new List<KeyCode>();

        // The phase given holds for the next frame; after it Began/Moved become Stationary and Ended/Canceled lift the finger.
        internal static void SetTouch(Vector2 pos, TouchPhase phase)
        {
            s_touch = new Touch
            {
                fingerId = 0, position = pos, phase = phase, tapCount = 1,
                deltaPosition = s_touching && phase != TouchPhase.Began ? pos - s_lastPos : Vector2.zero
            };
            s_touching = true;
            s_lastPos = pos;
        }

        internal static void ClearTouch() => s_touching = false;
        internal static void PressKey(KeyCode key) => s_pressed.Add(key);

        // Called by the host at the start of each frame: keys pressed since the last frame go down now,
        // keys that were down in the last frame come up now.
        internal static void BeginFrame()
        {
            s_up.Clear();
            foreach (var k in s_held) s_up.Add(k);
            s_held.Clear();
            s_down.Clear();
            foreach (var k in s_pressed) { s_down.Add(k); s_held.Add(k); }
            s_pressed.Clear();
        }

        // Called by the host at the end of each frame.
        internal static void EndFrame()
        {
            if (!s_touching) return;
            if (s_touch.phase == TouchPhase.Ended || s_touch.phase == TouchPhase.Canceled) s_touching = false;
            else { s_touch.phase = TouchPhase.Stationary; s_touch.deltaPosition = Vector2.zero; }
        }

        internal static void Reset()
        {
            s_touching = false; s_down.Clear(); s_held.Clear(); s_up.Clear(); s_pressed.Clear();
        }

        public static int touchCount => s_touching ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index != 0 || !s_touching) throw new System.ArgumentException("Index out of bounds.");
            return s_touch;
        }
        public static Vector3 mousePosition => s_lastPos;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_touching && s_touch.phase == TouchPhase.Began;
        public static bool GetMouseButton(int button) => button == 0 && s_touching && s_touch.phase != TouchPhase.Ended && s_touch.phase != TouchPhase.Canceled;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_touching && (s_touch.phase == TouchPhase.Ended || s_touch.phase == TouchPhase.Canceled);

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKey(KeyCode key) => s_held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
        public static bool anyKeyDown => s_down.Count > 0 || GetMouseButtonDown(0);

        internal static Event CurrentKeyEvent()
        {
            foreach (var k in s_down) return new Event { type = EventType.KeyDown, keyCode = k };
            return new Event { type = EventType.Repaint };
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    // The IMGUI event OnGUI reads (a key event in the frame a key went down).
    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323
    }
}
