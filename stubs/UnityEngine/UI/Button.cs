// Stand-in for the engine: a UI button. The engine's event system presses it; here the host or a
// test calls onClick.Invoke().
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable { get; set; } = true;

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        /// <summary>
        /// A copy of the object gets its own click event, with no listeners.
        /// </summary>
        internal override Component CloneComponent()
        {
            var copy = (Button)base.CloneComponent();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }
}
