/*
 * Wraps the lose-result panel: the constructor finds its OkButton and Text children, fills the
 * text with the localized YouLose message and starts the panel hidden. Find wraps a panel already
 * in the scene, while Create instantiates the prefab and parents it to the given canvas.
 * SetListener routes the OK click to the listener with the neutral click sound, and OnUpdate runs
 * the base update before the button's.
 */
using UnityEngine;
using UnityEngine.Events;
using DataBaseLib;

namespace GameLogic
{
    public class LoseResultPanelGui : WindowPanelGui
    {
        private readonly ScalableButtonGui OkButton;
        private readonly TextGui Text;

        public LoseResultPanelGui(ILocalizer localizer, GameObject gameObject) : base(gameObject)
        {
            OkButton = new ScalableButtonGui(GetChild("OkButton"));
            Text = new TextGui(GetChild("Text"));
            Text.SetText(localizer.GetLocalizedText(LocalizedTextType.YouLose));
            SetActive(false);
        }

        public static LoseResultPanelGui Find(ILocalizer localizer)
        {
            var gameObject = RenderHelper.Find("LoseResultPanelGui");
            return new LoseResultPanelGui(localizer, gameObject);
        }
        
        public static LoseResultPanelGui Create(ILocalizer localizer, GameObject canvas)
        {
            var gameObject = RenderHelper.CreateGameObject("Gui/LoseResultPanelGui");
            var loseResultPanelGui = new LoseResultPanelGui(localizer, gameObject);
            loseResultPanelGui.SetParent(canvas);
            return loseResultPanelGui;
        }

        public void SetListener(IListener listener)
        {
            OkButton.SetClickAction(listener.OnLoseResultOkButtonClick, SoundType.NeutralButtonClick);
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);
            OkButton.OnUpdate(elapse);
        }

        public interface IListener
        {
            void OnLoseResultOkButtonClick();
        }
    }
}
