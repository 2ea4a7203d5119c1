namespace GameLogic
{
    /// <summary>
    /// Records where the line solver places a group. The forward pass walks the line from its
    /// start and writes MinPosition; the backward pass walks it from its end, where the position
    /// it reaches first is the group's last cell, and writes MaxPosition.
    /// </summary>
    public class GroupPositionController
    {
        private readonly bool Forward;

        public GroupPositionController(bool forward)
        {
            Forward = forward;
        }

        /// <summary>
        /// position is the first cell the pass reaches: the group start going forward, the group
        /// end going backward.
        /// </summary>
        public void SetPosition(GroupProgress groupProgress, int position)
        {
            if (Forward)
            {
                groupProgress.MinPosition = position;
            }
            else
            {
                groupProgress.MaxPosition = position - groupProgress.Count + 1;
            }
        }

        public void SetTruePosition(GroupProgress groupProgress)
        {
            SetPosition(groupProgress, GetTruePosition(groupProgress));
        }

        /// <summary>
        /// The group's true place, as the first cell the pass reaches.
        /// </summary>
        public int GetTruePosition(GroupProgress groupProgress)
        {
            return Forward ? groupProgress.TruePosition : groupProgress.TruePosition + groupProgress.Count - 1;
        }
    }
}
