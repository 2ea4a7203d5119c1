namespace GameLogic
{
    /// <summary>
    /// Waits the given seconds.
    /// </summary>
    public class TimeoutFxProcess : FxProcess
    {
        public readonly float Timeout;

        public TimeoutFxProcess(float timeout, GroupType groupType) : base(groupType)
        {
            Timeout = timeout;
        }
    }
}
