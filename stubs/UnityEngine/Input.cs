// Stand-in for the Unity engine (not Unity's code): mouse, touch and screen, as the host sets them between frames.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool held, wasHeld, setHeld;
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Length; } }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static Touch GetTouch(int index) { return touches[index]; }

        // The host's calls: where the mouse is and whether button 0 is held, and the touches of the next frame.
        public static void SetMouse(Vector3 position, bool buttonHeld)
        {
            mousePosition = position;
            setHeld = buttonHeld;
        }

        public static void SetTouches(params Touch[] frameTouches) { touches = frameTouches; }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = setHeld;
        }

        internal static void EndFrame() { touches = new Touch[0]; }

        internal static void Reset()
        {
            held = wasHeld = setHeld = false;
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }

        static Screen() { Reset(); }

        internal static void Reset()
        {
            width = 1024;
            height = 768;
            dpi = 96f;
        }
    }
}
