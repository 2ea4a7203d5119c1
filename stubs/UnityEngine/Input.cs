// Stand-in for the engine: mouse state, which the host or a test sets.

namespace UnityEngine
{
    public static class Input
    {
        private static readonly bool[] MouseHeld = new bool[3];
        private static readonly bool[] MouseHeldLastFrame = new bool[3];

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

        internal static void EndFrame()
        {
            MouseHeld.CopyTo(MouseHeldLastFrame, 0);
        }
    }
}
