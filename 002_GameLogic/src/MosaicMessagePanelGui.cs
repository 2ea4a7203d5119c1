/*
 * Controls a message panel that fades in with a localized text and then fades out on its own. Show
 * sets the text, targets the fade value to visible and starts ShowAnimator. OnUpdate, called every
 * frame, advances both, keeps the object active while the fade value is nonzero, drives the canvas
 * group alpha from it, and hides the panel once the animator finishes. Find wraps an existing
 * scene object; Create instantiates the prefab under a canvas.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace GameLogic
{
    public class MosaicMessagePanelGui : GameObjectGui
    {
        readonly ILocalizer Localizer;
        
        readonly TextGui Text1;
        readonly MoveableBool VisibleValue = new MoveableBool(false);
        readonly SimpleAnimator ShowAnimator = new SimpleAnimator(2);
        #region Constructor
        public MosaicMessagePanelGui(ILocalizer localizer, GameObject gameObject) : base(gameObject)
        {
            this.Localizer = localizer;

            Text1 = new TextGui(GetChild("Text1"));
            
            // Sets how fast the fade value moves; the panel starts inactive until Show is called.
            this.VisibleValue.SetSpeed(3);
            this.SetActive(false);
        }
        public static MosaicMessagePanelGui Find(ILocalizer localizer)
        {
            var gameObject = RenderHelper.Find("MosaicMessagePanelGui");
            return new MosaicMessagePanelGui(localizer, gameObject);
        }
        public static MosaicMessagePanelGui Create(ILocalizer localizer, GameObject canvas)
        {
            var gameObject = RenderHelper.CreateGameObject("Gui/MosaicMessagePanelGui");
            var mosaicMessagePanelGui = new MosaicMessagePanelGui(localizer, gameObject);
            mosaicMessagePanelGui.SetParent(canvas);
            return mosaicMessagePanelGui;
        }
        #endregion

        public interface IListener
        {
            void OnLoseResultOkButtonClick();
        }

        public void OnUpdate(float elapse)
        {
            this.VisibleValue.OnUpdate(elapse);
            ShowAnimator.OnUpdate(elapse);

            // The object stays active during the fade-out and is deactivated only once the value
            // reaches zero.
            this.SetActive(this.VisibleValue.NoZero());
            this.SetCanvasGroupAlpha(this.VisibleValue.ValueFloat);

            // Finishing only retargets the fade to hidden; the alpha then falls off over later
            // updates.
            if (ShowAnimator.Finished)
            {
                Hide();
            }
        }

        public void Show(LocalizedTextType localizedTextType)
        {
            // Calling Show again while the panel is visible replaces the text and restarts the
            // animator.
            Text1.SetText(Localizer.GetLocalizedText(localizedTextType));

            VisibleValue.Set(true);
            ShowAnimator.Start();
        }

        void Hide()
        {
            VisibleValue.Set(false);
        }
    }
}
