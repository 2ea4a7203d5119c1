/*
 * A message dialog instantiated from the Gui/MessagePanelGui asset. Create builds it and parents
 * it to the given canvas, and SetText fills its caption. The OK button hides the dialog and then
 * runs the optional close action set through SetOnCloseAction. The dialog is visible from the
 * moment it is created.
 */
using System;
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic
{
    public class MessagePanelGui : WindowPanelGui
    {
        public enum PanelSize
        {
            Small,
            Big
        }

        private readonly GameObjectGui MainPanel;
        private readonly AnimButtonGui OkButton;
        private readonly TextGui Caption;

        private Action OnClose;

        private MessagePanelGui(PanelSize panelSize, GameObject gameObject) : base(gameObject)
        {
            MainPanel = new GameObjectGui(GetChild("MainPanel"));

            OkButton = new AnimButtonGui(MainPanel.GetChild("OkButton"));
            Caption = new TextGui(MainPanel.GetChild("Caption"));
            OkButton.SetClickAction(OnOkClick, SoundType.ButtonClick);

            // Small is 1100 by 750 and Big is 1700 by 1100, in virtual screen units.
            switch (panelSize)
            {
                case PanelSize.Small:
                    MainPanel.SetSize(new XVectorDelta2<VirtualScreenSpace>(1100.0f, 750.0f));
                    break;
                case PanelSize.Big:
                    MainPanel.SetSize(new XVectorDelta2<VirtualScreenSpace>(1700.0f, 1100.0f));
                    break;
            }

            SetVisible(true);
            // A zero-length update runs once at creation, so the base window and OK button process
            // their state before the owner's first update call.
            OnUpdate(0.0f);
        }

        public void SetText(string text)
        {
            Caption.SetText(text);
        }

        /// <summary>
        /// Hides first, then calls OnClose if one was set; with none set, OK only hides the dialog.
        /// </summary>
        private void OnOkClick()
        {
            SetVisible(false);

            if (OnClose != null)
            {
                OnClose();
            }
        }

        public static MessagePanelGui Create(PanelSize panelSize, GameObject canvas)
        {
            var gameObject = RenderHelper.CreateGameObject("Gui/MessagePanelGui");
            var messageGui = new MessagePanelGui(panelSize, gameObject);
            // Parenting to the canvas happens after construction, once the dialog is already set
            // to visible and sized.
            messageGui.SetParent(canvas);
            return messageGui;
        }

        public override void OnUpdate(float elpase)
        {
            base.OnUpdate(elpase);

            OkButton.OnUpdate(elpase);
        }

        public void SetOnCloseAction(Action onClose)
        {
            OnClose = onClose;
        }
    }
}
