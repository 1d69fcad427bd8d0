// Stand-in for the game engine's (UnityEngine) Input: no key down; the device's one finger, as the mouse emulates it
// (button 0 at the finger's point, a touch while it is down). host/ or a test puts the finger down at a screen point,
// moves it and lifts it (Touch, Release); the engine takes the change at the next frame's start, so a button's down
// and up each hold for that one frame, as the engine's input does.
namespace UnityEngine
{
    public static class Input
    {
        static bool s_Held, s_Down, s_Up, s_NextHeld;
        static Vector3 s_Position, s_NextPosition;

        /// <summary>The finger down (or moved, if down) at a screen point, from the next frame.</summary>
        public static void Touch(Vector3 screenPoint) { lock (PlayerLoop.Gate) { s_NextHeld = true; s_NextPosition = screenPoint; } }
        /// <summary>The finger lifted where it is, from the next frame.</summary>
        public static void Release() { lock (PlayerLoop.Gate) s_NextHeld = false; }

        // A frame's start: the finger's state of this frame.
        internal static void NextFrame()
        {
            s_Down = s_NextHeld && !s_Held;
            s_Up = !s_NextHeld && s_Held;
            s_Held = s_NextHeld;
            s_Position = s_NextPosition;
        }

        public static Vector3 mousePosition => s_Position;
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static int touchCount => s_Held || s_Up ? 1 : 0;
        public static Touch GetTouch(int index) => index < touchCount ? new Touch { position = s_Position } : throw new System.ArgumentException("Index out of bounds.");
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetMouseButton(int button) => button == 0 && s_Held;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;
        public static float GetAxis(string name) => 0f;
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
