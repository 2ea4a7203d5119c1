// Stand-in for the engine: a UI text.
using System.Linq;

namespace UnityEngine.UI
{
    /// <summary>
    /// Nothing is drawn; the preferred size is estimated at half the font size a character and the
    /// font size a line.
    /// </summary>
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;

        public Color color { get; set; } = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);

        public Font font { get; set; }

        public int fontSize { get; set; } = 14;

        public FontStyle fontStyle { get; set; }

        public float preferredWidth => Lines.Max(line => line.Length) * fontSize * 0.5f;

        public float preferredHeight => string.IsNullOrEmpty(text) ? 0f : Lines.Length * fontSize;

        private string[] Lines => (text ?? string.Empty).Split('\n');
    }
}
