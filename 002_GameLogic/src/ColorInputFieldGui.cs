using System.Globalization;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// A text field holding one colour channel, 0 to 1; text that is not a number reads as 0.
    /// </summary>
    public class ColorInputFieldGui : InputFieldGui
    {
        public ColorInputFieldGui(GameObject gameObject) : base(gameObject)
        {
        }

        public float GetValue()
        {
            float value;
            return float.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public void SetValue(float value)
        {
            InputField.text = value.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }
}
