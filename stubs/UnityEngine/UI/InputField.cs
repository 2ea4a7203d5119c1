// Stand-in for the engine: a UI text field; the host or a test types by setting text.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;

        /// <summary>
        /// Gives the field the keyboard focus; there is no keyboard here.
        /// </summary>
        public void ActivateInputField()
        {
        }
    }
}
