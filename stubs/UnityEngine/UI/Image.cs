// Stand-in for the engine: a UI image.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public float fillAmount { get; set; } = 1f;
    }
}
