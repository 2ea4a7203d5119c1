using System.Collections.Generic;
using System.Linq;

namespace GameLogic
{
    /// <summary>
    /// One effect step, which an FxController starts once every process it waits for has
    /// finished.
    /// </summary>
    public abstract class FxProcess
    {
        public enum GroupType
        {
            PuzzleSimple,
            LevelMenu
        }

        private readonly List<FxProcess> PreviousFxProcessList = new List<FxProcess>();

        /// <summary>
        /// The group only names the kind of effect; nothing runs differently by it.
        /// </summary>
        protected FxProcess(GroupType groupType)
        {
        }

        public bool Finished { get; private set; }

        public void StartAfter(FxProcess fxProcess)
        {
            PreviousFxProcessList.Add(fxProcess);
        }

        /// <summary>
        /// Waits for the processes in the list as it is now; the process itself is skipped, so a
        /// list that holds it can be passed.
        /// </summary>
        public void StartAfter(IEnumerable<FxProcess> fxProcessList)
        {
            PreviousFxProcessList.AddRange(fxProcessList.Where(fxProcess => fxProcess != this).ToList());
        }

        public bool CanStart()
        {
            return PreviousFxProcessList.All(fxProcess => fxProcess.Finished);
        }

        internal void Finish()
        {
            Finished = true;
        }
    }
}
