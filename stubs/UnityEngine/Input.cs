// Stand-in for the engine: mouse and keyboard state, which the host or a test sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly bool[] MouseHeld = new bool[3];
        private static readonly bool[] MouseHeldLastFrame = new bool[3];
        private static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> KeysHeldLastFrame = new HashSet<KeyCode>();

        /// <summary>
        /// In pixels from the bottom left of the screen.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// Button 0 is the left one, 1 the right one, 2 the middle one.
        /// </summary>
        public static void SetMouseButton(int button, bool held)
        {
            MouseHeld[button] = held;
        }

        public static bool GetMouseButton(int button) => MouseHeld[button];

        /// <summary>
        /// True in the frame the button went down.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => MouseHeld[button] && !MouseHeldLastFrame[button];

        /// <summary>
        /// Not engine API: the host or a test holds or releases a key.
        /// </summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                KeysHeld.Add(key);
            }
            else
            {
                KeysHeld.Remove(key);
            }
        }

        public static bool GetKey(KeyCode key) => KeysHeld.Contains(key);

        /// <summary>
        /// True in the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => KeysHeld.Contains(key) && !KeysHeldLastFrame.Contains(key);

        internal static void EndFrame()
        {
            MouseHeld.CopyTo(MouseHeldLastFrame, 0);
            KeysHeldLastFrame.Clear();
            KeysHeldLastFrame.UnionWith(KeysHeld);
        }
    }
}
