using UnityEngine;
using UnityEngine.UI;

namespace GameLogic
{
    /// <summary>
    /// A UI text field; Changed is set when its text differs from the text seen at the last
    /// OnUpdate.
    /// </summary>
    public class InputFieldGui : GameObjectGui
    {
        protected readonly InputField InputField;
        private string LastText;

        public InputFieldGui(GameObject gameObject) : base(gameObject)
        {
            InputField = GetOrAddComponent<InputField>();
            LastText = InputField.text;
        }

        public string Text
        {
            get
            {
                return InputField.text;
            }
        }

        public bool Changed { get; private set; }

        /// <summary>
        /// The text of the child "Placeholder", shown while the field is empty.
        /// </summary>
        public void SetDefaultText(string text)
        {
            new TextGui(GetChild("Placeholder")).SetText(text);
        }

        public void OnUpdate()
        {
            if (InputField.text != LastText)
            {
                LastText = InputField.text;
                Changed = true;
            }
        }

        public void ResetChanged()
        {
            Changed = false;
        }

        public void SetFocus(string text)
        {
            InputField.text = text;
            InputField.ActivateInputField();
        }
    }
}
