/*
 * Displays one bonus button with three parts: a fill image showing how far the bonus has charged,
 * one of three frames marking its level, and an availability state. Set stores a BonusState and
 * redraws at once. Each later OnUpdate reads the stored state again, so Set must be called before
 * the first update.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class BonusGui : TooltipAnim2ButtonGui
    {
        private readonly MosaicEyeController MosaicEyeController;

        private readonly ImageGui Fill;
        private readonly GameObjectGui Frame1;
        private readonly GameObjectGui Frame2;
        private readonly GameObjectGui Frame3;

        private BonusState BonusState;

        public BonusGui(LocalizedTextType tooltipText, IStateMachineShowTooltipPanel stateMachine, MosaicEyeController mosaicEyeController, GameObject gameObject) : base(tooltipText, stateMachine, gameObject)
        {
            MosaicEyeController = mosaicEyeController;

            Fill = new ImageGui(GetChild("Fill"));

            Frame1 = new GameObjectGui(GetChild("Frame1"));
            Frame2 = new GameObjectGui(GetChild("Frame2"));
            Frame3 = new GameObjectGui(GetChild("Frame3"));
        }

        public void Set(BonusState bonusState)
        {
            BonusState = bonusState;

            // Calling OnUpdate with zero elapsed time makes the fill and availability reflect the
            // new state immediately.
            OnUpdate(0);
        }

        public override void OnUpdate(float elpase)
        {
            base.OnUpdate(elpase);

            var bonusState = BonusState;

            bool available = bonusState.IsAvailable();

            float fillProgress = 0f;

            if (available)
            {
                fillProgress = 1f;
            }
            else
            {
                // While not full, progress goes through Helper.Interpolate with 0.23 and 0.77 as
                // bounds, so the fill stays in that part of the image. Only an available bonus
                // gets the full value of 1.
                fillProgress = Helper.Interpolate(bonusState.Progress, 0.23f, 0.77f);
            }

            Fill.SetFillAmount(fillProgress);

            // The button counts as available only when the bonus is fully charged and the
            // MosaicEyeController currently allows buttons.
            SetAvailable(available && MosaicEyeController.ButtonsAvailable);
        }

        /// <summary>
        /// Exactly one frame is shown for Level1, Level2 or Level3, and any other level value hides
        /// all three.
        /// </summary>
        public void SetLevelType(BonusLevelType bonusLevelType)
        {
            Frame1.SetActive(bonusLevelType == BonusLevelType.Level1);
            Frame2.SetActive(bonusLevelType == BonusLevelType.Level2);
            Frame3.SetActive(bonusLevelType == BonusLevelType.Level3);
        }
    }
}
