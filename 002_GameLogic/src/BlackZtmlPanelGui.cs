/*
 * A panel, found by name in the scene or built from a prefab under a canvas, whose visibility
 * value is first set true and then false with speed 4. Show asks for it to be visible again, and
 * Showed checks whether the value is at one.
 */
using UnityEngine;
using Utils;
using DataBaseLib;
using UnityEngine.UI;

namespace GameLogic
{    
    public class BlackZtmlPanelGui : ZtmlPanelGui
    {
        protected BlackZtmlPanelGui(GameObject gameObject) : base(gameObject)
        {
            VisibleValue.Set(true, true);

            VisibleValue.Set(false);
            VisibleValue.SetSpeed(4);
        }

        public static BlackZtmlPanelGui Find()
        {
            GameObject gameObject = RenderHelper.Find("BlackZtmPanelGui");
            return new BlackZtmlPanelGui(gameObject);
        }

        public static BlackZtmlPanelGui Create(GameObject canvas)
        {
            GameObject gameObject = RenderHelper.CreateGameObject("Gui/BlackZtmPanelGui");
            BlackZtmlPanelGui blackZtmlPanelGui = new BlackZtmlPanelGui(gameObject);
            blackZtmlPanelGui.SetParent(canvas);
            return blackZtmlPanelGui;
        }

        public void Show()
        {
            SetVisible(true, false);
        }

        public bool Showed()
        {
            return VisibleValue.IsOne();
        }
    }
}
