/*
 * Wraps a slider object. It finds the child named Button, makes it the handle of a
 * SliderController and registers the controller as the button's drag listener. It then forwards
 * the position, updates and drag callbacks to the controller.
 */
using System;
using UnityEngine;

namespace GameLogic
{
    public class SliderGui : GameObjectGui
    {
        private readonly SliderButtonGui Button;

        private readonly SliderController SliderController;

        public SliderGui(float minValue, float maxValue, SliderController.SliderControllerType type, GameObject gameObject) : base(gameObject)
        {
            Button = new SliderButtonGui(GetChild("Button"));
            SliderController = new SliderController(Button, minValue, maxValue, type);
            // Without this registration the button's drag events never reach the controller, so
            // the handle would not move.
            Button.SetDragListener(SliderController);
        }

        public float SlidePosition
        {
            get
            {
                return SliderController.SlidePosition;
            }
            set
            {
                SliderController.SlidePosition = value;
            }
        }

        public void OnUpdate(float elapse)
        {
            // Updates the button before the controller moves it for this frame.
            Button.OnUpdate(elapse);
            SliderController.OnUpdate(elapse);
        }

        public void SetDragAction(Action<float> onDradStartAction, Action<float> onDradProcessAction, Action<float> onDradEndAction)
        {
            SliderController.SetDragAction(onDradStartAction, onDradProcessAction, onDradEndAction);
        }
    }
}
