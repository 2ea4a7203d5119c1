/*
 * Wraps a Unity Button. Each OnUpdate tests the mouse against the object's corner points to set
 * the hover flag that GetOver reports. When a drag listener is set, a left press over the button
 * and the later release become start and end drag calls. The interactable state is kept in a
 * VersionBool, so the Unity Button is written only when that value changes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// A UI button with its image and its child "Text". It is hovered while the mouse is over its
    /// rectangle, and tells its drag listener when the left button is pressed on it and released.
    /// </summary>
    public class ButtonGui : ClickableGui
    {
        private readonly Button Button;
        private readonly TextGui ButtonText;
        private IDragListener DragListener;
        private bool Drag;
        private bool MouseOver;

        /// <summary>
        /// Starts from the Button's own value, so a first SetInteractable with the same value
        /// counts as no change.
        /// </summary>
        protected VersionBool InteractableVersion;

        public ButtonGui(GameObject gameObject) : base(gameObject)
        {
            Button = GetOrAddComponent<Button>();
            InteractableVersion = new VersionBool(Button.interactable);
            // With no child named "Text", ButtonText stays null, and SetText and SetTextColor need
            // that child.
            GameObject text = gameObject.GetChildNullable("Text");
            if (text != null)
            {
                ButtonText = new TextGui(text);
            }
        }

        public bool Selected { get; private set; }

        protected bool Over
        {
            get
            {
                return GetOver();
            }
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);

            Vector3 mousePosition = Input.mousePosition;
            Vector3 coner1 = GetWorldConer1();
            Vector3 coner2 = GetWorldConer2();
            // An inactive button is never hovered; a point on an edge counts as inside.
            MouseOver = GameObject.activeInHierarchy &&
                        mousePosition.x >= coner1.x && mousePosition.x <= coner2.x &&
                        mousePosition.y >= coner1.y && mousePosition.y <= coner2.y;

            if (DragListener != null)
            {
                // A drag starts only on the frame the left button goes down over the button, and
                // it ends on any later frame the button is up, wherever the mouse is.
                if (!Drag && MouseOver && Input.GetMouseButtonDown(0))
                {
                    Drag = true;
                    DragListener.OnStartDrag();
                }
                else if (Drag && !Input.GetMouseButton(0))
                {
                    Drag = false;
                    DragListener.OnEndDrag();
                }
            }
        }

        public override bool GetOver()
        {
            return MouseOver;
        }

        public override bool GetInteractable()
        {
            return InteractableVersion.CurrnetValue;
        }

        public override void SetInteractable(bool interactable)
        {
            InteractableVersion.Set(interactable);
            if (InteractableVersion.Changed)
            {
                Button.interactable = interactable;
            }
        }

        protected override void AddListener(UnityAction action)
        {
            // Clearing first makes each SetClickAction replace the earlier action instead of
            // adding a second one.
            Button.onClick.RemoveAllListeners();
            Button.onClick.AddListener(action);
        }

        public virtual void SetSelected(bool selected)
        {
            Selected = selected;
        }

        public void SetText(string text)
        {
            ButtonText.SetText(text);
        }

        public void SetTextColor(Color color)
        {
            ButtonText.SetColor(color);
        }

        public void SetSprite(Sprite sprite)
        {
            GetOrAddComponent<Image>().sprite = sprite;
        }

        public void SetImageColor(Color color)
        {
            GetOrAddComponent<Image>().color = color;
        }

        public void SetDragListener(IDragListener dragListener)
        {
            DragListener = dragListener;
        }
    }
}
