namespace GameLogic
{
    /// <summary>
    /// One group of a line clue: Count cells of one colour starting at TruePosition. MinPosition and
    /// MaxPosition are the leftmost and rightmost starts the line solver finds for it.
    /// </summary>
    public class GroupProgress
    {
        public readonly LineType LineType;
        public readonly int LineIndex;
        public readonly int TruePosition;
        public readonly int Count;

        public int MinPosition;
        public int MaxPosition;

        /// <summary>
        /// Set when every cell of the group is opened.
        /// </summary>
        public bool Completed;

        public GroupProgress(LineType lineType, int lineIndex, int truePosition, int count)
        {
            LineType = lineType;
            LineIndex = lineIndex;
            TruePosition = truePosition;
            Count = count;
        }
    }
}
