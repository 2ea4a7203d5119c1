/*
 * Draws the frame sprite for one row or column of the grid: the prefab is chosen by line type, and
 * GridHelper places it under the grid object from the line index. Each update copies the shared
 * line color from the MosaicEyeController, but only when its version reports a change. Destroy
 * removes the object once and then sets Destroyed, so repeat calls do nothing.
 */
using UnityEngine;

namespace GameLogic
{
    public class LineFrame : IRender
    {
        private readonly GameObject GameObject;
        private readonly SpriteRenderer SpriteRenderer;
        private readonly MosaicEyeController MosaicEyeController;

        public LineFrame(LineType lineType, int index, GameObject gridGameObject, MosaicEyeController mosaicEyeController)
        {
            MosaicEyeController = mosaicEyeController;
            GameObject = RenderHelper.CreateGameObject("Gameplay/" + (lineType == LineType.Column ? "LineFrameVerticalPref" : "LineFrameHorisontalPref"));
            GameObject.transform.SetParent(gridGameObject.transform);
            GameObject.transform.localPosition = GridHelper.GetLineFramePosition(lineType, index, 0);
            GameObject.transform.localScale = RenderHelper.FloatToScale(1f);
            SpriteRenderer = GameObject.GetComponent<SpriteRenderer>();
        }

        public bool Destroyed { get; private set; }
        
        public void OnUpdate(float elapse)
        {
            if (MosaicEyeController.LineColorVersion.Changed)
            {
                SpriteRenderer.color = MosaicEyeController.LineColorVersion.CurrentValue;
            }
        }

        public void Destroy()
        {
            if (!Destroyed)
            {
                RenderHelper.DestroyGameObject(GameObject);
                Destroyed = true;
            }
        }
    }
}
