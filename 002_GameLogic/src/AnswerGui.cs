/*
 * Drives one answer option in a quiz-style list: a button whose dot icon shows selection or hover,
 * whose text holds the answer, and whose green or red background marks the result. Callers set the
 * text, selection and result state, and each frame OnUpdate turns the current selection and hover
 * into the dot's opacity.
 */
using UnityEngine;

namespace GameLogic
{
    public class AnswerGui : ButtonGui
    {
        private readonly GameObjectGui GreenFon;
        private readonly GameObjectGui RedFon;
        private readonly GameObjectGui DotImage;
        private readonly GameObjectGui DotIcon;
        private readonly TextGui AnswerText;

        /// <summary>
        /// Changed only through SetSelected and read every frame by OnUpdate.
        /// </summary>
        private bool Selected;

        public enum StateType
        {
            None,
            Correct,
            Incorrect
        }

        public AnswerGui(GameObject gameObject) : base(gameObject)
        {
            GreenFon = new GameObjectGui(GetChild("GreenFon"));
            RedFon = new GameObjectGui(GetChild("RedFon"));

            DotImage = new GameObjectGui(GetChild("DotImage"));
            DotIcon = new GameObjectGui(DotImage.GetChild("DotIcon"));

            AnswerText = new TextGui(GetChild("AnswerText"));
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);

            // Selection wins over hover. A selected answer shows a full dot. An unselected one
            // shows a half-visible dot only while it is hovered and interactable, and no dot
            // otherwise.
            if (Selected)
            {
                DotIcon.SetCanvasGroupAlpha(1);
            }
            else
            {
                if (Over && InteractableVersion.CurrnetValue)
                {
                    DotIcon.SetCanvasGroupAlpha(0.5f);
                }
                else
                {
                    DotIcon.SetCanvasGroupAlpha(0);
                }
            }
        }

        public void SetAnswer(string answer)
        {
            AnswerText.SetText(answer);
        }

        public void SetSelected(bool selected)
        {
            Selected = selected;
        }

        /// <summary>
        /// None hides both backgrounds, Correct shows only the green one, and Incorrect shows only
        /// the red one.
        /// </summary>
        public void SetState(StateType stateType)
        {
            GreenFon.SetActive(stateType == StateType.Correct);
            RedFon.SetActive(stateType == StateType.Incorrect);
        }
    }
}
