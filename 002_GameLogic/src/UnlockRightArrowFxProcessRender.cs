/*
 * At start it unlocks the right arrow, refreshes the page dots, puts a star scatter one unit along
 * z from the arrow button and plays the unlock sound. Updates finish the process past one second
 * and request destruction past two, and destroy removes the scatter.
 */
using UnityEngine;
using DataBaseLib;

namespace GameLogic
{
    public class UnlockRightArrowFxProcessRender : LevelMenuFxProcessRender
    {
        public readonly UnlockRightArrowFxProcess UnlockRightArrowStateFxProcess;

        private float Time;
        private IFxObject FxObject;

        public UnlockRightArrowFxProcessRender(ILevelMenuFxController levelMenuFxController, UnlockRightArrowFxProcess stateFxProcess) : base(levelMenuFxController, stateFxProcess)
        {
            UnlockRightArrowStateFxProcess = stateFxProcess;
        }

        public override void OnStartProcess()
        {
            LevelMenuFxController.LevelArrowPanelGui.UnlockRightArrow();
            LevelMenuFxController.RefreshPageDot(false);

            Vector3 worldPosition = LevelMenuFxController.LevelArrowPanelGui.RightArrowButton.GetWorldPosition();
            worldPosition.z -= 1;
            FxObject = F3DHelper.CreateStarScatter(1, null, worldPosition);
            SoundManager.Instance.Play(SoundType.ArrowUnlocked);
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

        /// <summary>
        /// The scatter is created in OnStartProcess, so this relies on start having run before
        /// destroy.
        /// </summary>
        public override void OnDestroyProcess()
        {
            FxObject.Destroy();
        }
    }
}
