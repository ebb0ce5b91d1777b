// Stand-in for UnityEngine.Input (the legacy input manager) and KeyCode: reads what the host pressed for the coming frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Key codes with Unity's numbers.</summary>
    public enum KeyCode
    {
        Escape = 27,
        Mouse0 = 323,
    }

    /// <summary>
    /// Keys and mouse buttons are down for the frame after the host's press only (cleared when
    /// that frame ends). The pointer position is shared with the Input System's Mouse.current.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        private static Vector2 s_mouse;

        static Input()
        {
            Engine.FrameEnded += s_down.Clear;
            Engine.Resetting += () => { s_down.Clear(); s_mouse = Vector2.zero; };
        }

        /// <summary>Pointer position in screen pixels (z is 0).</summary>
        public static Vector3 mousePosition => s_mouse;

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        /// <summary>0 left, 1 right, 2 middle.</summary>
        public static bool GetMouseButtonDown(int button) => button >= 0 && button <= 6 && s_down.Contains(KeyCode.Mouse0 + button);

        /// <summary>Host hook: the key is down during the coming frame only.</summary>
        public static void PressKey(KeyCode key) => s_down.Add(key);

        /// <summary>Host hook: the mouse button (0 left, 1 right, 2 middle) is down during the coming frame only.</summary>
        public static void ClickMouse(int button) => s_down.Add(KeyCode.Mouse0 + button);

        /// <summary>Host hook: moves the pointer (screen pixels); Input.mousePosition and Mouse.current.position read it.</summary>
        public static void SetMousePosition(Vector2 position) => s_mouse = position;
    }
}
