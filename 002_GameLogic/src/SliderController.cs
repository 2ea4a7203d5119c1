/*
 * Lets a button be dragged along one axis as a slider handle and turns its position into a value
 * from 0 to 1. A drag start records the offset between the handle and the mouse. Each OnUpdate
 * during the drag moves the handle to the mouse plus that offset and maps its virtual coordinate
 * on the chosen axis to a value. SetSlidePosition then clamps that value and snaps the handle back
 * onto the track. The start, move and end callbacks receive the current value.
 */
using System;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class SliderController : IDragListener
    {
        public enum SliderControllerType
        {
            Horisontal,
            Vertical
        }

        private readonly SliderButtonGui Button;
        private readonly SliderControllerType Type;

        private bool Drag;

        private Vector2 StartRealPosition;
        private Vector2 MouseRealDelta;

        private Action<float> OnDradStartAction;
        private Action<float> OnDradProcessAction;
        private Action<float> OnDradEndAction;

        /// <summary>
        /// Space 1 runs from minValue to maxValue along the track, and space 2 runs from 0 to 1.
        /// MapToSpace2 turns a handle coordinate into a slider value, and MapToSpace1 does the
        /// reverse.
        /// </summary>
        private readonly LinearBijectionSimple Bijection;

        public SliderController(SliderButtonGui button, float minValue, float maxValue, SliderControllerType type)
        {
            Button = button;
            Type = type;

            Bijection = new LinearBijectionSimple(minValue, maxValue, 0f, 1f);
        }

        private float SlidePositionValue;

        public float SlidePosition
        {
            get
            {
                return SlidePositionValue;
            }
            set
            {
                SetSlidePosition(value);
            }
        }

        /// <summary>
        /// Starts a drag and reports the current value, before any movement, to the start callback.
        /// </summary>
        public void OnStartDrag()
        {
            Drag = true;

            StartRealPosition = Button.GetGlobalRealPosition();

            var mouseRealPosition = GuiHelper.GetMouseRealPosition();
            // Keeping this offset stops the handle from jumping so that its centre sits on the
            // cursor when it is grabbed off-centre.
            MouseRealDelta = StartRealPosition - mouseRealPosition;

            if (OnDradStartAction != null)
            {
                OnDradStartAction(SlidePosition);
            }
        }

        /// <summary>
        /// Ends the drag, and the end callback gets the last value set during the drag.
        /// </summary>
        public void OnEndDrag()
        {
            Drag = false;

            if (OnDradEndAction != null)
            {
                OnDradEndAction(SlidePosition);
            }
        }

        public void OnUpdate(float elapse)
        {
            // Keeps the handle drawn as hovered for the whole drag, even when the cursor leaves
            // it.
            Button.ForceOver = Drag;

            if (Drag)
            {
                var mouseRealPosition = GuiHelper.GetMouseRealPosition();

                var buttonNewRealPosition = mouseRealPosition + MouseRealDelta;

                // The handle is first moved freely, then its virtual position is read to compute
                // the value.
                Button.SetGlobalRealPosition(buttonNewRealPosition);

                var buttonVirtualPosition = Button.GetVirtualPosition();


                float sliderPosition = 0f;

                switch (Type)
                {
                    case SliderControllerType.Horisontal:
                        sliderPosition = Bijection.MapToSpace2(buttonVirtualPosition.x);
                        break;

                    case SliderControllerType.Vertical:
                        sliderPosition = Bijection.MapToSpace2(buttonVirtualPosition.y);
                        break;
                }

                // Clamps the value and puts the handle back on the track line, resetting the other
                // axis to 0.
                SetSlidePosition(sliderPosition);

                if (OnDradProcessAction != null)
                {
                    OnDradProcessAction(SlidePosition);
                }
            }
        }

        public void SetDragAction(Action<float> onDradStartAction, Action<float> onDradProcessAction, Action<float> onDradEndAction)
        {
            OnDradStartAction = onDradStartAction;
            OnDradProcessAction = onDradProcessAction;
            OnDradEndAction = onDradEndAction;
        }

        /// <summary>
        /// Clamps to the range 0 to 1 before storing, so 1.3 is stored as 1 and the handle sits at
        /// maxValue. The cross-axis coordinate is always set to 0.
        /// </summary>
        private void SetSlidePosition(float slidePosition)
        {
            Helper.LimitDownUp(ref slidePosition, 0f, 1f);

            SlidePositionValue = slidePosition;

            var buttonPosition = new Vector2();

            switch (Type)
            {
                case SliderControllerType.Horisontal:
                    buttonPosition = new Vector2(Bijection.MapToSpace1(slidePosition), 0);
                    break;

                case SliderControllerType.Vertical:
                    buttonPosition = new Vector2(0, Bijection.MapToSpace1(slidePosition));
                    break;
            }

            Button.SetVirtualPosition(buttonPosition);
        }
    }
}
