namespace GameLogic
{
    /// <summary>
    /// Picks the one scene button that counts as hovered: of the buttons that claim focus in a
    /// frame, the last one wins, and it counts as focused from the next frame.
    /// </summary>
    public class FocusManager
    {
        private SceneButtonGui Candidate;
        private SceneButtonGui Focused;

        public void OnFrameStart()
        {
            Candidate = null;
        }

        public void SetFocused(SceneButtonGui sceneButtonGui)
        {
            Candidate = sceneButtonGui;
        }

        public void OnFrameEnd()
        {
            Focused = Candidate;
        }

        public bool IsFocused(SceneButtonGui sceneButtonGui)
        {
            return Focused == sceneButtonGui;
        }
    }
}
