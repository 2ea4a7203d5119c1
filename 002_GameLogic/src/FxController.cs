using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Runs effect processes: a waiting process starts, through its render, once all it waits for
    /// have finished; a render updates each frame after the one it started in, until it asks to be
    /// destroyed.
    /// </summary>
    public abstract class FxController
    {
        private readonly List<FxProcess> WaitingList = new List<FxProcess>();
        private readonly List<FxProcessRender> RunningList = new List<FxProcessRender>();

        public abstract FxProcessRender GetFxProcessRender(FxProcess fxProcess);

        /// <summary>
        /// Applies a process at once; a controller that runs processes through it overrides this.
        /// </summary>
        public virtual void Execute(FxProcess fxProcess)
        {
            throw new Exception(string.Format("Unknown stateFxProcess {0}", fxProcess.GetType().Name.Envelope()));
        }

        public void Execute(MoveResult moveResult)
        {
            WaitingList.AddRange(moveResult.TraverseFxProcess());
        }

        public void OnUpdate(float elapse)
        {
            foreach (var fxProcessRender in RunningList.ToList())
            {
                if (!fxProcessRender.NeedDestroy)
                {
                    fxProcessRender.OnUpdateProcess(elapse);
                }
            }

            foreach (var fxProcess in WaitingList.Where(fxProcess => fxProcess.CanStart()).ToList())
            {
                WaitingList.Remove(fxProcess);
                var fxProcessRender = GetFxProcessRender(fxProcess);
                RunningList.Add(fxProcessRender);
                fxProcessRender.OnStartProcess();
            }

            foreach (var fxProcessRender in RunningList.Where(fxProcessRender => fxProcessRender.NeedDestroy).ToList())
            {
                RunningList.Remove(fxProcessRender);
                fxProcessRender.OnDestroyProcess();
            }
        }

        public bool InProcess()
        {
            return WaitingList.Count > 0 || RunningList.Count > 0;
        }

        /// <summary>
        /// While the cheat key is held, lists the processes that run and wait.
        /// </summary>
        public void OnCheatGui(bool cheatKey)
        {
            if (cheatKey)
            {
                GUILayout.Label(string.Format("Running: {0}", string.Join(", ", RunningList.Select(fxProcessRender => fxProcessRender.GetType().Name))));
                GUILayout.Label(string.Format("Waiting: {0}", string.Join(", ", WaitingList.Select(fxProcess => fxProcess.GetType().Name))));
            }
        }
    }
}
