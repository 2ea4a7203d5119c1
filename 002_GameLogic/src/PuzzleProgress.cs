/*
 * Holds a puzzle's settings and a completion flag that latches. Complete becomes true only through
 * CheckComplete and is never cleared.
 */
namespace GameLogic
{
    public abstract class PuzzleProgress<TPuzzleStartSettings> where TPuzzleStartSettings : StartSettings
    {
        public bool Complete { get; private set; }
        public TPuzzleStartSettings StartSettings;

        protected PuzzleProgress(TPuzzleStartSettings startSettings)
        {
            StartSettings = startSettings;
            Complete = false;
        }

        /// <summary>
        /// Does nothing while IsComplete is false, so an earlier true result is never undone.
        /// </summary>
        public void CheckComplete()
        {
            if (IsComplete())
            {
                Complete = true;
            }
        }

        public abstract bool IsComplete();

        public MoveResult OnCompletePanelClick()
        {
            // Every puzzle type answers the completed-panel click with one fireworks effect.
            MoveResult result = new MoveResult();
            result.Add(new FireworksFxProcess());
            return result;
        }
    }
}
