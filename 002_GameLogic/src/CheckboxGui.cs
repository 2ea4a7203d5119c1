/*
 * Turns a radio button into a toggle: each click flips its selected state, shows the new state,
 * then passes the new value to the listener given in SetListener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using DataBaseLib;

namespace GameLogic
{
    public class CheckboxGui : RadioButtonGui
    {
        private Action<bool> OnChangeValue;

        public CheckboxGui(GameObject gameObject, string text) : base(gameObject, text)
        {
            SetClickAction(OnClick, SoundType.ItButtonClick);
        }

        public void SetListener(Action<bool> onChangeValue)
        {
            OnChangeValue = onChangeValue;
        }

        private void OnClick()
        {
            bool newValue = !Selected;

            SetSelected(newValue);
            OnChangeValue(newValue);
        }
    }
}
