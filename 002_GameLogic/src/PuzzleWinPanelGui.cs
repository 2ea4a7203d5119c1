/*
 * Wraps the scene object PuzzleWinPanelGui as a window with an OK button, a money panel and a
 * description set to the YouHaveClearedPuzzle text. Find builds it from the scene and leaves it
 * inactive. Show makes it visible and runs the reward from moneyStart to moneyEnd. OnUpdate
 * forwards frame time to the base window, the money panel and the button, in that order.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;

namespace GameLogic
{
    public class PuzzleWinPanelGui : WindowPanelGui
    {
        public interface IListener
        {
            void OnPuzzleWinOkButtonClick();
        }

        private readonly IListener Listener;
        private readonly TooltipAnimButtonGui OkButton;
        private readonly MoneyPanelGui MoneyPanelGui;
        private readonly TextGui Description;   

        private PuzzleWinPanelGui(ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject)
        {
            OkButton = new TooltipAnimButtonGui(LocalizedTextType.Ok, stateMachine, GetChild("OkButton"));
            MoneyPanelGui = new MoneyPanelGui(GetChild("MoneyPanelGui"));
            Description = new TextGui(GetChild("Description"));
            // The description is set once here and is not refreshed by Show.
            Description.SetText(localizer.GetLocalizedText(LocalizedTextType.YouHaveClearedPuzzle));

            SetActive(false);
        }

        public void Show(int moneyStart, int moneyEnd, bool showMoney)
        {
            // The reward runs even when showMoney is false; that flag only decides whether the
            // money panel is active.
            SetVisible(true);
            MoneyPanelGui.ShowReward(moneyStart, moneyEnd);
            MoneyPanelGui.SetActive(showMoney);
        }

        public static PuzzleWinPanelGui Find(ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine)
        {
            var go = RenderHelper.Find("PuzzleWinPanelGui");
            return new PuzzleWinPanelGui(localizer, stateMachine, go);
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);
            MoneyPanelGui.OnUpdate(elapse);
            OkButton.OnUpdate(elapse);
        }

        public void SetListener(IListener listener)
        {
            OkButton.SetClickAction(listener.OnPuzzleWinOkButtonClick, SoundType.ButtonClick);
        }
    }
}
