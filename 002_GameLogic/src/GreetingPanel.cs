/*
 * Greeting banner whose width follows its text and whose opacity follows a moving flag with speed
 * 3. SetVisible only sets the flag's target. OnUpdate advances the flag and copies its value into
 * the canvas group alpha, so fading happens only while OnUpdate is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace GameLogic
{
    public class GreetingPanel : GameObjectGui
    {
        private readonly TextGui GreetingText;
        private readonly MoveableBool Visible = new MoveableBool(false);
        private readonly XVectorDelta2<VirtualScreenSpace> Size;
        
        public GreetingPanel(GameObject gameObject) : base(gameObject)
        {
            GreetingText = new TextGui(GetChild("GreetingText"));

            Visible.SetSpeed(3);
            Size = GetVirtualSize2();
        }

        public static GreetingPanel Find()
        {
            GameObject gameObject = RenderHelper.Find("GreetingPanel");
            return new GreetingPanel(gameObject);
        }

        public void OnUpdate(float elapse)
        {
            Visible.OnUpdate(elapse);
            SetCanvasGroupAlpha(Visible.ValueFloat);
        }

        public void SetGreetingText(string text)
        {
            GreetingText.SetText(text);

            float textPreferredWidth = GreetingText.GetPreferredWidth();

            // The height stays at the size read at construction. The width is the text's preferred
            // width plus 400, so a 250-wide text gives a 650-wide panel.
            XVectorDelta2<VirtualScreenSpace> size = new XVectorDelta2<VirtualScreenSpace>(textPreferredWidth + 400, Size.Y);

            SetSize(size);
        }

        public void SetVisible(bool visible)
        {
            Visible.Set(visible);
        }
    }
}
