/*
 * Shows one color choice as a tooltip button with a completion icon, a selection icon and a
 * flashing overlay. Completing a color makes the button non-interactable. Enabling the flash
 * restarts a timer, so the overlay stays clear for five seconds and then pulses.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class ColorButtonGui : TooltipAnim2ButtonGui
    {
        private readonly GameObjectGui CompletionIcon;
        private readonly GameObjectGui SelectionIcon;
        private readonly ImageGui Flash;

        private const int TimeToFlash = 5;

        private bool LightEnalbe;
        /// <summary>
        /// Seconds since the flash was last enabled, offset by TimeToFlash so that it starts
        /// negative.
        /// </summary>
        private float Time;
        public bool Completed
        {
            get;
            private set;
        }
        
        public ColorButtonGui(LocalizedTextType tooltipText, IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(tooltipText, stateMachine, gameObject)
        {
            CompletionIcon = new GameObjectGui(GetChild("CompletionIcon"));
            SelectionIcon = new GameObjectGui(GetChild("SelectionIcon"));
            Flash = new ImageGui(GetChild("Flash"));
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);
            Time += elapse;

            if (LightEnalbe)
            {
                // While Time is still negative the overlay stays transparent. After that, the
                // cosine of Time goes through Helper.Interpolate with bounds 0 and 0.5, which
                // gives a repeating white pulse.
                var alpha = Time > 0f ? Helper.Interpolate(Helper.Cos(Time), 0f, 0.5f) : 0f;
                Flash.SetColor(RenderHelper.WhiteColor(alpha));
            }
        }

        /// <summary>
        /// Marks the color as done, shows the completion icon and makes the button
        /// non-interactable, so a completed color cannot be picked again.
        /// </summary>
        public void SetCompletion(bool completion)
        {
            Completed = completion;
            CompletionIcon.SetActive(completion);
            SetInteractable(!completion);
        }
        
        public void SetSelection(bool selection)
        {
            SelectionIcon.SetActive(selection);
            SetSelected(selection);
        }

        public void SetFlashEnable(bool enbale)
        {
            LightEnalbe = enbale;
            Time = -TimeToFlash;
            Flash.SetColor(RenderHelper.WhiteColor(0));
        }
    }
}
