// Stand-in for the engine: immediate-mode GUI that draws nothing, answers queued clicks and keeps
// the last frame's labels.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A control answers what the host or a test queued for it in this frame; the Queue methods
    /// are not engine API.
    /// </summary>
    public static class GUILayout
    {
        private static readonly Dictionary<string, int> QueuedButtons = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> ButtonsDrawn = new Dictionary<string, int>();
        private static readonly Dictionary<string, bool> QueuedToggles = new Dictionary<string, bool>();
        private static readonly Dictionary<string, string> QueuedTextFields = new Dictionary<string, string>();
        private static List<string> Labels = new List<string>();

        /// <summary>
        /// Not engine API: the labels drawn in the last frame, for the host or a test to read.
        /// </summary>
        public static IReadOnlyList<string> LastFrameLabels { get; private set; } = new List<string>();

        /// <summary>
        /// The Button with this text drawn index-th (from 0) in this frame returns true.
        /// </summary>
        public static void QueueButton(string text, int index = 0)
        {
            QueuedButtons[text] = index;
        }

        /// <summary>
        /// The next Toggle with this text in this frame returns value.
        /// </summary>
        public static void QueueToggle(string text, bool value)
        {
            QueuedToggles[text] = value;
        }

        /// <summary>
        /// The next TextField now showing text returns newText in this frame.
        /// </summary>
        public static void QueueTextField(string text, string newText)
        {
            QueuedTextFields[text] = newText;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Labels.Add(text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            ButtonsDrawn.TryGetValue(text, out int drawn);
            ButtonsDrawn[text] = drawn + 1;
            return QueuedButtons.TryGetValue(text, out int index) && index == drawn && QueuedButtons.Remove(text);
        }

        /// <summary>
        /// Gives the queued value, else the value passed in (an untouched toggle keeps its state).
        /// </summary>
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            return QueuedToggles.Remove(text, out bool queued) ? queued : value;
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return QueuedTextFields.Remove(text ?? string.Empty, out string queued) ? queued : text;
        }

        public static void Space(float pixels)
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static GUILayoutOption Width(float width) => new GUILayoutOption();

        public static GUILayoutOption Height(float height) => new GUILayoutOption();

        /// <summary>
        /// Answers not taken in a frame are dropped at its end.
        /// </summary>
        internal static void EndFrame()
        {
            QueuedButtons.Clear();
            ButtonsDrawn.Clear();
            QueuedToggles.Clear();
            QueuedTextFields.Clear();
            LastFrameLabels = Labels;
            Labels = new List<string>();
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }
}
