// Stand-in for UnityEngine.Input (Unity engine): mouse/key state fed by the host between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324 }

    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly int[] downFrame = { -1, -1, -1 }, upFrame = { -1, -1, -1 };
        static readonly Dictionary<KeyCode, int> keyFrame = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; set; }

        // Stand-in only: the host presses/releases a mouse button or a key; Down/Up hold during the next frame.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (held[button] == pressed) return;
            held[button] = pressed;
            (pressed ? downFrame : upFrame)[button] = Time.frameCount + 1;
        }
        public static void PressKey(KeyCode key) { keyFrame[key] = Time.frameCount + 1; }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => downFrame[button] == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => upFrame[button] == Time.frameCount;
        public static bool GetKeyDown(KeyCode key) => keyFrame.TryGetValue(key, out int f) && f == Time.frameCount;
        public static int touchCount => 0;
    }
}
