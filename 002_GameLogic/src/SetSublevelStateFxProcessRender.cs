/*
 * Plays a sublevel state change. At start, the box picked by the sublevel number gets the new
 * state, and an Unlocked state also gets a star scatter placed by the box. Each update adds
 * elapsed time, calls Finish past one second and asks for destruction past two. On destroy, the
 * scatter is removed if one was made.
 */
using UnityEngine;
using Utils;
using DataBaseLib;

namespace GameLogic
{
    public class SetSublevelStateFxProcessRender : LevelMenuFxProcessRender
    {
        public readonly SetSublevelStateFxProcess SetSublevelStateStateFxProcess;

        private float Time;
        private IFxObject FxObject;

        public SetSublevelStateFxProcessRender(ILevelMenuFxController levelMenuFxController, SetSublevelStateFxProcess stateFxProcess) : base(levelMenuFxController, stateFxProcess)
        {
            SetSublevelStateStateFxProcess = stateFxProcess;
        }

        public override void OnStartProcess()
        {
            // The box array is indexed by Sublevel alone; the Level part of the number is not used
            // here.
            LevelBoxGui levelBoxGui = LevelMenuFxController.LevelBoxContainerGui.LevelBoxGuiArray[SetSublevelStateStateFxProcess.LevelNumber.Sublevel];
            levelBoxGui.SetStateType(SetSublevelStateStateFxProcess.StateType, false);

            if (SetSublevelStateStateFxProcess.StateType == SublevelStateType.Unlocked)
            {
                Vector3 worldPosition = levelBoxGui.GetWorldPosition();
                worldPosition.z -= 1;
                // The scatter is placed one unit along z from the box, and both branches play the
                // same lock-removed sound.
                FxObject = F3DHelper.CreateStarScatter(0, null, worldPosition);
                SoundManager.Instance.Play(SoundType.LockRemoved);
            }
            else
            {
                SoundManager.Instance.Play(SoundType.LockRemoved);
            }
        }

        public override void OnUpdateProcess(float elapse)
        {
            Time += elapse;

            if (Time > 1)
            {
                Finish();
            }

            if (Time > 2)
            {
                SetNeedDestroy();
            }
        }

        public override void OnDestroyProcess()
        {
            if (FxObject != null)
            {
                FxObject.Destroy();
            }
        }
    }
}
