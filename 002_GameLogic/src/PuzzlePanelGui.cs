/*
 * Wraps the scene object named "PuzzlePanelGui" and exposes its "PuzzleFrame" child as a public
 * GUI object.
 */
using UnityEngine;

namespace GameLogic
{
    public class PuzzlePanelGui : GameObjectGui
    {
        public readonly GameObjectGui PuzzleFrame;

        private PuzzlePanelGui(GameObject gameObject) : base(gameObject)
        {
            PuzzleFrame = new GameObjectGui(GetChild("PuzzleFrame"));
        }

        public static PuzzlePanelGui Find()
        {
            GameObject gameObject = RenderHelper.Find("PuzzlePanelGui");
            return new PuzzlePanelGui(gameObject);
        }
    }
}
