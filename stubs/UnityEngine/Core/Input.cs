// Stand-in for UnityEngine.Input (Unity engine): mouse state fed by the host between frames.
namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly int[] downFrame = { -1, -1, -1 };

        // Stand-in only: the host presses/releases a mouse button; Down holds during the next frame.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (held[button] == pressed) return;
            held[button] = pressed;
            if (pressed) downFrame[button] = Time.frameCount + 1;
        }

        public static bool GetMouseButtonDown(int button) => downFrame[button] == Time.frameCount;
    }
}
