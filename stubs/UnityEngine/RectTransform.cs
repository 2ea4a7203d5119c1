// Stand-in for the engine: the transform of a UI element, which also has a size.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        internal RectTransform()
        {
        }

        /// <summary>
        /// The size relative to the anchors; with the anchors together it is the size itself.
        /// </summary>
        public Vector2 sizeDelta { get; set; }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 delta = sizeDelta;
            if (axis == Axis.Horizontal)
            {
                delta.x = size;
            }
            else
            {
                delta.y = size;
            }
            sizeDelta = delta;
        }
    }
}
