/*
 * Confirmation dialog built from a prefab, with a caption and OK and Cancel tooltip buttons.
 * Either button hides the panel first and then calls the matching callback from SetListener, and
 * the Cancel callback runs only when one is set. The owner keeps calling OnUpdate so that the base
 * panel and both buttons advance with elapsed time.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using Utils;
using UnityEngine.Events;
using DataBaseLib;

namespace GameLogic
{
    public class DialoguePanelGui : WindowPanelGui
    {
        private readonly GameObjectGui MainPanel;
        private readonly TooltipAnimButtonGui OkButton;
        private readonly TooltipAnimButtonGui CancelButton;
        private readonly TextGui Caption;

        private Action OnOk;
        private Action OnCancel;

        private DialoguePanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject)
        {
            MainPanel = new GameObjectGui(GetChild("MainPanel"));
            OkButton = new TooltipAnimButtonGui(LocalizedTextType.Button_Ok_Tooltip, stateMachine, MainPanel.GetChild("OkButton"));
            CancelButton = new TooltipAnimButtonGui(LocalizedTextType.Button_Cancel_Tooltip, stateMachine, MainPanel.GetChild("CancelButton"));
            Caption = new TextGui(MainPanel.GetChild("Caption"));
         
            OkButton.SetClickAction(OnOkClick, SoundType.ItButtonClick);
            CancelButton.SetClickAction(OnCancelClick, SoundType.ItButtonClick);
            
            // The panel is made visible and given one zero-time update during construction, so the
            // base and button update logic runs once before the first frame.
            SetVisible(true);

            OnUpdate(0);
        }
        
        public void SetText(string text)
        {
            Caption.SetText(text);
        }

        public void SetListener(Action onOk, Action onCancel)
        {
            OnOk = onOk;
            OnCancel = onCancel;
        }

        /// <summary>
        /// The panel hides before the callback runs, so a callback that shows the dialog again is
        /// not undone by this hide.
        /// </summary>
        private void OnOkClick()
        {
            SetVisible(false);
            OnOk();
        }

        private void OnCancelClick()
        {
            SetVisible(false);
            if (OnCancel != null)
            {
                OnCancel();
            }
        }

        public static DialoguePanelGui Create(IStateMachineShowTooltipPanel stateMachine, GameObject canvas)
        {
            GameObject gameObject = RenderHelper.CreateGameObject("Gui/DialoguePanelPref");
            DialoguePanelGui dialoguePanelGui = new DialoguePanelGui(stateMachine, gameObject);
            dialoguePanelGui.SetParent(canvas);
            return dialoguePanelGui;
        }

        public override void OnUpdate(float elpase)
        {
            base.OnUpdate(elpase);
            OkButton.OnUpdate(elpase);
            CancelButton.OnUpdate(elpase);
        }
    }
}
