/*
 * Animated top-right panel of the level screen that holds a close button with a tooltip. It is
 * either wrapped from a scene object by Find or built from a prefab by Create. Show fires the
 * panel trigger and then the button animation. OnUpdate advances only the button, and SetListener
 * sends its clicks to the listener's close handler.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using DataBaseLib;

namespace GameLogic
{
    public class LevelTopRightPanelGui : AnimGameObjectGui
    {
        public interface IListener
        {
            void OnCloseButtonClick();
        }

        private readonly IListener Listener;

        private readonly TooltipAnimButtonGui CloseButton;

        private LevelTopRightPanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject)
        {
            CloseButton = new TooltipAnimButtonGui(LocalizedTextType.CloseButton_Tooltip, stateMachine, GetChild("CloseButton"));
        }

        public static LevelTopRightPanelGui Find(IStateMachineShowTooltipPanel stateMachine)
        {
            GameObject gameObject = RenderHelper.Find("LevelTopRightPanelGui");
            return new LevelTopRightPanelGui(stateMachine, gameObject);
        }

        /// <summary>
        /// Builds the panel from a prefab and parents it to the given canvas, while Find wraps an
        /// object that already exists in the scene.
        /// </summary>
        public static LevelTopRightPanelGui Create(IStateMachineShowTooltipPanel stateMachine, GameObject canvas)
        {
            GameObject gameObject = RenderHelper.CreateGameObject("Gui/LevelTopRightPanelGui");
            LevelTopRightPanelGui levelTopRightPanelGui = new LevelTopRightPanelGui(stateMachine, gameObject);
            levelTopRightPanelGui.SetParent(canvas);
            return levelTopRightPanelGui;
        }

        public void OnUpdate(float elapse)
        {
            CloseButton.OnUpdate(elapse);
        }

        public override void Show()
        {
            base.Show();
            CloseButton.ShowAnimation();
        }

        /// <summary>
        /// The listener must be non-null, because its method is bound here as the click action.
        /// </summary>
        public void SetListener(IListener listener)
        {
            CloseButton.SetClickAction(listener.OnCloseButtonClick, SoundType.ItButtonClick);
        }
    }
}
