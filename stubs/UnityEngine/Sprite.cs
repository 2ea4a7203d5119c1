// Stand-in for the engine: a sprite asset and the renderer that shows one.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }

        /// <summary>
        /// Its area of its texture, in texture pixels; 1x1 for the placeholder sprites.
        /// </summary>
        public Rect rect { get; internal set; } = new Rect(0f, 0f, 1f, 1f);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        /// <summary>
        /// The drawn size in local units, for tiled and sliced sprites.
        /// </summary>
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }
}
