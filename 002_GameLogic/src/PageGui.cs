/*
 * A page that fades in and out through its canvas-group alpha, driven by a flag that moves at
 * speed 3. It fills localized text into children named Panel plus an index.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class PageGui : GameObjectGui
    {
        private readonly ILocalizer Localizer;
        private readonly MoveableBool Visible = new MoveableBool(false);

        public PageGui(ILocalizer localizer, GameObject gameObject)
            : base(gameObject)
        {
            Localizer = localizer;
            Visible.SetSpeed(3.0f);
        }

        public void OnUpdate(float elapse)
        {
            Visible.OnUpdate(elapse);
            SetCanvasGroupAlpha(Visible.ValueFloat);

            // Activation changes only when the flag's zero-state changes, so SetActive is not
            // called every frame.
            if (Visible.IsZeroVersion.Changed)
            {
                SetActive(Visible.NoZero());
            }
        }

        public void SetVisible(bool visible)
        {
            Visible.Set(visible);
        }

        /// <summary>
        /// Looks up Panel{index}/Text on every call; index 2, for example, reads the child Panel2.
        /// </summary>
        public void SetPanelText(int index, LocalizedTextType localizedTextType)
        {
            var panel = new GameObjectGui(GetChild("Panel" + index));
            var text = new TextGui(panel.GetChild("Text"));
            text.SetText(Localizer.GetLocalizedText(localizedTextType));
        }
    }
}
